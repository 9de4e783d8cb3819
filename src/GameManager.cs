using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public Timer timer;
    public float levelTime;
    public int objectives;
    public GameObject intro;
    public Animator initialAnime;
    [HideInInspector]
    public bool gameOver;

    int objectivesDone;
    AudioSource myAudio;

    void Awake()
    {
        instance=this;
    }

    void Start()
    {
        myAudio=GetComponent<AudioSource>();
        timer.StartTimer(levelTime);
    }

    public void PlayAudioClip(AudioClip clip)
    {
        myAudio.PlayOneShot(clip);
    }

    public void updateObjective()
    {
        objectivesDone++;
        if (objectivesDone>=objectives && !gameOver)
        {
            gameOver=true;
            GameOver("win");
        }
    }

    // On death, the level is lost three seconds later unless it is over by then.
    public void CallDelayedGameOver()
    {
        Invoke("DelayedGameOver", 3);
    }

    void DelayedGameOver()
    {
        if (!gameOver)
        {
            gameOver=true;
            GameOver("lose");
        }
    }

    public void GameOver(string status)
    {
        timer.stop=true;
        UIManager1.Instance.GameOverUI(status);
    }

    // The intro's animation calls these two when it ends; the Skip Intro button calls them early.
    public void StopIntro()
    {
        intro.SetActive(false);
        UIManager1.Instance.skipIntroBtn.SetActive(false);
    }

    public void StopInitialAnime()
    {
        initialAnime.enabled=false;
    }
}
