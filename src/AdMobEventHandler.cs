/*
 * A persistent component that keeps one AdMob interstitial for the Android interstitial ID tied to
 * its enabled state. Enabling it builds the ad and requests it, and disabling tears it down.
 * ShowAdmob displays the current ad. Five event handlers follow the ad's life cycle, and apart
 * from one unconditional log on close they only log when debug is set. Because Start marks the
 * object to survive scene loads, the same ad instance carries over between scenes until the
 * component is disabled.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdMobEventHandler : MonoBehaviour {

	//Yes-Debug-Calls
	public bool debug = false;
	//Declare the Interstitial Type Of Ad
	public InterstitialAd _AdmobInterstitialAd;

    void OnEnable()
    {
        #region AdmobCode.
        // Each enable builds a new interstitial, subscribes to its events and requests an ad.
        _AdmobInterstitialAd = new InterstitialAd (_VGAdsIdScript._AdmobAndroidInterstitialID);
        //Listen To All The Events Fired By Admob
        _AdmobInterstitialAd.OnAdClosed += _AdmobInterstitialAd_OnAdClosed;
        _AdmobInterstitialAd.OnAdFailedToLoad += _AdmobInterstitialAd_OnAdFailedToLoad;
        _AdmobInterstitialAd.OnAdLeavingApplication += _AdmobInterstitialAd_OnAdLeavingApplication;
        _AdmobInterstitialAd.OnAdLoaded += _AdmobInterstitialAd_OnAdLoaded;
        _AdmobInterstitialAd.OnAdOpening += _AdmobInterstitialAd_OnAdOpening;
        // Handlers are attached before the request is sent, so the loaded or failed event produced
        // by this request has a listener.
        _AdmobInterstitialAd.LoadAd (new AdRequest.Builder ().Build ());
        #endregion
    }

    void OnDisable()
    {
        #region AdmobCode.
        // This unsubscribes from the instance built in OnEnable and destroys it.
        _AdmobInterstitialAd.Destroy ();
        _AdmobInterstitialAd.OnAdClosed -= _AdmobInterstitialAd_OnAdClosed;
        _AdmobInterstitialAd.OnAdFailedToLoad -= _AdmobInterstitialAd_OnAdFailedToLoad;
        _AdmobInterstitialAd.OnAdLeavingApplication -= _AdmobInterstitialAd_OnAdLeavingApplication;
        _AdmobInterstitialAd.OnAdLoaded -= _AdmobInterstitialAd_OnAdLoaded;
        _AdmobInterstitialAd.OnAdOpening -= _AdmobInterstitialAd_OnAdOpening;
        #endregion
    }

    void Start ()
	{
        // OnEnable runs before Start, so by this point the first ad has already been requested;
        // keeping the object alive across loads keeps that ad too.
        DontDestroyOnLoad(this.gameObject);
	}
    #region AdmobCode.
    public void ShowAdmob ()
	{
		// Uses the instance built by the most recent OnEnable.
		_AdmobInterstitialAd.Show ();
        print("Ab Chal gya ha");
	}
        void _AdmobInterstitialAd_OnAdOpening (object sender, EventArgs e)
	{
		// Each handler logs only when debug is set, prefixing the runtime class name.
		if (this.debug == true) {
			Debug.Log (this.GetType ().ToString () + "- OnAdOpening() was fired ");
		}

	}
		
	void _AdmobInterstitialAd_OnAdLoaded (object sender, EventArgs e)
	{
		if (this.debug == true) {
			Debug.Log (this.GetType ().ToString () + "- OnAdLoaded() was fired ");
		}

	}
		
	void _AdmobInterstitialAd_OnAdLeavingApplication (object sender, EventArgs e)
	{
		if (this.debug == true) {
			Debug.Log (this.GetType ().ToString () + "- OnAdLeavingApplication() was fired ");
		}

	}
		
	void _AdmobInterstitialAd_OnAdClosed (object sender, EventArgs e)
	{
		if (this.debug == true) {
			Debug.Log (this.GetType ().ToString () + "- OnCloseAd() was fired ");
		}

        // Nothing in this handler requests another ad, so a fresh one is only built by a later
        // disable and enable cycle.
        Debug.Log("Admob Closed");


    }
		
	void _AdmobInterstitialAd_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		if (this.debug == true) {
			Debug.Log (this.GetType ().ToString () + "- OnAdFailedToLoad() was fired ");
		}

	}
    #endregion

}
