// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no network. A loaded interstitial
// is ready; showing it reports it shown and closed at once. Banners are shown or hidden. Each call
// that does something is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        readonly Dictionary<string, string> m_Extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest m_Request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                m_Request.m_Extras[key] = value;
                return this;
            }

            public AdRequest Build() => m_Request;
        }
    }

    public class InterstitialAd
    {
        readonly string m_AdUnitId;
        bool m_Loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            m_AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading finishes at once, whereas the real SDK loads in the background and IsLoaded
            // stays false until it is done.
            m_Loaded = true;
            Debug.Log("AdMob: interstitial " + m_AdUnitId + " loaded");
        }

        public bool IsLoaded() => m_Loaded;

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            Debug.Log("AdMob: interstitial " + m_AdUnitId + " shown and closed");
            // OnAdClosed is raised inside Show, not later when the user dismisses the ad as in the
            // real SDK.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class BannerView
    {
        readonly string m_AdUnitId;
        readonly AdPosition m_Position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
            m_Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: " + m_Position + " banner " + m_AdUnitId + " loaded");
            Show();
        }

        public void Show()
        {
            Debug.Log("AdMob: " + m_Position + " banner shown");
        }

        public void Hide()
        {
            Debug.Log("AdMob: " + m_Position + " banner hidden");
        }
    }
}
