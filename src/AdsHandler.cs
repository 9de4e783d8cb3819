using UnityEngine;

public class AdsHandler : MonoBehaviour
{
    public static AdsHandler Instance;
    [HideInInspector]
    public bool admobadspreloaded;
    [HideInInspector]
    public int adstatus;

    void Awake()
    {
        Instance=this;
    }

    void Start()
    {
        AdmobVGScript.Instance.InitInterstitialAd();
    }

    // Shows the preloaded interstitial and asks for the next; with none it throws, and the caller loads.
    public void LoadAd()
    {
        if (!admobadspreloaded)
        {
            throw new System.InvalidOperationException("No interstitial is preloaded");
        }
        admobadspreloaded=false;
        AdmobVGScript.Instance.ShowAdmob();
        AdmobVGScript.Instance.InitInterstitialAd();
    }
}
