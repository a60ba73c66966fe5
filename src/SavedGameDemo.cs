using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Firebase.Database;

/// <summary>
/// Shared settings for save sync; the node names double as database paths.
/// </summary>
public class SGConst
{
    //time timeout
    public const int WAIT_RESPONSE_TIMEOUT = 10;

    //node name
    public const string NODE_SAVE_GAME = "SavedGame_V8";
    public const string NODE_ANDROID_DEVICE = "AndroidDeviceId";
    public const string NODE_IOS_DEVICE = "IosDeviceId";
    public const string NODE_WINDOW_DEVICE = "WindowDeviceId";
    public const string NODE_FACEBOOK_ID = "FacebookId";

    //time start new session
    public static int MIN_SYNC_DURATION_IN_SECONDS = 3600;

    //Mỗi acc FB đc đồng bộ dữ liệu từ thiết bị khác tối đa số lần
    public static int MAX_DEVICE_PER_FB_ACCOUNT = 3;

    //Mỗi app số lần user đc Sync data sau uninstall, dùng để kiểm tra các trường hợp hack
    public static int MAX_REINSTALL_PERMISS = 1000;
}

public class SavedGameDemo : MonoBehaviour
{
    private static SysnFacebookDataEvent sysnFacebookDataEvent;

    private void Start()
    {
        //set min time can Sysn data
        SGConst.MIN_SYNC_DURATION_IN_SECONDS = 3600;

        var currentID = "......";
        
        TSingleton<SavedGameManager>.Instance.SendFirebaseSyncData(currentID);
    }
    
    public void OnFacebookLoginSuccessEventCallback()
    {
        var facebookId = "............";
        //test event
        TSingleton<SavedGameManager>.Instance.SysnOnFacebookLogin(facebookId, (SyncData data, bool success, System.Action<bool> callback) =>
        {
            // On failure no dialog appears and the callback is never invoked.
            if (success)
            {
                //suggest to user get this data or not
                SingletonPopup<DialogConfirm>.Instance.Show("Do you want to get last game state?", () =>
                {
                    //get accept => set all playerpref 
                    SyncDataUtil.SetAllPlayerPrefData(data);

                    // Acceptance is reported only after local prefs have been overwritten. A null
                    // callback is allowed.
                    if (callback != null)
                        callback(true);
                }, () =>
                {
                    if (callback != null)
                        callback(false);
                });
            }
        });
    }
}

/// <summary>
///     Class script: class xử lý đồng bộ save game data
/// </summary>
public class SavedGameManager : TSingleton<SavedGameManager>
{
    public bool isSyncing { get; private set; }
    public bool isSyncingFB { get; private set; }

    private bool enable = false;
    private bool responseSuccess = false;
    private bool timeoutCallbacked = false;
    /// <summary>
    /// A field initializer copies the static once, when the instance is built, so later changes to
    /// MIN_SYNC_DURATION_IN_SECONDS never reach this field.
    /// </summary>
    private float minDuration = SGConst.MIN_SYNC_DURATION_IN_SECONDS;
    private string facebookId = "";
    private float delaySendDataOnStart = 0f;

    #region public methods

    /// <summary>
    /// Sends the save (each node at most once every MIN_SYNC_DURATION_IN_SECONDS); a Facebook id
    /// given here is kept, so the account's copy is sent too.
    /// </summary>
    public void SendFirebaseSyncData(string facebookId = "")
    {
        if (!string.IsNullOrEmpty(facebookId))
        {
            this.facebookId = facebookId;
        }
        SendFirebaseSyncData();
    }

    /// <summary>
    /// On the first Facebook login of this install, offers the save kept under the account, while
    /// fewer than MAX_DEVICE_PER_FB_ACCOUNT devices took it. A request that times out is tried
    /// again on the next login.
    /// </summary>
    public void SysnOnFacebookLogin(string facebookId, SysnFacebookDataEvent SysnDatavent = null)
    {
        this.facebookId = facebookId;
        if (!IsFirstFBLogin || isSyncingFB || !IsNetworkAvailable)
        {
            return;
        }
        isSyncingFB = true;
        LoadFirebaseData(SyncType.FacebookId, data =>
        {
            isSyncingFB = false;
            if (!responseSuccess)
            {
                return;
            }
            MarkFirstFBLoginSuccess();
            if (SysnDatavent == null)
            {
                return;
            }
            if (data == null || data.syncCounter >= SGConst.MAX_DEVICE_PER_FB_ACCOUNT)
            {
                SysnDatavent(data, false, null);
                return;
            }
            SysnDatavent(data, true, accept =>
            {
                if (accept)
                {
                    data.syncCounter++;
                    SyncDataUtil.SetAllPlayerPrefData(data);
                    MarkSyncedFBSuccess();
                }
            });
        }, SGConst.WAIT_RESPONSE_TIMEOUT);
    }

