// Stand-in for the Appodeal SDK (AppodealAds.Unity.Api and .Common): no network. An ad type that
// was initialised is ready; showing an interstitial reports it shown and closed at once, a rewarded
// video as watched to the end (unless a test sets RewardedVideoFinishes off), and banners are shown
// or hidden. Each call that does something is logged.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;
        public const int BANNER_TOP = 8;
        public const int REWARDED_VIDEO = 16;

        static int s_Initialized;
        static IInterstitialAdListener s_InterstitialListener;
        static IRewardedVideoAdListener s_RewardedVideoListener;
        static IBannerAdListener s_BannerListener;

        /// <summary>Whether a rewarded video is watched to the end; a test sets it off to skip.</summary>
        public static bool RewardedVideoFinishes = true;

        // There are no networks, caches or permissions here to set.
        public static void disableNetwork(string network)
        {
        }

        public static void setAutoCache(int adTypes, bool autoCache)
        {
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void setSmartBanners(bool value)
        {
        }

        public static void initialize(string appKey, int adTypes)
        {
            s_Initialized |= adTypes;
            Debug.Log("Appodeal: initialized");
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => s_InterstitialListener = listener;

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => s_RewardedVideoListener = listener;

        public static void setBannerCallbacks(IBannerAdListener listener) => s_BannerListener = listener;

        public static bool isLoaded(int adType) => (s_Initialized & ((adType & (BANNER_BOTTOM | BANNER_TOP)) != 0 ? BANNER : adType)) != 0;

        public static bool show(int adType)
        {
            if (!isLoaded(adType)) return false;
            if (adType == INTERSTITIAL)
            {
                Debug.Log("Appodeal: interstitial shown and closed");
                s_InterstitialListener?.onInterstitialShown();
                s_InterstitialListener?.onInterstitialClosed();
            }
            else if (adType == REWARDED_VIDEO)
            {
                bool finished = RewardedVideoFinishes;
                Debug.Log("Appodeal: rewarded video " + (finished ? "watched to the end" : "skipped"));
                s_RewardedVideoListener?.onRewardedVideoShown();
                if (finished) s_RewardedVideoListener?.onRewardedVideoFinished(1, "reward");
                s_RewardedVideoListener?.onRewardedVideoClosed(finished);
            }
            else
            {
                Debug.Log("Appodeal: " + (adType == BANNER_TOP ? "top" : "bottom") + " banner shown");
                s_BannerListener?.onBannerShown();
            }
            return true;
        }

        public static void hide(int adType)
        {
            Debug.Log("Appodeal: " + (adType == BANNER_TOP ? "top" : "bottom") + " banner hidden");
        }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialShown();
        void onInterstitialClosed();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
    }

    public interface IBannerAdListener
    {
        void onBannerShown();
    }
}
