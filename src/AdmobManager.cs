/*
 * Keeps one persistent Google Mobile Ads manager alive across scenes and keeps an interstitial ad
 * loaded for ShowInter to display. Start removes duplicate instances, initializes the SDK once and
 * makes the first request. Every close, load failure or leave-application event destroys the
 * current ad and requests a new one, so a replacement load begins right after each use or failure.
 * The banner methods share the bannerView field, so RequestBanner has to run before ShowBanner or
 * HideBanner.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class AdmobManager : MonoBehaviour
{

    /// <summary>
    /// Replaced on every RequestInterstitial call; the event handlers destroy the old instance
    /// before asking for the next one.
    /// </summary>
    private InterstitialAd interstitial;
    private AdRequest request;
    private BannerView bannerView;

    private string Android_Interstitial = "ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
    private string ios_Interstitial= "ADMOB_IOS_INTERSTITIAL_UNIT_ID";

    void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        string appID = "ADMOB_APP_ID";

        // Counts every AdmobManager in the loaded scenes, this one included. A copy brought in by
        // a reloaded scene sees more than one and removes itself, so the surviving instance keeps
        // its ad state.
        var managers = FindObjectsOfType<AdmobManager>();
        
        if(managers.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            MobileAds.Initialize(appID);
            DontDestroyOnLoad(this.gameObject);
            this.RequestInterstitial();
        }
        
    }

    public void RequestInterstitial()
    {
        string adUnitId = Android_Interstitial;

        this.interstitial = new InterstitialAd(adUnitId);

        this.request = new AdRequest.Builder().Build();

        // The handlers are attached before LoadAd, so a failure during this load already reaches
        // HandleInterstitialFailedToLoad and starts another request.
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        interstitial.LoadAd(this.request);
    }

    private void HandleInterstitialClosed(object sender, EventArgs args)
    {
        if(interstitial != null)
        {
            interstitial.Destroy();
        }
        RequestInterstitial();
    }

    private void HandleInterstitialFailedToLoad(object sender, EventArgs args)
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        this.RequestInterstitial();
    }

    private void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        this.RequestInterstitial();
    }

    public void ShowInter()
    {
        // Shows the ad only once loading has finished; otherwise the call does nothing and the
        // pending load continues.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void RequestBanner()
    {
        string adUnitId = string.Empty;

        // Create a smart banner at the top of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();

        // Show is called right after the load request rather than waiting for the load to finish.
        this.bannerView.LoadAd(request);
        this.bannerView.Show();
    }

    public void ShowBanner()
    {
        this.bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }
}
