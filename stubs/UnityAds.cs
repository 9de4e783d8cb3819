// Stand-in for the Unity Ads SDK and its UnityAdsHelper script: a video is ready while online;
// a shown one prints that it ran and reports its result when the host ends it.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Skipped,
        Finished
    }

    public static class Advertisement
    {
        static Action<ShowResult> showing;

        public static bool IsReady(string placementId)
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId, Action<ShowResult> resultCallback)
        {
            Console.WriteLine("Unity Ads " + placementId + " ran");
            showing = resultCallback;
        }

        // The host's: the player ends the video.
        public static void End(ShowResult result)
        {
            Action<ShowResult> callback = showing;
            showing = null;
            if (callback != null)
                callback(result);
        }
    }
}

public static class UnityAdsHelper
{
    public static void ShowAd(string zone, Action<UnityEngine.Advertisements.ShowResult> handleResult)
    {
        UnityEngine.Advertisements.Advertisement.Show(zone, handleResult);
    }
}
