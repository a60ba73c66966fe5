/*
 * Holds the game's ad-display settings in one scene-persistent object. Awake gives `handler` a
 * default, keeps the object across scene loads, removes a second copy and starts a remote config
 * load. When that config arrives, its callback overwrites the frequency and percentage fields and
 * builds a new `handler`. `Update` adds up play time in `checkAdsTime`, which `ShowInapp` checks
 * against `adsTime` before making its random rolls. For reward videos, `AddAction` stores a
 * coroutine that `HandleVideoRewarded` starts once. `HandleVideoClosed` requests the next video
 * and restores game speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdmobManager : Singleton<AdmobManager>
{
    public static string configHost = "http://config-host.example";
    private string APP_ID = "ADMOB_APP_ID";
    private string INTERSTITIAL_ID = "ADMOB_INTERSTITIAL_ID";
    private string VIDEO_ID = "ADMOB_VIDEO_ID";
    private string INTERSTITIAL_ID_IOS = "ADMOB_INTERSTITIAL_ID_IOS";
    private string VIDEO_ID_IOS = "ADMOB_VIDEO_ID_IOS";

    [Space(5)]
    public bool hideBannerLoaded;
    private int numPerShowInter = 2;
    private int percentShowInapp = 50;
    private int numberView;
    private int adsTime = 500;
    private IEnumerator endVideoAction;
    private CrossAdsConfig crossAdsConfig;
    public int pvp4 = 1111;
    private int startDelayInter;
    private int percentShowInterOther;
    private float percentShowIronSource;
    private float percentShowAvidly;
    private float interAdShowDuration;
    private float interAdLastShow;
    private float checkAdsTime = 0;
    private bool checkRequestVd = false;
    public AdShowHandler handler;
    private bool isAddEventInter = false;
    private bool isAddEventVideo = false;
    public MediationType mediationType;

    public void Awake()
    {
        // Gives `handler` a value straight away, so code reading it before the config callback
        // runs does not get null. The callback replaces this object.
        handler = new AdShowHandler("", 3);
        DontDestroyOnLoad(gameObject);
        // When more than one AdmobManager is found, the object at index 1 of the returned array is
        // destroyed, so only one copy stays in the scene.
        AdmobManager[] manager = FindObjectsOfType<AdmobManager>();
        if (manager.Length > 1)
        {
            Destroy(manager[1].gameObject);
        }
        LoadConfig();
    }

    private void LoadConfig()
    {
        // Takes an Android config source, an iOS config source and a callback. Until the callback
        // runs, every field below keeps its initializer value, for example `adsTime` 500 and
        // `percentShowInapp` 50.
        CrossAdPlugin.CrossAdsManager.Instance.Preload("http://config-host.example/CrossAdsConfigAndroid_alien.txt", "http://config-host.example/CrossAdsConfigIOS_alien.txt", result =>
        {
            crossAdsConfig = result;
            numPerShowInter = result.numPerShowInter;
            startDelayInter = result.startDelayInter;
            percentShowInapp = result.percentShowInapp;
            interAdShowDuration = result.interAdShowDuration;
            pvp4 = result.pvp4;
            adsTime = result.adsTime;
            percentShowInterOther = result.percentShowInterOther;
            percentShowIronSource = result.ironVideoShowPercentNew;
            percentShowAvidly = result.avidlyVideoShowPercent;
            string spendUserConfig = FBRemoteConfigManager.Instance.GetStringValue(RemoteConfigKey.spend_users_show_ads_handler);
            // The remote value for spending users is used unless it equals the fixed marker
            // string. In that case the value for non-spending users is used. Both handlers share
            // the same `maxDelayCountToEnableShowAd` from the config.
            if (!spendUserConfig.Equals("anaian"))
            {
                handler = new AdShowHandler(spendUserConfig, result.maxDelayCountToEnableShowAd);
            }
            else
            {
                handler = new AdShowHandler(FBRemoteConfigManager.Instance.GetStringValue(RemoteConfigKey.not_spend_users_show_ads_handler), result.maxDelayCountToEnableShowAd);
            }
        });
    }

    public void Init()
    {
        BPDebug.LogMessage("Init...");
        RequestRewardBasedVideo();
        RequestInterstitial();
    }

    public void RequestInterstitial()
    {
    }

    public void RequestRewardBasedVideo()
    {
    }

    private void Update()
    {
        // `Time.deltaTime` is scaled by `Time.timeScale`, so this counter stops while the game is
        // paused with timeScale 0. Nothing shown resets it.
        checkAdsTime += Time.deltaTime;
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }

    public void ShowInterstitial()
    {
    }

    public bool ShowInapp()
    {
        // The cast truncates the value. With `adsTime` 500, a time of 500.9 gives 500 and passes,
        // while 501.0 fails. From then on, `ShowInapp` returns false for the rest of the session.
        if ((int)checkAdsTime > adsTime)
        {
            return false;
        }

        // `Random.Range(0, 100)` yields 0 to 99. With `percentShowInapp` 50, rolls of 51 to 99
        // fail, which happens about 49% of the time. Any positive `startDelayInter` also fails,
        // whatever the roll.
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand > percentShowInapp || startDelayInter > 0)
        {
            // On a failed first roll, a second roll below `percentShowInterOther` raises
            // `numberView`. This is the only place `numberView` changes in the code shown.
            int other = UnityEngine.Random.Range(0, 100);
            if (other < percentShowInterOther)
            {
                numberView += 1;
            }
            return false;
        }

        // With `numPerShowInter` 2, this returns true only while `numberView` is 0. After one
        // counted failure, 1 > 1 is false, so every later call returns false.
        if (numPerShowInter - 1 > numberView)
        {
            return true;
        }
        return false;
    }

    public int GetDelay()
    {
        return startDelayInter;
    }

    public void ShowVideo()
    {
        Debug.Log("AddobManager.ShowVideo() : Void");
    }

    /// <summary>
    /// Only one pending action is kept. A second call before a reward replaces the first.
    /// </summary>
    public void AddAction(IEnumerator action)
    {
        endVideoAction = action;
    }

    #region Interstitial callback handlers

    /// <summary>
    /// Hides the banner on load only when `hideBannerLoaded` is set in the Inspector.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
        if (hideBannerLoaded)
        {
            HideBanner();
        }
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }

    public void HandleVideoLoaded(object sender, EventArgs args)
    {
        // Set true when a video has loaded and cleared again in `HandleVideoClosed`.
        checkRequestVd = true;
        MonoBehaviour.print("HandleVideoLoaded event received.");
        BPDebug.LogMessage("HandleVideoLoaded");
    }

    public void HandleVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleVideoOpened event received");
        BPDebug.LogMessage("HandleVideoOpened!");
    }

    void HandleVideoClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleVideoClosing event received");
        BPDebug.LogMessage("HandleVideoClosing!");
    }

    public void HandleVideoClosed(object sender, EventArgs args)
    {
        // Requests the next video as soon as one closes. It then resumes the save-me countdown if
        // that screen exists and puts game speed back to normal.
        RequestRewardBasedVideo();
        checkRequestVd = false;
        if (UISaveMe.instance != null)
        {
            UISaveMe.instance.ResumeCountDown();
        }
        Time.timeScale = 1;
    }

    public void HandleVideoRewarded(object sender, EventArgs args)
    {
        BPDebug.LogMessage("HandleVideoRewarded!");

        Debug.Log("Rewarded");
        // The action is cleared after it starts, so a later reward event with no new `AddAction`
        // call starts nothing.
        if (endVideoAction != null)
        {
            StartCoroutine(endVideoAction);
            endVideoAction = null;
        }

        Time.timeScale = 1;
    }

    public void HandleVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleVideoLeftApplication event received");
    }

    public void HandleVideoLeavingApp(object sender, EventArgs args)
    {
    }
    #endregion
}
