/*
 * Wraps a Google Mobile Ads interstitial behind IGarlicInterstitialAdInterface. The constructor
 * turns the caller's three actions into event handlers. RequestAd creates a new InterstitialAd,
 * attaches the handlers and starts loading. Show displays the ad only when it has loaded, the
 * player has not removed ads and the base rank is above 5. DestroyInterstitial releases the ad.
 * Initialize does nothing, so RequestAd must run before Show can succeed.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class addon_admob_interstitial_impl : IGarlicInterstitialAdInterface
{
    EventHandler<EventArgs> OnInterstitialLoaded;

    EventHandler<EventArgs> OnInterstitialClosed;

    EventHandler<AdFailedToLoadEventArgs> OnInterstitialFailedToLoad;

    public addon_admob_interstitial_impl(
    Action<object, EventArgs> OnInterstitialLoaded,
    Action<object, AdFailedToLoadEventArgs> OnInterstitialFailedToLoad,
    Action<object, EventArgs> OninterstitialClosed)
    {
        this.OnInterstitialLoaded = new EventHandler<EventArgs>((o, ea) =>
        {
            OnInterstitialLoaded(o, ea);
        });

        this.OnInterstitialClosed = new EventHandler<EventArgs>((o, ea) =>
        {
            OninterstitialClosed(o, ea);
        });

        this.OnInterstitialFailedToLoad = new EventHandler<AdFailedToLoadEventArgs>((o, afea) =>
        {
            OnInterstitialFailedToLoad(o, afea);
        });
    }

    public bool IsAdReady
    {
        get
        {
            // Ready means an ad object exists and has finished loading; before RequestAd or after
            // DestroyInterstitial it is false.
            return interstitial != null && interstitial.IsLoaded() == true;
        }
    }

    public InterstitialAd interstitial { get; private set; }

    public void Initialize()
    {
    }

    /// <summary>
    /// MARK:Request Ad
    /// </summary>
    public void RequestAd()
    {
        MonoBehaviour.print("Requsting Interstitial");

        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        // Each request makes a fresh ad object, and the handlers are attached to it before LoadAd
        // so its load events reach them.
        interstitial = new InterstitialAd(adUnitId);

        interstitial.OnAdLoaded += OnInterstitialLoaded;
        interstitial.OnAdFailedToLoad += OnInterstitialFailedToLoad;
        interstitial.OnAdClosed += OnInterstitialClosed;
        interstitial.LoadAd(CreateAdRequest());
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    /// <summary>
    /// MARK:Show Ad
    /// </summary>
    public bool Show(Action OnShowSuccess = null, Action OnShowSkipped = null, Action OnShowFailed = null)
    {
        //if ad removed or rank is 5 or lower
        if (player.ins.setting.removeAd || player.ins.character.base_rank <= 5)
            return false;

        if (IsAdReady)
        {
            interstitial.Show();
            return true;
        }
        else
        {
            MyDebug.Log("Interstitial is not ready yet");
            // False covers both the removed-ads or low-rank skip and an ad not yet loaded, so
            // callers cannot tell these apart from the result.
            return false;
        }
    }

    /// <summary>
    /// MARK:Destroy
    /// </summary>
    public void DestroyInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }
    }
}
