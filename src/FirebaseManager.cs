using System;
using System.Text;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;
using Firebase.Analytics;
using DG.Tweening;
using UnityEngine.Events;
using AdUnionPlugin;
public partial class FirebaseManager : TSingleton<FirebaseManager>
{
    public void Start()
    {
        FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = FirebaseApp.CheckDependencies();
            if (dependencyStatus == DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
            }
        });
    }
DependencyStatus dependencyStatus;
     Firebase.Database.DatabaseReference mDatabaseRef;
public bool success;
public gamstate PROFILE;
public List<string> listid;
private int dem;
public bool loadSuccsess;
    private Action<bool> actionFirebase;
    private Action<bool> actionTest;
    private Action<bool> Iscode;
    public static bool GEttop30 = true;
    void InitializeFirebase()
    {
        Debug.Log("Thu được  InitializeFirebase  Thành công ");
        FirebaseApp.DefaultInstance.SetEditorDatabaseUrl("https://game-database.example/");
        mDatabaseRef = FirebaseDatabase.DefaultInstance.RootReference;
        GetControl();
        GetInforRent();
        GetTImeEvent();
        GetMessage();
        success = true;
        FBRemoteConfigManager.Instance.Init("https://game-database.example/", 1);
    }
    public void GetlistID()
    {
       
        Tutorial a=new Tutorial();
        RawUrl(a);
    }
    public void GetTImeEvent()
    {
        mDatabaseRef.Child("TimeEvent").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                foreach (DataSnapshot a in snapshot.Children)
                {
                    if (a.Child("year") == null || a.Child("year").Value == null)
                    {
                        break;
                    }
                    int year;
                    int.TryParse(a.Child("year").Value.ToString(), out year);
                    int month;
                    int.TryParse(a.Child("month").Value.ToString(), out month);
                    int day;
                    int.TryParse(a.Child("day").Value.ToString(), out day);
                    int houe;
                    int.TryParse(a.Child("hour").Value.ToString(), out houe);
                    int min;
                    int.TryParse(a.Child("minute").Value.ToString(), out min);
                    DateTime timeStart = new DateTime(year, month, day, houe, min, 0);
                    TimeEvent.TimeStartEvent = timeStart;
                    Singleton<TimeEvent>.Instance.OnAwake();
                }
            }
        });
    }
    void GetIdDevice()
    {
    }
    public void creatldfriend(List<string> listid)
    {
        loadSuccsess = false;
        if (listid != null)
        {
            dem = listid.Count;
            for (int i = listid.Count, j = 0; j < i; j++)
            {
                GetDataByIdyFR(listid[j]);
            }
        }
        if (listid == null || listid.Count == 0)
            loadSuccsess = true;
    }
    public void GetDataByIdyFR(string id)
    {
        mDatabaseRef.Child("Users").Child(id).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot a = task.Result;
                // The user's node holds the fields itself; without a score ("a") no friend is added.
                if (a.Child("a") != null && a.Child("a").Value != null)
                {
                    User User = new User();
                    int.TryParse(a.Child("c").Value.ToString(), out User.c);
                    int.TryParse(a.Child("b").Value.ToString(), out User.b);
                    int.TryParse(a.Child("d").Value.ToString(), out User.d);
                    User.k = a.Child("k").Value.ToString();
                    User.n = a.Child("n").Value.ToString();
                    int.TryParse(a.Child("f").Value.ToString(), out User.f);
                    int.TryParse(a.Child("g").Value.ToString(), out User.g);
                    int.TryParse(a.Child("h").Value.ToString(), out User.h);
                    int.TryParse(a.Child("a").Value.ToString(), out User.a);
                    GAMESTATE.USfr.Add(User);
                }
            }
            if (Interlocked.Decrement(ref dem) == 0)
                loadSuccsess = true;
        });
    }
    public void Gettop40ByCountry()
    {
        string country=FlagManager.Instance.GetMyContryCode();
        mDatabaseRef.Child("Users").OrderByChild("idCountry").EqualTo(country).LimitToFirst(10).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                actionFirebase(false);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                foreach (DataSnapshot a in snapshot.Children)
                {
                    if (a.Child("a") == null || a.Child("a").Value == null)
                    {
                        break;
                    }
                    User User = new User();
                    User.k = a.Child("k").Value.ToString();
                    int.TryParse(a.Child("c").Value.ToString(), out User.c);
                    int.TryParse(a.Child("b").Value.ToString(), out User.b);
                    int.TryParse(a.Child("d").Value.ToString(), out User.d);
                    int.TryParse(a.Child("e").Value.ToString(), out User.e);
                    int.TryParse(a.Child("f").Value.ToString(), out User.f);
                    int.TryParse(a.Child("g").Value.ToString(), out User.g);
                    int.TryParse(a.Child("a").Value.ToString(), out User.a);
                    int.TryParse(a.Child("h").Value.ToString(), out User.h);
                    if (a.Child("timeSpan").Value == null)
                    {
                        User.timeSpan = 10000;
                    }
                    else
                    {
                        int.TryParse(a.Child("timeSpan").Value.ToString(), out User.timeSpan);
                    }
                    if (a.Child("idCountry").Value == null)
                    {
                        User.idCountry = "unknown";

                    }
                    else
                    {
                        User.idCountry = a.Child("idCountry").Value.ToString();
                    }
                    if (a.Child("pvpPoint").Value == null)
                    {
                        User.pvpPoint = 0;

                    }
                    else
                    {
                        int.TryParse(a.Child("pvpPoint").Value.ToString(), out User.pvpPoint);
                    }
                    if (a.Child("pvpPoint").Value == null)
                    {
                        User.pvpPoint = 0;

                    }
                    else
                    {
                        int.TryParse(a.Child("pvpPoint").Value.ToString(), out User.pvpPoint);
                    }
                    if (a.Child("listSpaceShip").Value == null)
                    {
                        User.listSpaceShip = 1110000000;

                    }
                    else
                    {
                        long.TryParse(a.Child("listSpaceShip").Value.ToString(), out User.listSpaceShip);
                    }
                    if (a.Child("listCard").Value == null)
                    {
                        User.listCard = 0;

                    }
                    else
                    {
                        long.TryParse(a.Child("listCard").Value.ToString(), out User.listCard);
                    }
                    User.n = a.Child("n").Value.ToString();

                    GAMESTATE.UScontry.Add(User);
                   
                }
                GAMESTATE.UScontry.Reverse();
                Singleton<GAMESTATE>.Instance.HandhleTopUser(ref GAMESTATE.UScontry);
                actionFirebase.Invoke(true);
            }
        });
    }
    void GetDataUser()
    {

    }
    void PushScoreCoutry()
    {
    }
    public void Gettop30scorebylive(Action<bool> actionFirebase)
    {
        this.actionFirebase = actionFirebase;
        mDatabaseRef.Child("Users").OrderByChild("a").LimitToLast(40).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                actionFirebase(false);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                foreach (DataSnapshot a in snapshot.Children)
                {
                    if (a.Child("a") == null || a.Child("a").Value == null)
                    {
                        break;
                    }
                    User User=new User();
					
					User.k = a.Child("k").Value.ToString();
                    int.TryParse(a.Child("c").Value.ToString(), out User.c);
                    int.TryParse(a.Child("b").Value.ToString(), out User.b);
                    int.TryParse(a.Child("d").Value.ToString(), out User.d);
                    int.TryParse(a.Child("e").Value.ToString(), out User.e);
                    int.TryParse(a.Child("f").Value.ToString(), out User.f);
                    int.TryParse(a.Child("g").Value.ToString(), out User.g);
                    int.TryParse(a.Child("a").Value.ToString(), out User.a);
                    int.TryParse(a.Child("h").Value.ToString(), out User.h);
                    if (a.Child("timeSpan").Value == null)
                    {
                        User.timeSpan = 10000;
                    }
                    else
                    {
                        int.TryParse(a.Child("timeSpan").Value.ToString(), out User.timeSpan);
                    }
                    if (a.Child("idCountry").Value == null)
                    {
                        User.idCountry = "unknown";

                    }
                    else
                    {
                        User.idCountry = a.Child("idCountry").Value.ToString();
                    }
                    if (a.Child("pvpPoint").Value == null)
                    {
                        User.pvpPoint = 0;

                    }
                    else
                    {
                        int.TryParse(a.Child("pvpPoint").Value.ToString(),out User.pvpPoint);
                    }
                    if (a.Child("listSpaceShip").Value == null)
                    {
                        User.listSpaceShip = 1110000000;

                    }
                    else
                    {
                        long.TryParse(a.Child("listSpaceShip").Value.ToString(), out User.listSpaceShip);
                    }
                    if (a.Child("listCard").Value == null)
                    {
                        User.listCard = 0;

                    }
                    else
                    {
                        long.TryParse(a.Child("listCard").Value.ToString(), out User.listCard);
                    }
                    User.n = a.Child("n").Value.ToString();
					
					GAMESTATE.USall.Add(User);
                   
                }
				GAMESTATE.USall.Reverse();
                Singleton<GAMESTATE>.Instance.HandhleTopUser(ref GAMESTATE.USall);

                int count = GAMESTATE.USall.Count;

                int FirebaseMin;
                if (count>=40)
                {
                     FirebaseMin = GAMESTATE.USall[count - 1].a;
                }
                else
                {
                    FirebaseMin = 0;
                }
               
                Debug.Log("buglog");
				GEttop30=false;
                Gettop40ByCountry();
                PushData(FirebaseMin);
                PushScoreCoutry();
            }
        });
    }
    public int countstar()
    {
        int StarSum = 0;
        for (int i = 1; i <= PROFILE.Level; i++)
        {
            StarSum = StarSum + PlayerPrefs.GetInt("PassCampaign" + i, 1);
        }
        return StarSum;
    }
    /// <summary>
    /// Writes the player's row under the Facebook id when its score (level * 1000 + best endless
    /// wave, as friends are ranked) passes Score, the lowest of a full top 40 (0 otherwise).
    /// </summary>
    public void PushData(int Score)
    {
        PROFILE.Level = PlayerPrefs.GetInt("Level", 1);
        int score = PROFILE.Level * 1000 + AchivermentManager.maxWavePassEndless;
        if (GAMESTATE.user_id == string.Empty || score <= Score)
        {
            return;
        }
        CheckHighestScore(score);
        int ship = 3;
        for (int i = 1; i <= 10; i++)
        {
            if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0) == 1)
            {
                ship = i;
            }
        }
        User user = new User(PlayerPrefs.GetString("NameUser", string.Empty), score, AchivermentManager.maxWavePassEndless, PROFILE.Level, countstar(), GAMESTATE.user_id,
            PlayerPrefs.GetInt("CombatPower", 0) / 10, PlayerPrefs.GetInt("LimitPower" + ship, 0), PlayerPrefs.GetInt("PowerUpShip" + ship, 0), ship,
            FlagManager.Instance.GetMyContryCode(), ReturnTimeSpan(), PlayerPrefs.GetInt("RankPoint", 0), ReturnListSpace(), ReturnListCard());
        mDatabaseRef.Child("Users").Child(GAMESTATE.user_id).SetRawJsonValueAsync(JsonUtility.ToJson(user));
    }
    /// <summary>
    /// Keeps the best score reached and when: ReturnTimeSpan ranks an earlier best first.
    /// </summary>
    void CheckHighestScore(int mScore)
    {
        if (mScore > PlayerPrefs.GetInt("HighestScore", 0))
        {
            PlayerPrefs.SetInt("HighestScore", mScore);
            WriteTimestamp("timeOfHighest", DateTime.Now);
        }
    }

    int ReturnTimeSpan()
    {
        DateTime newyear = new DateTime(2018, 1, 1);
        DateTime oldYear = new DateTime(2020, 1, 1);
        DateTime lastTimeSpace = ReadTimestamp("timeOfHighest", newyear);
        return (int)(oldYear - lastTimeSpace).TotalDays;
    }
    public void PushEvent(int a,int l)
    {
        EventGame row = new EventGame(a, GAMESTATE.user_firts_name + GAMESTATE.user_last_name, GAMESTATE.user_id, l, a);
        mDatabaseRef.Child("Event").Child(GAMESTATE.user_id).SetRawJsonValueAsync(JsonUtility.ToJson(row));
    }
    public void GetTopEvent()
    {
        mDatabaseRef.Child("Event").OrderByChild("a").LimitToLast(10).GetValueAsync().ContinueWith(task =>
        {

            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                foreach (DataSnapshot a in snapshot.Children)
                {
                    if (a.Child("a") == null || a.Child("a").Value == null)
                    {
                        break;
                    }
                    EventGame User=new EventGame();
                    User.c = a.Child("c").Value.ToString();
                    User.b = a.Child("b").Value.ToString();
                    int.TryParse(a.Child("d").Value.ToString(), out  User.d);
                    int.TryParse(a.Child("e").Value.ToString(), out  User.e);
                    int.TryParse(a.Child("a").Value.ToString(), out  User.a);
                    GAMESTATE.EV.Add(User);
                }
                GAMESTATE.EV.Reverse();
               

            }
        });
    }
    public void GetAward()
    {
    }
    void HandleValueChangedEvent(object sender, ValueChangedEventArgs args)
    {
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

    }
    public void GetAwardEvent(string id)
    {
        mDatabaseRef.Child("Award").Child(id).GetValueAsync().ContinueWith(task =>
        {

            if (task.IsFaulted)
            {
                GAMESTATE.CheckClamGive = 3;
                actionTest(true);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                if (snapshot.ChildrenCount == 0)
                {
                    GAMESTATE.CheckClamGive = 0;
                    actionTest(true);
                    return;
                }
                foreach (DataSnapshot a in snapshot.Children)
                {
                    if (a.Child("Gold") == null || a.Child("Gold").Value == null)
                    {
                        GAMESTATE.CheckClamGive = 0;
                    }
                    else
                    {
                        int.TryParse(a.Child("Gold").Value.ToString(), out GAMESTATE.awardevent.Gold);
                        int.TryParse(a.Child("Crytals").Value.ToString(), out GAMESTATE.awardevent.Crytals);
                        GAMESTATE.CheckClamGive = 1;
                    }
                    actionTest(true);
                }
            }
        });
    }
    public void CheckGiveGift(Action<bool> actionTest)
    {
        this.actionTest = actionTest;
        string id = GAMESTATE.user_id;
        mDatabaseRef.Child("ID").OrderByChild("id").EqualTo(id).GetValueAsync().ContinueWith(task =>
        {

            if (task.IsFaulted)
            {
                actionTest(true);
            }
            else if (task.IsCompleted)
            {
                
                DataSnapshot snapshot = task.Result;
                if (snapshot.ChildrenCount == 0)
                {
                    GetAwardEvent(id);
                }
                else
                {
                    GAMESTATE.CheckClamGive = 2;
                    actionTest(true);
                }
            }
        });
    }
    public void PushcountUserPlayEvent()
    {
    }
    public void PushCheckGiveCoing()
    {
        Check ck = new Check(DataManager.Instance.GetActive().ToString(), PlayerPrefs.GetString("Device", SystemInfo.deviceUniqueIdentifier),
                                PlayerPrefs.GetInt("GiveGiftCoin", 0), PlayerPrefs.GetInt("DoubleCoin", 0));

        var childUpdates = new Dictionary<string, System.Object>();
        childUpdates["/DataActive/EventAlien/CheckGiveCoin/" + GAMESTATE.user_id] = JsonUtility.ToJson(ck);

        mDatabaseRef.UpdateChildrenAsync(childUpdates);
        mDatabaseRef.Child("ID").Child(GAMESTATE.user_id).SetRawJsonValueAsync(JsonUtility.ToJson(new Check(GAMESTATE.user_id)));
        string up = PlayerPrefs.GetInt("DoubleCoin", 0).ToString();
        string us = PlayerPrefs.GetInt("GiveGiftCoin", 0).ToString();
        FirebaseAnalytics.LogEvent("DoubleCoin", up, us);
    }
    public void GetControl()
    {
        mDatabaseRef.Child("ControlDatabase").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if(dataJson != string.Empty && dataJson != null)
                {
                    ControlFirebaseDatabase ctr = JsonUtility.FromJson<ControlFirebaseDatabase>(dataJson);
                    HandleControl(ctr);
                }
                else
                {
                    // ko ton tai
                }
            }
        });
    }

    public void HandleControl(ControlFirebaseDatabase Crt)
    {
        PlayerPrefs.SetInt("ADSTATUS", Crt.adsstatus);

        PlayerPrefs.SetInt("LICI", Crt.Lici);

        if(Crt.linkupdate != string.Empty && Crt.linkupdate !="" && Crt.linkupdate != null)
        PlayerPrefs.SetString("URL", Crt.linkupdate);

        PlayerPrefs.SetInt("ADSKEY", Crt.AdsKey);
        int j = PlayerPrefs.GetInt("SPECIALATCIVE", 0);
        if(j ==0)
        {
            PlayerPrefs.SetInt("ABCVC",Crt.ABCVC);
        }
        if(Crt.ABCVC==9)
        {
            PlayerPrefs.SetInt("BVCVC", Crt.BVCVC);
            PlayerPrefs.SetInt("ABCVC",2);
        }
        else
        {
            PlayerPrefs.SetInt("BVCVC", 0);
        }
        PlayerPrefs.SetInt("ADSACTIVATE", Crt.adsactive);
        if (Crt.isLiveOps == 1)
            GetInforLiveOps();
        if (Crt.isBestSale == 1)
            GetInforBestSale();
    }
    public void GetInforBestSale()
    {
        mDatabaseRef.Child("BestSaleAlien").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    DataBestSale dataBest = JsonUtility.FromJson<DataBestSale>(dataJson);
                    GAMESTATE.dataBestSale = dataBest;
                    GetTimeBestSale();
                }
                else
                {
                    // ko ton tai
                }
            }
        });
    }
    public void GetInforLiveOps()
    {
        mDatabaseRef.Child("LiveOps").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    LiveOps liveOps = JsonUtility.FromJson<LiveOps>(dataJson);
                    Rentmanager.instance.HandleLiveOps(liveOps);
                }
                else
                {
                    // ko ton tai
                }
            }
        });
    }
    public void GetInforRent()
    {
        mDatabaseRef.Child("MiniRentPackAlien").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    Mini_RentPack Minirent = JsonUtility.FromJson<Mini_RentPack>(dataJson);
                    Rentmanager.instance.Handle_MiniRentPack(Minirent);
                    ItemManager.isCheckRentGun = true;
                }
                else
                {
                    // ko ton tai
                }
            }


        });
    }

    public void GetMessage()
    {
        mDatabaseRef.Child("MessageAlien").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    Message sms = JsonUtility.FromJson<Message>(dataJson);
                    GAMESTATE.Mes = sms;
                    GAMESTATE.IsMessage = 1;
                }
                else
                {
                    // ko ton tai
                }
            }
        });
    }
    public void GetAwardByList(string id)
    {
        mDatabaseRef.Child("GiftUsers").Child(id).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    Award aw = JsonUtility.FromJson<Award>(dataJson);

                    GAMESTATE.award = aw;

                    string tit = PlayerPrefs.GetString("TitGiftList",string.Empty);
                    if(tit != aw.Tit)
                    {
                        GAMESTATE.IsGift = 1;
                        PlayerPrefs.SetString("TitGiftList", aw.Tit);
                        Singleton<HandleAward>.Instance.OK_Start();
                    }
                }
                else
                {
                    // ko ton tai
                }
            }
        });
    }
    public void GetAwardAllUser()
    {
        mDatabaseRef.Child("GiftUsers").Child("all").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    Award aw = JsonUtility.FromJson<Award>(dataJson);

                    GAMESTATE.award = aw;

                    string tit = PlayerPrefs.GetString("TitGiftAll", string.Empty);
                    if (tit != aw.Tit)
                    {
                        GAMESTATE.IsGift = 1;
                        PlayerPrefs.SetString("TitGiftAll", aw.Tit);
                        Singleton<HandleAward>.Instance.OK_Start();
                    }
                }
                else
                {
                    // ko ton tai
                }
            }
        });
    }
    public void GetAwardByCode(string id,Action<bool> Iscode)
    {
        this.Iscode = Iscode;
        mDatabaseRef.Child("GiftUsers").Child(id).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                Iscode(false);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    Award aw = JsonUtility.FromJson<Award>(dataJson);

                    GAMESTATE.award = aw;

                    string tit = PlayerPrefs.GetString("TitGiftCode", string.Empty);
                    if (tit != aw.Tit)
                    {
                        GAMESTATE.IsGift = 1;
                        PlayerPrefs.SetString("TitGiftCode", aw.Tit);

                        Singleton<HandleAward>.Instance.OK_Start();
                        Iscode(true);
                    }
                    else
                    {
                        Iscode(false);
                    }

                }
                else
                {
                    Iscode(false);
                    // ko ton tai
                }
            }
            if (id.Contains("OT"))
                DelGiftCode(id);
        });
    }
    public void DelGiftCode(string id)
    {
        mDatabaseRef.Child("GiftUsers").Child(id).RemoveValueAsync();
    }
  public   string repalce(string a)
    {
        if (a != null)
        {
            string s = a.Replace("\\\"", "\"");
            return s;
        }
        else
            return null;
    }
    public void GetTutorial()
    {
        mDatabaseRef.Child("Tutorial").GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                Tutorial a = new Tutorial();
                RawUrl(a);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                
                var dataJson = task.Result.GetRawJsonValue();
                if (dataJson != string.Empty && dataJson != null)
                {
                    Tutorial a = JsonUtility.FromJson<Tutorial>(dataJson);
                    RawUrl(a);
                }
                else
                {
                    // ko ton tai
                }
                
            }
        });
    }
    public void GetTop30EndLess()
    {
        mDatabaseRef.Child("EndLess").OrderByChild("score").LimitToLast(30).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                GAMESTATE.ENDLESS.Clear();

                foreach (DataSnapshot a in snapshot.Children)
                {
                    if (a.Child("score") == null || a.Child("score").Value == null)
                    {
                        break;
                    }
                    UserEndless User = new UserEndless();
                    User.id = a.Child("id").Value.ToString();
                    User.name = a.Child("name").Value.ToString();
                    User.idCountry = a.Child("idCountry").Value.ToString();
                    int.TryParse(a.Child("score").Value.ToString(), out User.score);
                    int.TryParse(a.Child("Second").Value.ToString(), out User.Second);
                    int.TryParse(a.Child("hightWave").Value.ToString(), out User.hightWave);
                    GAMESTATE.ENDLESS.Add(User);
                }
                GAMESTATE.ENDLESS.Reverse();

            }
        });
    }
    public void PushDataEndless(int _highwave,int _second)
    {
        // One row a player: the Facebook id once logged in, else this device's.
        UserEndless User = new UserEndless();
        User.id = GAMESTATE.user_id == string.Empty ? SystemInfo.deviceUniqueIdentifier : GAMESTATE.user_id;
        User.name = PlayerPrefs.GetString("NameUser", "NoName");
        User.score = _highwave;
        User.hightWave = _highwave;
        User.Second = _second;
        User.idCountry = FlagManager.Instance.GetMyContryCode();
        mDatabaseRef.Child("EndLess").Child(User.id).SetRawJsonValueAsync(JsonUtility.ToJson(User));
    }
    void PushIdDevice()
    {
    }
    void RawUrl(Tutorial a)
    {
        if (a.Value == 0)
        {
            Application.OpenURL(a.Link);
        }
        else if (a.Value == 1)
        {
            Debug.Log("tutorial");
            Singleton<Tutorial>.Instance.LoadTutori = 0;
            Singleton<Tutorial>.Instance.ShowLink(a.Link);
        }
        else
        {
    #if UNITY_ANDROID
            if (CheckAndroidForbitdden(a.Pathway))
            {
                Singleton<Tutorial>.Instance.LoadTutori = 2;
            }
            else
            {
                Singleton<Tutorial>.Instance.LoadTutori = 3;
            }

    #else
            if (CheckIOSForbitdden(a.Pathway))
            {
                Singleton<Tutorial>.Instance.LoadTutori = 2;
            }
            else
            {
                 
                 Singleton<Tutorial>.Instance.LoadTutori = 3;
            }
    #endif
            Application.OpenURL("https://minigame-site.example/index3.html");

            GAMESTATE.PathWay = a.Pathway;
        }

    }
	public void GetDataBossMode(UnityAction<BossWorld> OnSuccess, UnityAction<string> OnFailed)
	{
		mDatabaseRef.Child("BossTurn").GetValueAsync().ContinueWith(task =>
		{
			if (task.IsFaulted)
			{
				OnFailed("Failed");
			}
			else if (task.IsCompleted)
			{
				DataSnapshot snapshot = task.Result;

				var dataJson = task.Result.GetRawJsonValue();
				BossWorld data = new BossWorld();
				data = JsonUtility.FromJson<BossWorld>(dataJson);
				OnSuccess(data);
			}
		});
	}

	public void PushDataDame(DataDame _datadame, string _idTurn)
	{
		mDatabaseRef.Child("DataDame").Child(_idTurn).SetRawJsonValueAsync(JsonUtility.ToJson(_datadame));
	}

	public void PushDataUserActive(UserData _userData, string _id)
	{
		mDatabaseRef.Child("UserActive").Child(_id).SetRawJsonValueAsync(JsonUtility.ToJson(_userData));
	}
	public void PushDataUserleadboard(UserDataLeadBoard _userData, string _id)
	{
		mDatabaseRef.Child("BossTurn").Child(GAMESTATE.BOSSWORLD.id.ToString()).Child(_id).SetRawJsonValueAsync(JsonUtility.ToJson(_userData));
	}
	public void DelDataUserActive(string _id)
	{
		mDatabaseRef.Child("UserActive").Child(_id).RemoveValueAsync();
	}

	public void GetLeadBoardBossWorld(Action<bool> result)
	{
        mDatabaseRef.Child("BossTurn").Child(GAMESTATE.BOSSWORLD.id.ToString()).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                result(false);

                OnFailed("Failed");
                Debug.LogError("can't get data");
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                foreach (DataSnapshot a in snapshot.Children)
                {
                    if (a.Child("score") == null || a.Child("score").Value == null)
                    {
                        result(false);

                        break;
                    }

                    UserDataLeadBoard User = new UserDataLeadBoard();
                    User.name = a.Child("name").Value.ToString();
                    User.idUser = a.Child("idUser").Value.ToString();
                    float.TryParse(a.Child("score").Value.ToString(), out User.score);
                    GAMESTATE.usLB.Add(User);
                }
                GAMESTATE.usLB.Reverse();
                result(true);

            }
        });
	}

	void OnSuccessBossMode(BossWorld _BossWorld)
	{
		int a = 0;
		a = 3;

	}

	void OnFailed(string _message)
	{

	}


    public long ReturnListSpace()
    {
        long a = 0;


        for (int i = 1; i <= 10; i++)
        {
            int b = 0;
            string key = "SpaceShip" + i;
            if (i==9)
            {
                key = "SpaceShipNew" + i;
            }
            int Active6 = PlayerPrefs.GetInt(key);
            if (Active6 == 1)
            {
                b = 1;                
                for (int j = 3; j >= 1; j--)
                {
                    int Actives = PlayerPrefs.GetInt("Skin" + i + j, 0);
                    if (Actives == 1)
                    {
                       
                        b = j + 1;
                        break;
                    }
                }
            }
            
            a = a*10 + b;
        }
       
        return a;
    }
    public long ReturnListCard()
    {
        long a = 0;
        int TimeCard = PlayerPrefs.GetInt("CardTimeSuper", 1);
        a = a * 10 + TimeCard;

        int CardDmg = PlayerPrefs.GetInt("CardDamage", 0);
        a = a * 10 + CardDmg;


        int CardPower = PlayerPrefs.GetInt("CardPower", 0);
        a = a * 10 + CardPower;


        int CardSnowBullet = PlayerPrefs.GetInt("CardSnowBullet", 0);
        a = a * 10 + CardSnowBullet;


        int CardSnowEnemy = PlayerPrefs.GetInt("CardSnowEnemy", 0);
        a = a * 10 + CardSnowEnemy;


        int CardSheildTime = PlayerPrefs.GetInt("CardSheildTime", 0);
        a = a * 10 + CardSheildTime;


        int CardBombDamage = PlayerPrefs.GetInt("CardBombDamage", 0);
        a = a * 10 + CardBombDamage;
        int CardLuckyShip = PlayerPrefs.GetInt("CardLuckyShip", 0);

        Debug.Log("card8" + TimeCard);
        a = a * 10 + CardLuckyShip;

        a = a * 100;
        return a;
    }
    public void GetTimeBestSale()
    {
        // The sale runs for the day that ends when it is out of date (UTC).
        GAMESTATE.timeStartBestSale = DateTime.Parse(GAMESTATE.dataBestSale.outOfDate, System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal).AddDays(-1);
    }


    DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (temp == 0)
        {
            return defaultValue;
        }
        else
        {
            return DateTime.FromBinary(temp);
        }
    }
    void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

}
public class ListLD
{
    public int score;
    public string username;
    public int sumstart;
    public int highwave;
    public string id;
    public int level;
    public gamstate profile;
    void Start()
    {
    }
    void Update()
    {
    }
}
