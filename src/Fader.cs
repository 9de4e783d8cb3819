using UnityEngine;

// The black overlay: its CanvasGroup's alpha moves to 1 (FadeIn) or 0 (FadeOut) in the seconds given.
public class Fader : MonoBehaviour
{
    public static Fader Instance;

    CanvasGroup overlay;
    float targetAlpha;
    float speed;

    void Awake()
    {
        Instance=this;
        overlay=GetComponent<CanvasGroup>();
        targetAlpha=overlay.alpha;
    }

    public void FadeIn(float seconds)
    {
        targetAlpha=1;
        speed=1/seconds;
    }

    public void FadeOut(float seconds)
    {
        targetAlpha=0;
        speed=1/seconds;
    }

    void Update()
    {
        overlay.alpha=Mathf.MoveTowards(overlay.alpha, targetAlpha, speed*Time.deltaTime);
    }
}
