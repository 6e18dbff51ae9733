// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad is ever loaded and no event is raised by itself;
// load requests, load checks, shows and hides are recorded.
// (src/GoogleMobileAds/Api/AdFailedToLoadEventArgs.cs is the project's own, under an #if; not defined here.)
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("[Ads] MobileAds.Initialize"); }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { Debug.Log("[Ads] Interstitial load requested"); }
        public bool IsLoaded() { Debug.Log("[Ads] Interstitial not loaded"); return false; }
        public void Show() { Debug.Log("[Ads] Interstitial shown"); }
        public void Destroy() { }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { Debug.Log("[Ads] Banner load requested"); }
        public void Show() { Debug.Log("[Ads] Banner shown"); }
        public void Hide() { Debug.Log("[Ads] Banner hidden"); }
    }
}