    /// <summary>
    /// On the first open of an install that has not taken the account's save, offers the save
    /// kept under this device's id, up to MAX_REINSTALL_PERMISS times.
    /// </summary>
    public void SyncOnReinstall(SysnFacebookDataEvent sysnDataEvent)
    {
        if (!IsFirstOpen || IsSyncedFromFBSuccess || isSyncing || !IsNetworkAvailable)
        {
            return;
        }
        isSyncing = true;
        LoadFirebaseData(GetDeviceSysnType(), data =>
        {
            isSyncing = false;
            if (!responseSuccess)
            {
                return;
            }
            MarkPassFirstOpen();
            if (data == null || data.reinstallSyncCounter >= SGConst.MAX_REINSTALL_PERMISS)
            {
                sysnDataEvent(data, false, null);
                return;
            }
            sysnDataEvent(data, true, accept =>
            {
                if (accept)
                {
                    data.reinstallSyncCounter++;
                    SyncDataUtil.SetAllPlayerPrefData(data);
                    MarkSysnedOnNewOrReInstallSuccess();
                }
            });
        }, SGConst.WAIT_RESPONSE_TIMEOUT);
    }

    #endregion
    #region private mothods
    /// <summary>
    /// Sends the save to this device's node and, once a Facebook id is known, to the account's
    /// node, each at most once every MIN_SYNC_DURATION_IN_SECONDS.
    /// </summary>
    void SendFirebaseSyncData()
    {
        if (!IsNetworkAvailable)
        {
            return;
        }
        SyncData data = SyncDataUtil.GetAllPlayerPrefData();
        SyncType deviceType = GetDeviceSysnType();
        if (IsSendDurationPassed(deviceType))
        {
            SendFirebaseData(data, deviceType, sent =>
            {
                if (sent) SetLastSyncTime(deviceType);
            });
        }
        if (GetFacebookId() != string.Empty && IsSendDurationPassed(SyncType.FacebookId))
        {
            SendFirebaseData(data, SyncType.FacebookId, sent =>
            {
                if (sent) SetLastSyncTime(SyncType.FacebookId);
            });
        }
    }

    private SyncType GetDeviceSysnType()
    {
        // Every platform other than Android maps to the iOS node, including Windows and the
        // editor.
        return  Application.platform == RuntimePlatform.Android
            ? SyncType.AndroidDeviceId
            : SyncType.IoSDeviceId;
    }

    /// <summary>
    /// Reads the save kept under the node's key (the device id or the Facebook id): null when
    /// there is none. A failed read or one slower than the timeout gives null with
    /// responseSuccess false.
    /// </summary>
    void LoadFirebaseData(SyncType type, SysnDataResult sysnDataResult, float waitRequestTimeout)
    {
        responseSuccess = false;
        timeoutCallbacked = false;
        string key = type == SyncType.FacebookId ? GetFacebookId() : GetDeviceId();
        StartCoroutine(IRequestTimeout(waitRequestTimeout, sysnDataResult));
        GetPreference(type).Child(key).GetValueAsync().ContinueWith(task =>
        {
            if (timeoutCallbacked || task.IsFaulted)
            {
                return;
            }
            responseSuccess = true;
            string json = task.Result.GetRawJsonValue();
            sysnDataResult(json == null ? null : JsonReader.Deserialize<SyncData>(json));
        });
    }

    IEnumerator IRequestTimeout(float timeout, SysnDataResult sysnDataResult)
    {
        yield return new WaitForSeconds(timeout);
        // A null result tells the caller the request timed out. If a response has already arrived,
        // nothing is sent.
        if (!responseSuccess && sysnDataResult != null)
        {
            sysnDataResult(null);
            // Records that the caller has already received the timeout result.
            timeoutCallbacked = true;
            BPDebug.LogMessage("timeoutCallbacked called");
        }
    }
    private void SendFirebaseData(SyncData data, SyncType type, System.Action<bool> callback)
    {
        string key = type == SyncType.FacebookId ? GetFacebookId() : GetDeviceId();
        GetPreference(type).Child(key).SetRawJsonValueAsync(JsonWriter.Serialize(data)).ContinueWith(task =>
        {
            callback(!task.IsFaulted);
        });
    }

