// Stand-in for the Google Mobile Ads plugin: no network; a requested ad loads at once, a shown ad closes at once (a rewarded video rewards first).
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public AdSize(int width, int height) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public void Show() { }
        public void Hide() { }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public bool IsLoaded() => loaded;
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        // An interstitial is shown once: it is used up when it closes.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { loaded = false; }
    }

    public class Reward : EventArgs { }

    // The rewarded video: one shared instance; a shown ad is watched to the end at once (rewarded, then closed) and used up.
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        bool loaded;
        RewardBasedVideoAd() { }
        public bool IsLoaded() => loaded;
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
