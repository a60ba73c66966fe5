// Stand-in for the IronSource ad SDK's IronSource.Agent and IronSourceAdUnits: an ad service that
// is not rebuilt. Interstitials and rewarded videos are always loaded; showing one has
// IronSourceEvents call the game's handlers on the following frames. Each call is logged.
using UnityEngine;

public class IronSource
{
    static readonly IronSource agent = new IronSource();
    bool videoAvailable;

    public static IronSource Agent
    {
        get { return agent; }
    }

    public void validateIntegration()
    {
        Debug.Log("IronSource: validateIntegration");
    }

    public void setUserId(string userId)
    {
        Debug.Log("IronSource: setUserId " + userId);
    }

    public void init(string appKey)
    {
        Debug.Log("IronSource: init " + appKey);
    }

    public void init(string appKey, params string[] adUnits)
    {
        Debug.Log("IronSource: init " + appKey + " " + string.Join(",", adUnits));
        if (!videoAvailable && System.Array.IndexOf(adUnits, IronSourceAdUnits.REWARDED_VIDEO) >= 0)
        {
            videoAvailable = true;
            IronSourceEvents.RewardedVideoAvailable();
        }
    }

    public void shouldTrackNetworkState(bool track)
    {
        Debug.Log("IronSource: shouldTrackNetworkState " + track);
    }

    public void onApplicationPause(bool isPaused)
    {
        Debug.Log("IronSource: onApplicationPause " + isPaused);
    }

    public void loadInterstitial()
    {
        Debug.Log("IronSource: loadInterstitial");
        IronSourceEvents.InterstitialReady();
    }

    public bool isInterstitialReady()
    {
        return true;
    }

    public void showInterstitial()
    {
        Debug.Log("IronSource: showInterstitial");
        IronSourceEvents.InterstitialShown();
    }

    // For IronSourceManager.ShowVideoAds.
    public bool isRewardedVideoAvailable()
    {
        return true;
    }

    public void showRewardedVideo()
    {
        Debug.Log("IronSource: showRewardedVideo");
        IronSourceEvents.RewardedVideoShown(new IronSourcePlacement("DefaultRewardedVideo"));
    }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
}
