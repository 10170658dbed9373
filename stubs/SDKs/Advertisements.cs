// Stand-in for Unity Ads: with a network an ad is ready, and showing it reports StandIns.Host's
// result (Finished unless a test says otherwise). No ad is fetched.
using System;
using StandIns;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady()
        {
            return Host.UnityAdsReady && Host.Reachable;
        }

        public static void Show(ShowOptions showOptions)
        {
            Record.Write("ad", "unity video " + Host.UnityAdsResult);
            showOptions?.resultCallback?.Invoke(Host.UnityAdsResult);
        }
    }
}
