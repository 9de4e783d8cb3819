// Stand-in for the Unity Ads SDK and its UnityAdsHelper script: a video is ready while the device
// is online, and showing it prints that it ran.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("Unity Ads " + placementId + " ran");
        }
    }
}

public static class UnityAdsHelper
{
    public static void ShowAd(string zone)
    {
        UnityEngine.Advertisements.Advertisement.Show(zone);
    }
}
