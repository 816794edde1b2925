// Stand-in for the ad service: one rewarded ad can be loaded and shown; interstitials only log.
using System;
using UnityEngine;
using MoreMountains.Tools;

public enum ShowResult { Finished, Skipped, Failed }

public class AdmobAds : PersistentSingleton<AdmobAds>
{
    // What the next shown rewarded ad reports: a viewer who watched it, unless a test chooses otherwise.
    public ShowResult NextResult = ShowResult.Finished;
    bool rewardLoaded;

    public void RequestRewardVideo()
    {
        rewardLoaded = true;
    }

    public bool IsRewardReady()
    {
        return rewardLoaded;
    }

    // Uses up the loaded ad; with none loaded the show fails.
    public void ShowVideoReward(Action<ShowResult> callback, bool isRewarded)
    {
        ShowResult result = rewardLoaded ? NextResult : ShowResult.Failed;
        rewardLoaded = false;
        Debug.Log("AdmobAds: reward video " + result);
        callback(result);
    }

    public void ShowInterstitial()
    {
        Debug.Log("AdmobAds: interstitial shown");
    }

    public void RequestInterstitial()
    {
        Debug.Log("AdmobAds: interstitial requested");
    }
}
