/*
 * Interstitial ad provider contract: readiness, setup, loading, showing with optional null-default
 * outcome callbacks, and teardown.
 */
using System;

/// <summary>
/// An interstitial ad provider.
/// </summary>
public interface IGarlicInterstitialAdInterface
{
    bool IsAdReady { get; }
    void Initialize();
    void RequestAd();
    bool Show(Action OnShowSuccess = null, Action OnShowSkipped = null, Action OnShowFailed = null);
    void DestroyInterstitial();
}
