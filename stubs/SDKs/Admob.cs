// Stand-in for the AdMob plug-in: an interstitial loads while a network is reachable and, once
// shown, reports onAdClosed one frame later, as a closed ad does; banners are only recorded.
using System.Collections.Generic;
using StandIns;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdFailedToLoad = "onAdFailedToLoad";
        public const string onAdClosed = "onAdClosed";
    }

    public class AdSize
    {
        public int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 8;
    }

    public class Admob
    {
        static Admob instance;
        readonly HashSet<string> banners = new HashSet<string>();
        bool interstitialLoaded;

        public event AdmobEventHandler interstitialEventHandler;

        public static Admob Instance()
        {
            return instance ?? (instance = new Admob());
        }

        internal static void ResetStandIn()
        {
            instance = null;
        }

        /// <summary>
        /// The IDs are ignored and nothing is set up in this stub, while the plug-in's initAdmob
        /// initializes ads with them.
        /// </summary>
        public void initAdmob(string bannerID, string fullID)
        {
        }

        public void loadInterstitial()
        {
            interstitialLoaded = Host.Reachable;
            if (!interstitialLoaded)
                Host.Later(1, () => interstitialEventHandler?.Invoke(AdmobEvent.onAdFailedToLoad, "offline"));
        }

        public bool isInterstitialReady()
        {
            return interstitialLoaded;
        }

        public void showInterstitial()
        {
            if (!interstitialLoaded) return;
            interstitialLoaded = false;
            Record.Write("ad", "admob interstitial");
            Host.Later(1, () => interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, string.Empty));
        }

        /// <summary>
        /// Size, position and margin are ignored here; nothing is displayed.
        /// </summary>
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            banners.Add(instanceName);
            Record.Write("banner", instanceName + " shown");
        }

        public void removeBanner(string instanceName)
        {
            if (banners.Remove(instanceName))
                Record.Write("banner", instanceName + " removed");
        }
    }
}
