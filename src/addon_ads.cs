using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Rewarded video ads (AdMob): the reward is given when the ad reports it was watched.
/// </summary>
public class addon_ads : MonoBehaviour
{
    const string AD_UNIT_ID = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

    Action on_reward;

    void Awake()
    {
        RewardBasedVideoAd ad = RewardBasedVideoAd.Instance;
        ad.OnAdRewarded += (sender, reward) => { if (on_reward != null) on_reward(); on_reward = null; };
        // Each ad is shown once; the next one is requested when it closes.
        ad.OnAdClosed += (sender, args) => { on_reward = null; Request(); };
        ad.OnAdFailedToLoad += (sender, args) => MyDebug.Log(args.Message);
        Request();
    }

    void Request()
    {
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), AD_UNIT_ID);
    }

    /// <summary>
    /// Shows an ad; on_reward runs if it is watched to the end.
    /// </summary>
    public void Show(Action on_reward)
    {
        if (!RewardBasedVideoAd.Instance.IsLoaded())
        {
            ui.ins.alert.alert("alert_ads_notready", true);
            Request();
            return;
        }
        this.on_reward = on_reward;
        RewardBasedVideoAd.Instance.Show();
    }
}
