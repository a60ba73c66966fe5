/*
 * Loads Firebase Remote Config values keyed by the RemoteConfigKey names. Init checks Firebase
 * dependencies; when they are available, it sets the database URL, registers default show-ads
 * handlers and starts a fetch. FetchComplete activates the fetched values and gives AdmobManager a
 * new AdShowHandler built from the fetched handler string. The typed getters read whatever values
 * are active when they are called, so reads made before a fetch succeeds see the defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
using Firebase.Unity.Editor;
using Firebase.Analytics;

/// <summary>
/// Each member's name, through ToString, is the exact remote parameter key, so renaming a member
/// changes which parameter is read.
/// </summary>
public enum RemoteConfigKey
{
    gem_spent,
    maximum_defeat,
    maximum_play_endless_mode,
    secret_update_days,
    secret_update_level,
    secret_update_level_from,
    shipyard_unlock_the_description,
    unlock_the_spaceship_interval,
    
    native_banner_interval,

    not_spend_users_show_ads_handler,
    spend_users_show_ads_handler,
    not_spend_gem_users_group_value,
    gem_spending_users_group_value,
    gem_earning_users_group_value,
    user_ads_show_handler,
    gem_spending_users_show_ads_handler,
    gem_earning_users_show_ads_handler,
    
    delay_ad_show_time,
    delay_ad_show_level,
}

public class FBRemoteConfigManager : TSingleton<FBRemoteConfigManager>
{
    public const string DEFAUT_SHOW_ADS_HANDLER = "anaian";
    
    private DependencyStatus dependencyStatus;
    /// <summary>
    /// Set false at the start of Init and true only after the defaults are registered and the first
    /// fetch is requested.
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// Keeps FetchAsync from starting overlapping fetches; FetchComplete clears it whatever the
    /// outcome, so a failed fetch can be retried.
    /// </summary>
    private bool isFeatching = false;

    public void Init(string firebaseUrl, int reloadCycleInDay)
    {
        isInited = false;
        // The continuation reads the status again with the synchronous CheckDependencies instead
        // of using the task's result, and it runs on the default task scheduler because none is
        // given.
        Firebase.FirebaseApp.CheckDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
            if (dependencyStatus == DependencyStatus.Available)
            {
                InitializeFirebase(firebaseUrl, reloadCycleInDay);
            }
            else
            {
                Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
                FirebaseAnalytics.LogEvent(nameof(FBRemoteConfigManager), "DependencyStatus", dependencyStatus.ToString());
            }
        });
    }

    /// <summary>
    /// The values in force until a fetch brings the remote ones: the show-ads handlers fall back to
    /// DEFAUT_SHOW_ADS_HANDLER.
    /// </summary>
    public void InitDefault()
    {
        Dictionary<string, object> defaults = new Dictionary<string, object>();
        defaults[RemoteConfigKey.not_spend_users_show_ads_handler.ToString()] = DEFAUT_SHOW_ADS_HANDLER;
        defaults[RemoteConfigKey.spend_users_show_ads_handler.ToString()] = DEFAUT_SHOW_ADS_HANDLER;
        defaults[RemoteConfigKey.user_ads_show_handler.ToString()] = DEFAUT_SHOW_ADS_HANDLER;
        defaults[RemoteConfigKey.gem_spending_users_show_ads_handler.ToString()] = DEFAUT_SHOW_ADS_HANDLER;
        defaults[RemoteConfigKey.gem_earning_users_show_ads_handler.ToString()] = DEFAUT_SHOW_ADS_HANDLER;
        FirebaseRemoteConfig.SetDefaults(defaults);
    }
    
    /// <summary>
    /// Order matters: defaults are registered before the fetch, so the getters return them until
    /// fetched values are activated.
    /// </summary>
    void InitializeFirebase(string firebaseUrl, int reloadCycleInDay)
    {
        FirebaseApp.DefaultInstance.SetEditorDatabaseUrl(firebaseUrl);
        InitDefault();
        InitRemoteConfig(reloadCycleInDay);
        isInited = true;
    }

    void InitRemoteConfig(int reloadCycleInDay)
    {
        FetchAsync();
    }

    public void FetchAsync()
    {
        if (isFeatching)
        {
            Debug.Log("-----------------FBRemoteConfigManager-----------------Remote Config is featching do not call featch");
            return;
        }

        isFeatching = true;
        // A zero TimeSpan as the cache expiration asks the service for fresh values on every call,
        // which the service may throttle.
        FirebaseRemoteConfig.FetchAsync(new System.TimeSpan()).ContinueWith(FetchComplete);
    }
    
    /// <summary>
    /// The task state is only logged; what happens next is decided by
    /// FirebaseRemoteConfig.Info.LastFetchStatus.
    /// </summary>
    void FetchComplete(Task fetchTask)
    {
        isFeatching = false;
        if (fetchTask.IsCanceled)
        {
            BPDebug.LogMessage("Fetch canceled.", false);
        }
        else if (fetchTask.IsFaulted)
        {
            BPDebug.LogMessage("Fetch encountered an error.", false);
        }
        else if (fetchTask.IsCompleted)
        {
            BPDebug.LogMessage("Fetch completed successfully!", false);
        }

        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // The getters see fetched values only after ActivateFetched.
                bool check = (FirebaseRemoteConfig.ActivateFetched());
                BPDebug.LogMessage(string.Format("FirebaseRemoteConfig.ActivateFetched()" + check), false);

                BPDebug.LogMessage(string.Format("Remote data loaded and ready (last fetch time {0}).",
                    info.FetchTime), false);
                var hanlerConfig =
                    GetStringValue(RemoteConfigKey.not_spend_users_show_ads_handler);
                BPDebug.LogMessage(string.Format("hanlerConfig=============" + hanlerConfig), false);
                // The ad manager built its handler when the cross-promotion config came, before
                // this fetch: the fetched handler takes its place.
                Singleton<AdmobManager>.Instance.handler = new AdShowHandler(hanlerConfig);

                break;

            case LastFetchStatus.Failure:
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        BPDebug.LogMessage("Fetch failed for unknown reason", false);
                        break;
                    case FetchFailureReason.Throttled:
                        BPDebug.LogMessage("Fetch throttled until " + info.ThrottledEndTime, false);
                        break;
                }

                break;
            case LastFetchStatus.Pending:
                BPDebug.LogMessage("Latest Fetch call still pending.", false);
                break;
        }
    }
    /// <summary>
    /// The active value of the key: the fetched one once activated, else its default ("" when it
    /// has none).
    /// </summary>
    public string GetStringValue(RemoteConfigKey key)
    {
        return FirebaseRemoteConfig.GetValue(key.ToString()).StringValue;
    }

    public bool GetBoolValue(RemoteConfigKey key)
    {
        return FirebaseRemoteConfig.GetValue(key.ToString()).BooleanValue;
    }
    
    /// <summary>
    /// The long is narrowed with an unchecked cast, which keeps the low 32 bits: 4294967297 becomes
    /// 1.
    /// </summary>
    public int GetIntValue(RemoteConfigKey key)
    {
        return (int)FirebaseRemoteConfig.GetValue(key.ToString()).LongValue;
    }
    
    /// <summary>
    /// Returns false on every call, whatever the remote config holds.
    /// </summary>
    public bool IsSpendUserGroup()
    {
        return false;
    }
}
