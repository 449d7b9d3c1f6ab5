/*
 * Creates the ad network controllers as child objects on wake, starts loading interstitials and,
 * unless the save marks the player elite or no-ads, shows a bottom banner. Interstitials try the
 * Appodeal controller first and fall back to the Admob one, while reward videos use Appodeal only.
 * Callers pass callbacks that run when the ad closes, or at once when nothing can be shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class AdController : BaseController
{
    [HideInInspector]
    public Dictionary<AdNetwork, BaseAdController> AdNetworkDictionary;
    
    public KochavaController KochavaController;
    
    public AdmobController AdmobController => (AdmobController)AdNetworkDictionary[AdNetwork.Admob];     
    public AppodealController AppodealController => (AppodealController)AdNetworkDictionary[AdNetwork.Appodeal];     

    public DateTime LastTimeShowAds = DateTime.MinValue;

    public override void Awake()
    {
        base.Awake();
        LastTimeShowAds = DateTime.MinValue;

        AdNetworkDictionary = new Dictionary<AdNetwork, BaseAdController>();
        
        KochavaController = CreateAdNetworkController<KochavaController>();
        // Both entries must exist before the AdmobController and AppodealController properties are
        // read below, because those properties index the dictionary directly.
        AdNetworkDictionary[AdNetwork.Admob] = CreateAdNetworkController<AdmobController>();
        AdNetworkDictionary[AdNetwork.Appodeal] = CreateAdNetworkController<AppodealController>();

        //request full-ads
        AdmobController.SetConsent(true);
        AdmobController.LoadFullAds();

        AppodealController.InitAppodeal(true);
        if (DataManager.Instance.SavegameData.IsElite || DataManager.Instance.SavegameData.IsNoAds)
        {
            Debug.Log("Not Show Ads Banner Bot");
        }
        else
        {
            Debug.Log("Show Ads Banner Bot");
            AppodealController.ShowBannerBot();
        }
    }
    
    public override void Start()
    {
    }

    void Update()
    {
    }

    public void ShowFullAdsWithMinDelay(Action successCallback = null)
    {
        // Elite or no-ads players get no interstitial, and on this path the callback is never
        // invoked.
        if (DataManager.Instance.SavegameData.IsElite || DataManager.Instance.SavegameData.IsNoAds)
        {
            return;
        }
        // Example: if the last ad was 45 seconds ago, 45 is not over 60, so no ad is shown and the
        // callback runs at once.
        bool isMinDelay = (DateTime.Now - LastTimeShowAds) > TimeSpan.FromSeconds(60);
        if (isMinDelay)
        {
            // The time is stamped before showing, so a request that finds no ad loaded still
            // starts a new 60-second wait.
            LastTimeShowAds = DateTime.Now;
            ShowFullAds(delegate()
            {
                // After the ad closes, the callback waits another half second in a coroutine.
                StartCoroutine(_ShowFullAdCallbackDelay(successCallback));
            }, AdNetwork.Appodeal);
        }
        else
        {
            InvokeAction(successCallback);
        }
    }

    IEnumerator _ShowFullAdCallbackDelay(Action successCallback)
    {
        yield return new WaitForSeconds(0.5f);
        InvokeAction(successCallback);
    }

    public void ShowFullAds(Action successCallback = null, AdNetwork priorityAdNetwork = AdNetwork.Appodeal)
    {
        StartCoroutine(_ShowFullAds(successCallback, priorityAdNetwork));
    }

    IEnumerator _ShowFullAds(Action successCallback = null, AdNetwork priorityAdNetwork = AdNetwork.Appodeal)
    {
        yield return new WaitForEndOfFrame();

        if (AppodealController.IsFullAdsLoaded())
        {
            AppodealController.ShowFullAds(successCallback);
            MainController.AnalyticController.LogEvent(ANALYTIC_EVENT.SHOW_FULL_ADS, "network", "appodeal");
        }
        else if (AdmobController.IsFullAdsLoaded())
        {
            AdmobController.ShowFullAds(successCallback);
            MainController.AnalyticController.LogEvent(ANALYTIC_EVENT.SHOW_FULL_ADS, "network", "admob");
        }
        else
        {
            // Neither network has an ad ready, so a fresh Admob load is requested and the callback
            // runs now instead of after an ad.
            AdmobController.LoadFullAds();
            successCallback?.Invoke();
        }
    }

    public void ShowRewardAds(Action successCallback = null, Action skipCallback = null)
    {
        StartCoroutine(_ShowRewardAds(successCallback, skipCallback));
    }
    
    IEnumerator _ShowRewardAds(Action closeCallback = null, Action skipCallback = null)
    {
        yield return new WaitForEndOfFrame();

        if (AppodealController.IsRewardAdsLoaded())
        {
            AppodealController.ShowRewardAds(() =>
            {
                InvokeAction(closeCallback);
                MainController.AnalyticController.LogEvent(ANALYTIC_EVENT.SHOW_REWARD_ADS);
            }, () =>
            {
                InvokeAction(skipCallback);
                MainController.AnalyticController.LogEvent(ANALYTIC_EVENT.SHOW_REWARD_ADS_SKIP);
            });
        }
        else
        {
            // With no video loaded the caller hears the skip, as no reward comes.
            InvokeAction(skipCallback);
        }
    }
    
    public T CreateAdNetworkController<T>() where T : Component
    {
        // Each network gets its own GameObject, named after its type and parented to this one.
        // Unity runs the added component's Awake inside AddComponent when the object is active.
        GameObject ctrller = new GameObject(); //Component used to hold the ad objects
        T baseAdController = ctrller.AddComponent<T>();
        ctrller.name = typeof(T).ToString();
        ctrller.transform.SetParent(transform);

        return baseAdController;
    }
}
