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
        AdmobVGScript.Instance.InitIntersetialAd();
    }

    /// <summary>
    /// Shows the preloaded interstitial, whose close handler releases the held scene load, and asks
    /// for the next one. With none preloaded it throws, so that the caller releases the load itself.
    /// </summary>
    public void LoadAd()
    {
        if (!admobadspreloaded)
        {
            throw new System.InvalidOperationException("No interstitial is preloaded");
        }
        admobadspreloaded=false;
        AdmobVGScript.Instance.ShowAdmob();
        AdmobVGScript.Instance.InitIntersetialAd();
    }
}
