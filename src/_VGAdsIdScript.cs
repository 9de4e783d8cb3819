/*
 * Keeps one public static string, named as an Android AdMob interstitial unit id.
 */
using UnityEngine;

public class _VGAdsIdScript : MonoBehaviour
{
    public static string _AdmobAndroidInterstitialID="YOUR_ADMOB_INTERSTITIAL_ID";
}
