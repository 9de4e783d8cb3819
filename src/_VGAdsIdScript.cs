using UnityEngine;

public class _VGAdsIdScript : MonoBehaviour
{
    public static string _AdmobAndroidIntersetialID="YOUR_ADMOB_INTERSTITIAL_ID";
}