    DatabaseReference GetPreference(SyncType type)
    {
        Firebase.Database.DatabaseReference FBref = null;

        switch (type)
        {
            case SyncType.AndroidDeviceId:
                // These child names match the NODE_ constants in SGConst. If only one side
                // changes, reads and writes land under different nodes.
                FBref = Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference.Child(SGConst.NODE_SAVE_GAME).Child("AndroidDeviceId");
                break;
            case SyncType.IoSDeviceId:
                FBref = Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference.Child(SGConst.NODE_SAVE_GAME).Child("IosDeviceId");
                break;
            case SyncType.WindowDeviceId:
                FBref = Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference.Child(SGConst.NODE_SAVE_GAME).Child("WindowDeviceId");
                break;
            case SyncType.FacebookId:
                FBref = Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference.Child(SGConst.NODE_SAVE_GAME).Child("FacebookId");
                break;
            // An unmatched type leaves the reference null, so callers must check it before use.
            default:
                break;
        }

        return FBref;
    }

    bool IsSendDurationPassed(SyncType type)
    {
        // Each sync type keeps its own timestamp, so device and Facebook uploads are throttled
        // separately. MIN_SYNC_DURATION_IN_SECONDS is read on every call, so a change takes effect
        // at once.
        if (DataTimeUtils.DateTimeToMillis(DataTimeUtils.GetDate(GetLastSyncPrefKey(type))) + SGConst.MIN_SYNC_DURATION_IN_SECONDS * 1000L < DataTimeUtils.CurrentTimeMilliseconds)
            return true;

        return false;
    }

    void SetLastSyncTime(SyncType type)
    {
        DataTimeUtils.SetDate(GetLastSyncPrefKey(type), DateTime.UtcNow);
    }

    string GetLastSyncPrefKey(SyncType type)
    {
        // The key is built from the enum member name, so renaming a SyncType member loses its
        // stored sync time.
        return "lastSyncTime" + type.ToString();
    }

    static public string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    string GetFacebookId()
    {
        return facebookId;
    }

    #endregion

    #region check local user data
    public bool IsFirstOpen
    {
        get
        {
            // A missing key reads as 1, so a fresh install or cleared prefs counts as a first
            // open.
            if (PlayerPrefs.GetInt("firstOpen", 1) == 1)
                return true;

            return false;
        }
    }

    void MarkPassFirstOpen()
    {
        PlayerPrefs.SetInt("firstOpen", 0);
    }

    public bool IsFirstFBLogin
    {
        get
        {
            if (PlayerPrefs.GetInt("firstFBLogin", 1) == 1)
                return true;

            return false;
        }
    }

    void MarkFirstFBLoginSuccess()
    {
        PlayerPrefs.SetInt("firstFBLogin", 0);
    }

    public bool IsSyncedFromFBSuccess
    {
        get {
            // Keys such as "syscedFB" must keep their stored spelling, or existing installs fall
            // back to the default.
            return PlayerPrefs.GetInt("syscedFB", 0) == 1;
        }
    }

    public void MarkSyncedFBSuccess()
    {
        PlayerPrefs.SetInt("syscedFB", 1);
    }

    public bool IsDidSyncFromFB
    {
        get
        {
            return PlayerPrefs.GetInt("didSyscFB", 0) == 1;
        }
    }

    void MarkDidSyncFromFirebaseFinish()
    {
        PlayerPrefs.SetInt("didSyscFB", 1);
    }

    bool IsDataSyncOnReinstallSuccess
    {
        get
        {
            return PlayerPrefs.GetInt("sysnSuccess", 0) == 1;
        }
    }

    void MarkSysnedOnNewOrReInstallSuccess()
    {
        PlayerPrefs.SetInt("sysnSuccess", 1);
    }

    /// <summary>
    /// Clears only the reinstall flag; the first-open and Facebook flags keep their values.
    /// </summary>
    void ForceResetSyncState()
    {
        PlayerPrefs.SetInt("sysnSuccess", 0);
    }

    public static bool IsNetworkAvailable
    {
        get
        {
            // Reachability only says a connection route exists, not that the database will answer.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    #endregion

}
