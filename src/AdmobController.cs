using UnityEngine;
using System;
using GoogleMobileAds.Api;
public class AdmobController : BaseAdController
{
    InterstitialAd ad;
    BannerView bannerView;

    private bool isAcceptConsent;
    private Action closeCallback;

    public void SetConsent(bool isAcceptConsent)
    {
        this.isAcceptConsent = isAcceptConsent;
    }

    public void LoadFullAds()
    {
#if UNITY_ANDROID
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = string.Empty;
#else
        string adUnitId = "unexpected_platform";
#endif
        ad = new InterstitialAd(adUnitId);

        ad.OnAdClosed += HandleOnAdClosed;
        // create empty ad request
        AdRequest request;
        if (isAcceptConsent)
        {
            request = new AdRequest.Builder().Build();
        }
        else
        {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }
        ad.LoadAd(request);
    }
    
    public override void ShowFullAds(Action closeCallback)
    {
        base.ShowFullAds(closeCallback);

        this.closeCallback = closeCallback;

        if (IsFullAdsLoaded())
        {
            ad.Show();
        }
        else
            closeCallback?.Invoke();
        
        LoadFullAds();
    }

    public override bool IsFullAdsLoaded()
    {
        if (ad == null)
        {
            return false;
        }

        return ad.IsLoaded();
    }

    private void HandleOnAdClosed(object sender, EventArgs args)
    {
        closeCallback?.Invoke();
    }

    #region Banner
    public void LoadBannerBot()
    {
#if UNITY_ANDROID
        string adUnitId = string.Empty;
#elif UNITY_IPHONE
        string adUnitId = string.Empty;
#else
        string adUnitId = "unexpected_platform";
#endif

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request;
        if (isAcceptConsent)
        {
            request = new AdRequest.Builder().Build();
        }
        else
        {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        bannerView.LoadAd(request);
        Debug.Log("Load banner zalteren");
        HideBanner();
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public void ShowBanner()
    {
        bannerView?.Show();
    }

    #endregion
}
