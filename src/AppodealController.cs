using UnityEngine;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AppodealController : BaseAdController, IInterstitialAdListener, IRewardedVideoAdListener, IBannerAdListener, IEmptyInterface
{
    private Action closeCallback;

    private Action rewardCallback;
    private Action skipCallback;

    public void InitAppodeal(bool isAcceptConsent)
    {
#if UNITY_ANDROID
        string appKey = "YOUR_APPODEAL_APP_KEY";
#elif UNITY_IPHONE
        string appKey = string.Empty;
#else
        string appKey = string.Empty;
#endif
        Appodeal.disableNetwork("applovin");
        Appodeal.disableNetwork("chartboost");
        Appodeal.disableNetwork("mailru");
        Appodeal.disableNetwork("inmobi");
        Appodeal.disableNetwork("adcolony");
        Appodeal.disableNetwork("vungle");
        Appodeal.disableNetwork("startapp");
        Appodeal.disableNetwork("yandex");
        Appodeal.disableNetwork("mobvista");
        Appodeal.disableNetwork("ogury");

        Appodeal.setAutoCache(Appodeal.INTERSTITIAL, true);
        Appodeal.setAutoCache(Appodeal.REWARDED_VIDEO, true);
        Appodeal.setAutoCache(Appodeal.BANNER, true);                 

        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.setBannerCallbacks(this);
        Appodeal.setSmartBanners(false);     
    }

    public override void ShowFullAds(Action closeCallback)
    {
        base.ShowFullAds(closeCallback);

        this.closeCallback = closeCallback;

        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }

    public void ShowRewardAds(Action closeRewardCallback = null, Action skipRewardCallback = null)
    {
        this.rewardCallback = closeRewardCallback;
        this.skipCallback = skipRewardCallback;
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Debug.Log("Show appodeal");
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    public void ShowBannerBot()
    {
        Appodeal.show(Appodeal.BANNER_BOTTOM);
    }

    public void HideBannerBot()
    {
        Debug.Log("Hide Banner Bot From Appodeal");
        Appodeal.hide(Appodeal.BANNER_BOTTOM);
    }

    public void ShowBannerTop()
    {
        Appodeal.show(Appodeal.BANNER_TOP);
    }

    public void HideBannerTop()
    {
        Appodeal.hide(Appodeal.BANNER_TOP);
    }

    public override bool IsFullAdsLoaded()
    {
        return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
    }

    public bool IsRewardAdsLoaded()
    {
        return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
    }

    #region RewardVide

    public void onRewardedVideoLoaded(bool precache)
    {
    }

    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
    }

    public void onRewardedVideoClosed(bool finished)
    {
        StartCoroutine(_onRewardedVideoClosed(finished));
    }

    private System.Collections.IEnumerator _onRewardedVideoClosed(bool finished)
    {
        yield return new WaitForEndOfFrame();    
        if (finished)
        {
            rewardCallback?.Invoke();
        }
        else
        {
            skipCallback?.Invoke();
        }
    }


    public void onRewardedVideoExpired()
    {
    }

    #endregion

    #region Interstitial

    public void onInterstitialLoaded(bool isPrecache)
    {
    }

    public void onInterstitialFailedToLoad()
    {
    }

    public void onInterstitialShown()
    {
        print("onInterstitialShow");
    }

    public void onInterstitialClosed()
    {
        print("onInterstitialClosed");
        closeCallback?.Invoke();
    }

    public void onInterstitialClicked()
    {
    }

    public void onInterstitialExpired()
    {
    }

    #endregion

    #region Banner

    public void onBannerLoaded(bool isPrecache)
    {
    }

    public void onBannerFailedToLoad()
    {
    }

    public void onBannerShown()
    {
    }

    public void onBannerClicked()
    {
    }

    public void onBannerExpired()
    {
    }
    #endregion
}
