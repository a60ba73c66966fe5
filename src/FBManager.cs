/*
 * Wraps the Facebook SDK and AppsFlyer for the game. Start initializes both, and login runs either
 * through OnLoginClick when a session already exists or through login and AuthCallback when it
 * does not. A successful login fetches the profile with getinfo; its callback fills GAMESTATE,
 * passes friend ids and the player name to other managers, and starts saved-game sync, while
 * AuthCallback also posts the player's packed score. EndCode packs ship, upgrades, level, endless
 * wave and combat power into one 32-bit int through Convert10to2 and Convert2to10, and
 * GetScoreCallback unpacks each app score with the same layout into Friends entries. The isLogin
 * flag and the stored callbacks actionOnClick and actionTest are shared between the request
 * methods and their callbacks.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using Localization;
using SimpleJSON;
using UnityEngine;

public class FBManager : SingletonGame<FBManager>
{
    /// <summary>
    /// When set in the inspector, Start initializes the Facebook SDK or reuses an existing
    /// initialization; when clear, Start does no Facebook setup.
    /// </summary>
    public bool InitFacebook = false;
    /// <summary>
    /// When set, Start configures AppsFlyer with adFlyerKey and tracks the app launch.
    /// </summary>
    public bool InitAdFlyer = false;
    public string googleProject; // google project ID
    public string subject;
    public string body;
    [Header("AdFlyer Settings")] public string adFlyerKey;
    /// <summary>
    /// Number of friend entries in the last profile response, written by GetInfoCallback and read
    /// by the login button to unlock reward tiers.
    /// </summary>
    public int countFriend;
    /// <summary>
    /// Set true once a login completes in OnLoginClick or AuthCallback, and false when AuthCallback
    /// finds no session; OnLoginClick returns early while it is true.
    /// </summary>
    public bool isLogin = false;
    /// <summary>
    /// Holds the bit string EndCode built last, always 32 characters of '0' and '1', since each
    /// Convert10to2 call returns exactly its width.
    /// </summary>
    public string bitData;
    /// <summary>
    /// Turns true the first time GetScoreCallback receives a non-empty score list and is not reset
    /// anywhere in this class.
    /// </summary>
    bool checkGet = false;

    /// <summary>
    /// Callback given to OnLoginClick; GetInfoCallback invokes it with true after the profile has
    /// been applied.
    /// </summary>
    private Action<bool> actionOnClick;
    /// <summary>
    /// Callback given to LoginPushlishAction and invoked by FBLoginRs.
    /// </summary>
    private Action<bool> pushlishAction;
    /// <summary>
    /// Callback given to getinfo; GetInfoCallback invokes it with true without a null check, so
    /// getinfo must receive a non-null action.
    /// </summary>
    private Action<bool> actionTest;

    // Use this for initialization
    void Start()
    {
        if (InitFacebook)
        {
            // Both branches do the same work, logging app activation and resuming login with
            // OnLoginClick(null) if a session is still valid; FB.Init is called only when the SDK
            // is not initialized yet.
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(AppEventName.ActivatedApp, null);
                FB.ActivateApp();
                if (FB.IsLoggedIn)
                {
                    OnLoginClick(null);
                }
            }
            else
            {
                // Activation and the login resume must wait for this callback, because
                // FB.IsLoggedIn and event logging need an initialized SDK.
                FB.Init(() =>
                {
                    Debug.Log("+++ FBMnager.<Start>m__0() : Void");
                    FB.LogAppEvent(AppEventName.ActivatedApp, null);
                    FB.ActivateApp();

                    if (FB.IsLoggedIn)
                    {
                        Debug.Log("+++ FB.IsLoggedin = ture");
                        OnLoginClick(null);
                    }
                }, null);
            }
            
        }

        if (InitAdFlyer)
        {
            // AppsFlyer is configured before init, and the launch is tracked last; IMEI collection
            // is turned off.
            AppsFlyer.setAppsFlyerKey(adFlyerKey);
            AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
            AppsFlyer.setCollectIMEI(false);
            AppsFlyer.init(adFlyerKey);
            AppsFlyer.trackAppLaunch();
        }
    }
    //Facebook Event
    public void PutEventFB(string appevent, float value = 0, Dictionary<string, object> des = null)
    {
        // Events sent before the SDK finishes initializing are dropped without retry; value and
        // des are passed to FB.LogAppEvent unchanged.
        Debug.Log("+++ FBManager.PutEventFB(String, Single, Dictionary<String, Object>) : Void");

        BPDebug.LogMessage("PutEventFB FB.IsInitialized: " + FB.IsInitialized, false);
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(appevent, value, des);
        }
    }

    public void PushPurchaseEventFB(float price, string currencyCode, string sku, string des)
    {
        // The sku is sent under both the custom ProductID key and fb_content_id; unlike
        // PutEventFB, this does not check FB.IsInitialized first.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["ProductID"] = sku;
        parameters["fb_content_id"] = sku;
        FB.LogPurchase(price, currencyCode, parameters);
    }

    /// <summary>
    /// FBLoginRs passes this flag to the publish-permission callback; its setter is private to this
    /// class.
    /// </summary>
    public static bool HavePublishActions { get; private set; }


    /// <summary>
    /// Appends to GAMESTATE.fr with no check for an existing id, so every GetScoreCallback run adds
    /// the whole score list again.
    /// </summary>
    private void addfriend(Friends fa)
    {
        GAMESTATE.fr.Add(fa);
    }

    /// <summary>
    /// Packs progress into one int, most significant field first: ship index 4 bits, PowerUpShip 3,
    /// LimitPower 2, Level 7, best endless wave 8, combat power in thousands 8, for 32 bits in all.
    /// GetScoreCallback reads the same offsets back, so any change to widths or order must be made
    /// in both places.
    /// </summary>
    public int EndCode()
    {
        // Starts at 3 and takes the highest index from 1 to 10 whose unlock pref equals 1. A
        // player with ships 2 and 7 unlocked packs 7, and one with none packs 3.
        int spaceship = 3;
        for (int i = 1; i <= 10; i++)
        {
            if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0) == 1)
            {
                spaceship = i;
            }
        }

        // Each field is zero-padded or cut to its width by Convert10to2, which keeps only the low
        // bits of a value that is too large: level 130 (10000010) packs as 0000010, which is 2.
        bitData = string.Empty;
        bitData += Convert10to2(spaceship, 4);
        bitData += Convert10to2(PlayerPrefs.GetInt("PowerUpShip" + spaceship, 0), 3);
        bitData += Convert10to2(PlayerPrefs.GetInt("LimitPower" + spaceship, 0), 2);
        bitData += Convert10to2(PlayerPrefs.GetInt("Level", 1), 7);
        bitData += Convert10to2(AchivermentManager.maxWavePassEndless, 8);
        // Combat power is stored in thousands, so 25,499 packs as 25 and shows as 25000.
        bitData += Convert10to2(PlayerPrefs.GetInt("CombatPower", 0)/1000, 8);
        // A leading 1 bit lands on 2^31, so the packed int comes back negative;
        // GetScoreCallback unpacks any score other than 0.
        return Convert2to10(bitData);
    }

    /// <summary>
    /// Resumes or starts a Facebook login. With a live session it fetches the profile and sets
    /// isLogin at once; otherwise login() opens the permission dialog and AuthCallback finishes the
    /// work. A call made while isLogin is true returns before storing actionOnClick, so the
    /// callback from an earlier call stays in place.
    /// </summary>
    public void OnLoginClick(Action<bool> actionOnClick = null)
    {
        if (isLogin)
        {
            return;
        }

        Debug.Log("OnLoginClick" + FBManager.HavePublishActions);
        if (FB.IsLoggedIn)
        {
            Debug.Log("IsLoginDoneWithPublishAction");
            // The empty action satisfies getinfo, whose callback calls actionTest without checking
            // for null.
            getinfo((callback) => { });
            var endcode = EndCode();


            isLogin = true;
        }
        else
        {
            login();
        }

        // Stored after the request is sent; GetInfoCallback reads it when the profile arrives.
        this.actionOnClick = actionOnClick;
    }

    public void login()
    {
        // user_friends is requested so that the friends field asked for in getinfo can be filled.
        var perms = new List<string>() {"public_profile", "user_friends"};
        FB.LogInWithReadPermissions(perms, AuthCallback);
        // The analytics login event is sent when the dialog opens, whether or not the user then
        // grants access.
        Singleton<AnalysticManager>.Instance.FacebookLogin();
    }

    /// <summary>
    /// Reads a string of binary digits, most significant first, into an int: '0101' gives 4 + 1 =
    /// 5. Any digit other than 0 counts as 1, and a character that is not a digit makes int.Parse
    /// throw.
    /// </summary>
    public int Convert2to10(string a)
    {
        var result = 0;
        for (int i = 0; i <= a.Length - 1; i++)
        {
            var temp = int.Parse(a[i].ToString());
            if (temp != 0)
            {
                result += 1 << (a.Length - 1 - i);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns exactly dodai binary characters, most significant first. Remainders are collected
    /// least significant first and then reversed, so 5 gives '101', and with dodai 4 it is padded
    /// to '0101'. A value needing more than dodai bits keeps only its low dodai bits, and 0 still
    /// yields one digit, so 0 with dodai 3 gives '000'.
    /// </summary>
    public string Convert10to2(int a, int dodai)
    {
        var chr = new char[dodai];
        int du;
        string kq = string.Empty;
        do
        {
            du = a % 2;
            a /= 2;
            kq += du.ToString();
        } while (a > 0);

        var chr2 = kq.ToCharArray();
        int len = chr2.Length;
        Array.Reverse(chr2);
        // The first dodai - len positions get '0'. When len exceeds dodai this offset is negative,
        // so the copy starts inside chr2 and drops its leading high bits.
        for (int i = 0; i < dodai; i++)
        {
            if (i < dodai - len)
                chr[i] = '0';
            else
                chr[i] = chr2[i - (dodai - len)];
        }

        var s = string.Empty;
        s = new string(chr);
        return s;
    }

    /// <summary>
    /// Asks for publish permission; FBLoginRs then passes the outcome to pushlishAction.
    /// </summary>
    public void LoginPushlishAction(Action<bool> pushlishAction)
    {
        this.pushlishAction = pushlishAction;
        var perms = new List<string>() {"publish_actions"};
        FB.LogInWithPublishPermissions(perms, FBLoginRs);
    }

    /// <summary>
    /// Handles the login dialog result. With a live session it logs each granted permission,
    /// fetches the profile, posts the packed score, grants the login gold if GoldInapp exists and
    /// sets isLogin. A cancelled or failed login clears isLogin.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }

            getinfo((callback) => { });

            int spaceship = 3;
            for (int i = 1; i < 9; i++)
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0) == 1)
                {
                    spaceship = i;
                }
            }

            var endcode = EndCode();
            // getscore is passed as the follow-up, so the score board is reloaded only after the
            // post has returned.
            Postscore(endcode, getscore);

            if (GoldInapp.Instance != null)
            {
                Debug.Log("++++++++==========++++++++++");
                GoldInapp.Instance.ReceiveGoldLogin();
            }

            isLogin = true;
        }
        else
        {
            Debug.Log("User cancelled login");
            isLogin = false;
        }
    }


    /// <summary>
    /// Invokes pushlishAction with the current HavePublishActions value without reading the login
    /// result; the action must already have been set by LoginPushlishAction.
    /// </summary>
    public void FBLoginRs(ILoginResult result)
    {
        if (HavePublishActions)
        {
            pushlishAction(true);
        }
        else
        {
            pushlishAction(false);
        }
    }

    /// <summary>
    /// Handles the saved-game sync check. When success is false, nothing happens and callback is
    /// never called. Otherwise the saved-game popup is shown and the player's choice is passed to
    /// callback; a restore also reloads item and achievement data and then ends the game.
    /// </summary>
    public void OnCheckSyncCallback(SyncData data, bool success, Action<bool> callback)
    {
        if (success)
        {
            SingletonPopup<SavedGamePopup>.Instance.Show();
            SingletonPopup<SavedGamePopup>.Instance.SetData(data, restore =>
            {
                if (restore)
                {
                    if (callback != null)
                    {
                        callback(true);
                    }
                    
                    Singleton<ItemManager>.Instance.UpdateData();

                    Singleton<AchivermentManager>.Instance.LoadData();
                    
                    string content =
                        TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(
                            LocalizationKey.msg_restart_game_update);
                    // Confirming runs CheckSwipShip before quitting; the coroutine below quits
                    // after 5 seconds even if the dialog is never answered.
                    SingletonPopup<DialogConfirm>.Instance.Show(content, null, () =>
                    {
                        SwipPrefShip sh = new SwipPrefShip();
                        sh.CheckSwipShip();
                        Application.Quit();
                    });

                    StartCoroutine(Util.IDelayForSecond(5f, () =>
                    {
                        Application.Quit();
                    }));
                }
                else
                {
                    if (callback != null)
                    {
                        callback(false);
                    }
                }
            });
        }
    }


    public void getinfo(Action<bool> actionTest)
    {
        Debug.Log("+++ FBMnager.getinfo(Action<Boolean>) : Void");

        // Asks for id, names and up to 100 friends in a single Graph request.
        String query = "/me?fields=id,first_name,last_name,friends.limit(100)";
        FB.API(query, HttpMethod.GET, GetInfoCallback);
        this.actionTest = actionTest;
    }

    /// <summary>
    /// Applies the profile response. It fills GAMESTATE, stores the id under currentID, loads the
    /// avatar, reports friend ids to FirebaseManager and saves a trimmed name, then runs
    /// actionTest, the friend-reward check, saved-game sync and actionOnClick in that order.
    /// </summary>
    public void GetInfoCallback(IGraphResult result)
    {
        Debug.Log(result.RawResult);


        // A failed request leaves GAMESTATE untouched.
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        // The scalar fields are read with SimpleJSON, while DeserializeJSONFriends parses the same
        // raw text again with MiniJSON to get the friend list.
        JSONNode json = JSON.Parse(result.RawResult);

        GAMESTATE.user_id = (string) json["id"];
        TSingleton<FirebaseManager>.Instance.GetAwardByList(GAMESTATE.user_id);
        PlayerPrefs.SetString("currentID", (string) json["id"]);
        GAMESTATE.user_firts_name = (string) json["first_name"];
        GAMESTATE.user_last_name = (string) json["last_name"];

        Texture2D texture = Singleton<getimagebyurl>.Instance.getimageid((string) json["id"]);
        GAMESTATE.avatar = texture;

        var data = DeserializeJSONFriends(result.RawResult);

        // Counts only the friend entries in this one response, which the query caps at 100.
        countFriend = data.Count;
        TSingleton<FirebaseManager>.Instance.creatldfriend(data.ConvertAll(f => ((Dictionary<string, object>) f)["id"].ToString()));
        
        // First and last name are joined without a space and cut to 11 characters: Jonathan plus
        // Williams gives JonathanWilliams, stored as JonathanWil.
        String name2 = GAMESTATE.user_firts_name + GAMESTATE.user_last_name;
        if (name2.Length > 11)
        {
            name2 = name2.Substring(0, 11);
        }

        PlayerPrefs.SetString("NameUser", name2);
        TSingleton<TournamentHandler>.Instance.UpdateMyInfo(name2);

        actionTest(true);
        if (ItemManager.isLoginFBInvite)
        {
            SingletonPopup<UILoginFBReward>.Instance.CheckFriendReward();
        }
        
        AccessToken aToken = AccessToken.CurrentAccessToken;
        // Sync is keyed by the access token's user id and reports back through
        // OnCheckSyncCallback.
        TSingleton<SavedGameManager>.Instance.SysnOnFacebookLogin(aToken.UserId, OnCheckSyncCallback);

        if (actionOnClick != null)
        {
            actionOnClick(true);
        }
    }

    /// <summary>
    /// Collects the data arrays under invitable_friends and friends into one list, invitable
    /// entries first; if neither key is present, the list is empty. The response must parse to a
    /// JSON object, because the parsed dictionary is used without a null check.
    /// </summary>
    public static List<object> DeserializeJSONFriends(string response)
    {
        Dictionary<string, object> data = Json.Deserialize(response) as Dictionary<string, object>;
        object friendData;
        List<object> dt = new List<object>();
        if (data.TryGetValue("invitable_friends", out friendData))
        {
            dt = (List<object>) ((Dictionary<string, object>) friendData)["data"];
        }

        if (data.TryGetValue("friends", out friendData))
        {
            dt.AddRange((List<object>) ((Dictionary<string, object>) friendData)["data"]);
        }

        return dt;
    }

    /// <summary>
    /// Posts the score to the player's Graph score entry and runs callback once any response
    /// arrives, whether it is an error or not. The Firebase top-30 refresh below starts right away
    /// and does not wait for the post.
    /// </summary>
    public void Postscore(int score, Action callback = null)
    {
        var scoreData = new Dictionary<string, string>() {{"score", score.ToString()}};
        FB.API("/me/scores", HttpMethod.POST, (IGraphResult result) =>
        {
            Debug.Log("PostScore Result: " + result.RawResult);
            if (callback != null)
            {
                callback();
            }
        }, scoreData);

        Debug.Log("Postscore FB ===============");
        if (TSingleton<FirebaseManager>.Instance.success)
        {
            Debug.Log("Postscore FireBase ===============");
            if (FirebaseManager.GEttop30)
            {
                TSingleton<FirebaseManager>.Instance.Gettop30scorebylive(loaded => { });
            }
        }
    }

    /// <summary>
    /// Reads the score entry as an int; throws if the key is missing or its value cannot be
    /// converted.
    /// </summary>
    public int convertObj(Dictionary<string, object> obj)
    {
        var who = obj;
        return Convert.ToInt32(who["score"]);
    }

    /// <summary>
    /// Sends a DELETE for the app's scores and only logs the response and error.
    /// </summary>
    public void DELscore()
    {
        FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.DELETE, (IGraphResult result) =>
        {
            Debug.Log(result.RawResult);
            Debug.Log(result.Error);
        });
    }

    public string getmyid()
    {
        return GAMESTATE.user_id;
    }

    /// <summary>
    /// Opens the Android share sheet with a PvP room invitation built from ids and coin. Because it
    /// goes through AndroidJavaClass, it applies only on Android.
    /// </summary>
    public void shareMessage(int ids, int coin)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),
            "Invitation received");
        string extraText = string.Empty;
        // coin 11 produces a fixed Crystal x5 line; any other value is shown as 1000 gold per
        // unit, so coin 3 reads Gold 3000.
        if (coin == 11)
        {
            extraText = "Room info: Code " + ids + ", Crystal x" + 5 +
                        ". \nUrl: https://share.example/pvp\nSending PvP invitation in Galaxy Attack: Alien Shooter.";
        }
        else
        {
            extraText = "Room info: Code " + ids + ", Gold " + 1000 * coin +
                        ". \nUrl: https://share.example/pvp\nSending PvP invitation in Galaxy Attack: Alien Shooter.";
        }

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),
            extraText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    /// <summary>
    /// Opens the Facebook app-request dialog with a fixed title and message. No recipients, filters
    /// or cap are given, and the empty data string is sent with the request.
    /// </summary>
    public void Invitefriend()
    {
        List<string> friendsList = null;  
        string title;
        string message;  
        string encodedDialogParam = string.Empty;  
        title = "Galaxy Attack: Alien Shooter";  
        message = "This game is awesome, join me. now.";  

        FB.AppRequest(  
            message : message,
            to: friendsList,
            filters: null, 
            excludeIds: null,
            maxRecipients: null,
            data: encodedDialogParam,
            title : title, 
            callback : AppRequestCallback
        );  
    }

    /// <summary>
    /// Only a result holding a request key counts as sent and advances the SOCIAL daily quest;
    /// errors and cancellations are logged and change nothing.
    /// </summary>
    private static void AppRequestCallback(IAppRequestResult result)
    {
        Debug.Log("AppRequestCallback");
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        Debug.Log(result.RawResult);
        object value;
        if (result.ResultDictionary.TryGetValue("cancelled", out value))
        {
            Debug.Log("Request cancelled");
        }
        else if (result.ResultDictionary.TryGetValue("request", out value))
        {
            DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 21);
            Debug.Log("Request sent");
        }
    }

    // ------------- Get Score ------------------- //
    public void getscore()
    {
        // Fetches up to 100 app score entries with each user's id and name; GetScoreCallback turns
        // them into Friends.
        FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.GET, GetScoreCallback);
    }

    /// <summary>
    /// Converts each score entry into a Friends record and appends it through addfriend, unpacking
    /// nonzero scores with the EndCode layout.
    /// </summary>
    public void GetScoreCallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        Debug.Log(result.RawResult);

        var scoreList = new List<object>();
        object scoresh;
        if (result.ResultDictionary.TryGetValue("data", out scoresh))
        {
            // Without a data key the list stays empty and nothing is added.
            scoreList = (List<object>) scoresh;
        }

        foreach (var score in scoreList)
        {
            var entry = (Dictionary<string, object>) score;
            var user = (Dictionary<string, object>) entry["user"];

            var userId = user["id"].ToString();
            var la = Convert.ToInt32(entry["score"]);
            var userName = user["name"].ToString();

            Friends fr = new Friends();
            fr.name = userName;
            fr.id = userId;
            if (la != 0)
            {
                // Convert.ToString with base 2 gives two's-complement digits for negative scores,
                // and PadLeft fills positive ones to 32, so the substrings always line up with
                // EndCode's fields. For example, 0101 010 01 0001100 00101000 00011001 reads as
                // ship 5, power 2, limit 1, level 12, wave 40 and combat 25.
                var temp = Convert.ToString(la, 2).PadLeft(32, '0');
                fr.bestSpaceship = Convert2to10(temp.Substring(0, 4));
                fr.power = Convert2to10(temp.Substring(4, 3));
                fr.limit = Convert2to10(temp.Substring(7, 2));
                fr.level = Convert2to10(temp.Substring(9, 7));
                fr.highWaveEndless = Convert2to10(temp.Substring(16, 8));
                fr.combatPower = Convert2to10(temp.Substring(24, 8));
            }
            else
            {
                // A score of zero leaves every packed field at its default except level,
                // which is set to 0.
                fr.level = 0;
            }

            fr.score = la;
            addfriend(fr);
        }

        if (scoreList.Count > 0 && checkGet == false)
        {
            checkGet = true;
        }
    }
}
