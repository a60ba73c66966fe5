/*
 * Drives an event menu with Main, LeaderBoard, Exchange and Iap panels, recording the visible one
 * in gamestatus so Back and the Escape key return to Main or leave for the Home scene. OnEnable
 * reads the event level and the Dcoin balance from PlayerPrefs, chooses the gift or level frame
 * from TimeEvent.status, and then fills the main panel. Acoin is the in-memory balance. Purchases
 * and UpdateEventCoin add to it and write it back to Dcoin, and the exchange entries receive it
 * through reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using Localization;

public class Manager : Singleton<Manager>
{
    /// <summary>
    /// Main is the first member, so gamestatus already reads Main before MainEnable assigns it.
    /// </summary>
    enum GameStatus { Main, LeaderBoard, Exchange, Iap };
    private GameStatus gamestatus;
    public GameObject Main, Exchange, Leadboard, Levelframe, GiveGift, Iap;
    public Text framecoin;
    public Text GiftCoin;
    public Text GifCrystal;
    public Text Title;
    public Text[] pricepack;
    public TopEvent[] topeventMain = new TopEvent[3];
    /// <summary>
    /// Read at index CurrentLevel - 1, so it needs an entry for each level up to the clamped
    /// maximum of 20. x fills RewardLevel and y fills RewardWave.
    /// </summary>
    public Vector2[] ListAward = new Vector2[15];
    string levelevent;
    public int Acoin;
    private int CurrentLevel;
    private GameObject soundclick;
    /// <summary>
    /// Same order as pricepack, so pricepack[i] shows the price of skuPack[i]. OnpenIap loops over
    /// pricepack.Length, so pricepack can hold at most five labels.
    /// </summary>
    private string[] skuPack = { "ecoin099", "ecoin299", "ecoin499", "ecoin999", "ecoin1999" };
    public Image levelframe;
    public Text ProcessGame, RewardLevel, RewardWave;
    public TopEvent[] topeventleader;
    public TopEvent user;
    public ExchangeAward[] exchange;

    void OnEnable()
    {
        CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
        levelevent = PlayerPrefs.GetInt("LevelEventD").ToString();
        Acoin = PlayerPrefs.GetInt("Dcoin");
        // Status 2 shows the level frame. Status 3 shows the gift panel, with text chosen by
        // CheckClamGive. Any other status leaves both objects as they were.
        if (TimeEvent.status == 2)
        {
            GiveGift.SetActive(false);
            Levelframe.SetActive(true);
        }
        else if (TimeEvent.status == 3)
        {
            GiveGift.SetActive(true);
            Levelframe.SetActive(false);
            // In value 1 the award amounts are filled in under the title_reward title. In values
            // 0, 2 and 3 both amounts are hidden and only the title key differs.
            if (GAMESTATE.CheckClamGive == 0)
            {
                GifCrystal.gameObject.SetActive(false);
                GiftCoin.gameObject.SetActive(false);
                Title.text = LocalizationManager.Instance.GetLocalizedValue("ev_goodluck");
            }
            else if (GAMESTATE.CheckClamGive == 1)
            {
                GiftCoin.text = GAMESTATE.awardevent.Gold.ToString();
                GifCrystal.text = GAMESTATE.awardevent.Crytals.ToString();
                Title.text = LocalizationManager.Instance.GetLocalizedValue("title_reward");
            }
            else if (GAMESTATE.CheckClamGive == 2)
            {
                GifCrystal.gameObject.SetActive(false);
                GiftCoin.gameObject.SetActive(false);
                Title.text = LocalizationManager.Instance.GetLocalizedValue("ev_givegift");
            }
            else if (GAMESTATE.CheckClamGive == 3)
            {
                GifCrystal.gameObject.SetActive(false);
                GiftCoin.gameObject.SetActive(false);
                Title.text = LocalizationManager.Instance.GetLocalizedValue("ev_update");
            }
        }
        MainEnable();
    }

    void Start()
    {
        if (GameObject.Find("SoundClick") != null)
        {
            soundclick = GameObject.Find("SoundClick");
        }
        SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_MENU2, true);
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Back();
        }
    }

    public void Back()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // From Main this leaves for the Home scene; from any other panel it returns to Main.
        if (gamestatus == GameStatus.Main)
        {
            WaitScene.Instance.LoadScene("Home");
        }
        else if (gamestatus == GameStatus.Exchange)
        {
            gamestatus = GameStatus.Main;
            // Leaving Exchange reloads Acoin from Dcoin, picking up any change saved while that
            // panel was open.
            Acoin = PlayerPrefs.GetInt("Dcoin");
            Main.SetActive(true);
            Exchange.SetActive(false);
        }
        else if (gamestatus == GameStatus.LeaderBoard)
        {
            gamestatus = GameStatus.Main;
            Leadboard.SetActive(false);
            Main.SetActive(true);
        }
        else if (gamestatus == GameStatus.Iap)
        {
            gamestatus = GameStatus.Main;
            Iap.SetActive(false);
            Main.SetActive(true);

        }

    }

    /// <summary>
    /// Sets CheckClamGive to 2, the value OnEnable maps to the ev_givegift title, pushes that to
    /// Firebase, and then credits the event gold and crystals.
    /// </summary>
    public void ClamGiveEvent()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GifCrystal.gameObject.SetActive(false);
        GiftCoin.gameObject.SetActive(false);
        Title.text = LocalizationManager.Instance.GetLocalizedValue("ev_gotgift");
        GAMESTATE.CheckClamGive = 2;
        FirebaseManager.Instance.PushCheckGiveCoing();
        GoldInapp.Instance.UpdateGold(GAMESTATE.awardevent.Gold, CollectGold.Event);
        GoldInapp.Instance.UpdateCrystal(GAMESTATE.awardevent.Crytals, CollectCrystal.Event);
    }

    public void OnpenIap()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        gamestatus = GameStatus.Iap;
        Main.SetActive(false);
        Exchange.SetActive(false);
        Leadboard.SetActive(false);
        Iap.SetActive(true);

        // A label keeps its existing text when GetPrice returns null.
        for (int i = 0; i < pricepack.Length; i++)
        {
            if ((InAppManager.Instance.GetPrice(skuPack[i])) != null)
            {
                pricepack[i].text = (InAppManager.Instance.GetPrice(skuPack[i]));
            }
        }
    }

    /// <summary>
    /// Maps a coin amount to a product, where 200, 1000, 2000, 5000 and 12000 select ecoin099
    /// through ecoin1999 in order. Any other amount returns before a purchase starts.
    /// </summary>
    public void inappp(int acoin)
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        string packnname;
        Text resultpack;
        if (acoin == 200)
        {
            packnname = "ecoin099";
            resultpack = pricepack[0];
        }
        else if (acoin == 1000)
        {
            packnname = "ecoin299";
            resultpack = pricepack[1];
        }
        else if (acoin == 2000)
        {
            packnname = "ecoin499";
            resultpack = pricepack[2];
        }
        else if (acoin == 5000)
        {
            packnname = "ecoin999";
            resultpack = pricepack[3];
        }
        else if (acoin == 12000)
        {
            packnname = "ecoin1999";
            resultpack = pricepack[4];
        }

        else
        {
            return;
        }
        // Runs when the store answers. The captured acoin is what gets credited, so a balance of
        // 300 with the 1000 pack becomes 1300, which is saved to Dcoin and shown. A failed
        // purchase only shows the payment-fail dialog.
        InAppManager.Instance.PurchaseProduct(packnname, 100, IapStatus.Event, (PurchaseCallBack succsess) =>
        {
            Debug.Log("+++ <>m__0(PurchaseCallBack) : Void");
            if (succsess.success)
            {
                Debug.Log("+++ <>m__0(PurchaseCallBack) : Void: success");
                Acoin = Acoin + acoin;
                PlayerPrefs.SetInt("Dcoin", Acoin);
                framecoin.text = Acoin.ToString();
                FirebaseAnalytics.LogEvent("IappEvent" + packnname, "Play_Event", 0);
            }
            else
            {
                DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), null, null);
            }
        });
    }

    public void ButtonGiveGift()
    {
        // Clears the held award, so later readers of GAMESTATE.awardevent find null.
        PlayerPrefs.SetInt("CheckEvent", 1);
        GAMESTATE.awardevent = null;
    }

    public void MainEnable()
    {
        framecoin.text = Acoin.ToString();
        gamestatus = GameStatus.Main;
        // The saved event level defaults to 1 and is capped at 20. Level 25 gives fillAmount 1 and
        // the text 20/20, while level 5 gives 0.25 and 5/20.
        CurrentLevel = PlayerPrefs.GetInt("LevelEventD", 1);
        if (CurrentLevel > 20)
        {
            CurrentLevel = 20;
        }
        // The float divisor keeps the fraction; integer division would give 0 for every level
        // below 20.
        levelframe.fillAmount = CurrentLevel / 20f;
        ProcessGame.text = CurrentLevel.ToString() + "/20";
        // A stored level of 0 or below would read index -1, so the saved value needs to be at
        // least 1.
        RewardLevel.text = ListAward[CurrentLevel - 1].x.ToString();
        RewardWave.text = ListAward[CurrentLevel - 1].y.ToString();
        Debug.Log(GAMESTATE.EV.Count);
        // Activates at most three top entries, one per EV item. Entries past EV.Count are left as
        // they were rather than hidden.
        for (int i = 0; i < 3; i++)
        {
            if (i < GAMESTATE.EV.Count)
            {
                topeventMain[i].gameObject.SetActive(true);
            }
        }
    }

    public void StartEventGame()
    {
        // The per-level event name uses the capped CurrentLevel, whereas levelScene below takes
        // the uncapped saved value.
        FirebaseAnalytics.LogEvent("Carnival" + CurrentLevel, "Play_Event", CurrentLevel);
        FirebaseAnalytics.LogEvent("Carnival", "Play_Event", CurrentLevel);
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        FirebaseManager.Instance.PushEvent(Acoin, CurrentLevel);
        GameManager.levelScene = PlayerPrefs.GetInt("LevelEventD", 1);
        WaitScene.Instance.LoadScene("LoadingEvent");
    }


    public void ButtonLeaderBoard()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        gamestatus = GameStatus.LeaderBoard;
        Leadboard.SetActive(true);
        Main.SetActive(false);
        Exchange.SetActive(false);
        Iap.SetActive(false);
        LeaderBoardEnable();
    }

    public void ButtonExchange()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        gamestatus = GameStatus.Exchange;
        Leadboard.SetActive(false);
        Main.SetActive(false);
        Iap.SetActive(false);
        Exchange.SetActive(true);
        ExchangeEnable();
    }

    public void LeaderBoardEnable()
    {

        // Activates one row per EV entry, up to 20 rows, so topeventleader needs that many slots
        // whenever EV reaches 20.
        int length = GAMESTATE.EV.Count;
        for (int i = 0; i < 20; i++)
        {
            if (i < length)
            {
                topeventleader[i].gameObject.SetActive(true);
            }
        }

        // First and last name are joined with no separator.
        user.Name.text = (GAMESTATE.user_firts_name + GAMESTATE.user_last_name);
        user.Acoin.text = Acoin.ToString();
        user.Level.text = levelevent;
        // Uses a fixed 100 by 100 rect, so the avatar texture needs to be at least that size for
        // Sprite.Create to succeed.
        user.Avatar.sprite = Sprite.Create(GAMESTATE.avatar, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Gives every exchange entry the current Acoin. reload repeats that assignment and then
    /// refreshes each entry and the coin label.
    /// </summary>
    public void ExchangeEnable()
    {
        Debug.Log(Acoin);
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        for (int i = 0; i < exchange.Length; i++)
        {
            exchange[i].currentAcoin = Acoin;
        }
        reload(Acoin);
    }

    /// <summary>
    /// The parameter hides the Acoin field, so this shows and distributes the passed value without
    /// changing the field.
    /// </summary>
    public void reload(int Acoin)
    {
        framecoin.text = Acoin.ToString();
        for (int i = 0; i < exchange.Length; i++)
        {
            exchange[i].currentAcoin = Acoin;
            exchange[i].review();
        }
    }

    public void UpdateEventCoin(int acoin)
    {
        // A negative argument subtracts. The new balance is written to Dcoin at once.
        Acoin += acoin;
        PlayerPrefs.SetInt("Dcoin", Acoin);
        framecoin.text = Acoin.ToString();
    }
}
