/*
 * A single scene-surviving object that owns an AdMob interstitial and connects it to scene
 * loading. InitInterstitialAd builds and requests the ad and wires five handlers. Load results are
 * reported through AdsHandler.Instance.admobadspreloaded. ShowAdmob displays the ad. When the ad
 * closes, the handler hides the "Loading" object and lets the held asynchronous scene load finish.
 * It picks the MainMenu or UIManager1 load from the "Scene" value saved in PlayerPrefs, so
 * InitInterstitialAd must run before ShowAdmob, and a load must be pending before the ad closes.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class AdmobVGScript : MonoBehaviour
{

    private static AdmobVGScript _instance;
    public static AdmobVGScript Instance { get { return _instance; } }

    private InterstitialAd interstitial;


    // Use this for initialization
    void Awake()
    {
        // The first instance keeps itself and persists; a copy arriving with a later scene
        // destroys its own object, leaving one instance.
        if (_instance == null)
        {
            DontDestroyOnLoad(gameObject);
            _instance = this;
        }

        else if (_instance != this)
            Destroy(gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void InitInterstitialAd()
    {

        // Each call replaces the field with a new interstitial and a new request.
        interstitial = new InterstitialAd(_VGAdsIdScript._AdmobAndroidInterstitialID);

        interstitial.LoadAd(new AdRequest.Builder().Build());





        interstitial.OnAdClosed += _interstitial_OnAdClosed;
        interstitial.OnAdFailedToLoad += _interstitial_OnAdFailedToLoad;
        interstitial.OnAdLeavingApplication += _interstitial_OnAdLeavingApplication;
        interstitial.OnAdLoaded += _interstitial_OnAdLoaded;
        interstitial.OnAdOpening += _interstitial_OnAdOpening;


        // If the ad already reports loaded right after the request, the flag is set here;
        // otherwise the OnAdLoaded handler sets it when loading completes.
        if (interstitial.IsLoaded())
        {
            AdsHandler.Instance.admobadspreloaded = true;
        }
    }



    public void ShowAdmob()
    {
        interstitial.Show();
    }


    void _interstitial_OnAdOpening(object sender, EventArgs e)
    {

        Debug.Log(this.GetType().ToString() + "- OnAdOpening() was fired ");



    }

    void _interstitial_OnAdLoaded(object sender, EventArgs e)
    {

        Debug.Log(this.GetType().ToString() + "- OnAdLoaded() was fired ");
        AdsHandler.Instance.admobadspreloaded = true;

    }

    void _interstitial_OnAdLeavingApplication(object sender, EventArgs e)
    {

        Debug.Log(this.GetType().ToString() + "- OnAdLeavingApplication() was fired ");


    }

    void _interstitial_OnAdClosed(object sender, EventArgs e)
    {

        Debug.Log(this.GetType().ToString() + "- OnCloseAd() was fired ");

        // GameObject.Find only finds active objects, so the "Loading" object must be active when
        // the ad closes.
        GameObject.Find("Loading").SetActive(false);
        // UIManager1.Loading stores 1 or 3 here, which routes to its own held load; a value of 2
        // routes to MainMenu's load; any other value leaves activation held back.
        if (PlayerPrefs.GetInt("Scene") == 2)
        {
            MainMenu.Instance.asyncLevelLoad.allowSceneActivation = true;
        }
        else if (PlayerPrefs.GetInt("Scene") == 3 | PlayerPrefs.GetInt("Scene") == 1)
        {
            UIManager1.Instance.asyncLevelLoad.allowSceneActivation = true;
        }

    }

    void _interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log(this.GetType().ToString() + "- OnAdFailedToLoad() was fired ");
        // Clearing the flag on failure lets AdsHandler see that no Admob ad is ready.
        AdsHandler.Instance.admobadspreloaded = false;
    }
}
