// Stand-in for the AdMob plug-in (namespace admob): no network; a loaded ad is ready until shown,
// showing it finishes at once, and a rewarded video rewards.
using System;

namespace admob
{
    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        BOTTOM_CENTER
    }

    public static class AdmobEvent
    {
        public const string onRewarded = "onRewarded";
    }

    public class Admob
    {
        static Admob instance;
        bool interstitialReady;
        bool rewardedVideoReady;

        public event Action<string, string> rewardedVideoEventHandler;

        // Read by the host: the ids from initAdmob, the banner that shows and the ad shown last.
        public string bannerID { get; private set; }
        public string interstitialID { get; private set; }
        public string banner { get; private set; }
        public string lastShown { get; private set; }

        public static Admob Instance()
        {
            if (instance == null)
            {
                instance = new Admob();
            }
            return instance;
        }

        public void initAdmob(string bannerID, string interstitialID)
        {
            this.bannerID = bannerID;
            this.interstitialID = interstitialID;
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            banner = instanceName;
        }

        public void removeBanner(string instanceName)
        {
            if (banner == instanceName)
            {
                banner = null;
            }
        }

        public void loadInterstitial()
        {
            interstitialReady = true;
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void showInterstitial()
        {
            if (interstitialReady)
            {
                interstitialReady = false;
                lastShown = "interstitial";
            }
        }

        public void loadRewardedVideo(string rewardedVideoID)
        {
            rewardedVideoReady = true;
        }

        public bool isRewardedVideoReady()
        {
            return rewardedVideoReady;
        }

        public void showRewardedVideo()
        {
            if (!rewardedVideoReady)
            {
                return;
            }
            rewardedVideoReady = false;
            lastShown = "rewardedVideo";
            if (rewardedVideoEventHandler != null)
            {
                rewardedVideoEventHandler(AdmobEvent.onRewarded, "");
            }
        }

        // For tests: a new instance, with nothing loaded and no handlers.
        public static void Reset()
        {
            instance = null;
        }
    }
}
