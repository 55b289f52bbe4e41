// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is ready while the network is reachable,
// and showing one prints a line and finishes on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    /// <summary>How to show an ad: the callback that gets the result.</summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>True while the network is reachable.</summary>
        public static bool IsReady(string placementId)
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>Prints the ad and answers options.resultCallback with Finished on the next frame.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("[Ads] video " + placementId + " shown");
            Action<ShowResult> callback = options == null ? null : options.resultCallback;
            if (callback != null)
            {
                Engine.RunNextFrame(() => callback(ShowResult.Finished));
            }
        }
    }
}
