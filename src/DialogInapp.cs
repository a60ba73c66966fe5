/*
 * Shop popup with four tabs (coins, packs, items, crystal) and a free-gold video reward on a
 * persisted cooldown. Start wires the tab buttons, reads the stored cooldown, adapts the layout
 * for VIP players and computes a gold range from Level. Show opens a tab. ClickFreeGold hands the
 * FreeGoldDone coroutine to whichever ad manager ItemManager.typeAds selects. FreeGoldDone stores
 * a new cooldown end and credits gold after an effect. Update counts the cooldown down and
 * re-enables the button when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CrossAdPlugin;
using Localization;

public class DialogInapp : SingletonPopup<DialogInapp>
{
    Vector3 savePosition;
    public RectTransform goldTrans;
    public Button btnGold, btnPack, btnItem, btnCrystal;

    public Sprite sprSelect, sprUnSelect;
    public Text txtCountVideo;
    public Button btnFreeGold;
    public Text txtContentFreeGold;
    public Sprite sprEnable, sprDisable;
    public GameObject fxReceiveGold;
    public Text txtGoldReceive;

    public GameObject bannerGetCard;

    public List<RectTransform> rectInapp;

    public GameObject groupCoins;
    public GameObject groupPacks;
    public GameObject groupItems;
    public GameObject groupCrystal;

    public GameObject gobShow;
    public bool checkShow;

    //selector
    public Image imgGold, imgPack, imgItem, imgCrystal;

    int gold;
    int maxGold;
    int finalMaxGold;
    int finalMinGold;
    int minGold;

    /// <summary>
    /// The cooldown end is persisted under CountDownFreeGold as DateTime.ToBinary text, and
    /// countDownVideo holds that end minus the current unbiased time.
    /// </summary>
    DateTime timeRemainVideo;
    TimeSpan countDownVideo;
    int timeResetVideo;
    /// <summary>
    /// Update sets this to true once the cooldown has run out, and FreeGoldDone clears it.
    /// </summary>
    bool isSetFreeGold;

    int goldIndex = 0;
    float percentCrystal;
    int rateCrystal;

    void Start()
    {
        timeResetVideo = 0;
        CrossAdsManager.Instance.HideFloatAds();
        savePosition = transform.position;

        btnGold.onClick.AddListener(HandClickCoins);
        btnPack.onClick.AddListener(HandClickPacks);
        btnItem.onClick.AddListener(HandClickItems);
        btnCrystal.onClick.AddListener(HandClickCrystal);

        UpdateTime();

        // The gold panel moves to a fixed position only when DailyQuestManager.isGoVideo is set,
        // and the flag is cleared so the move happens once.
        if (DailyQuestManager.isGoVideo)
        {
			goldTrans.localPosition =new Vector3(0f, 648f, 0f);
            DailyQuestManager.isGoVideo = false;
        }

        btnFreeGold.interactable = false;

        if (countDownVideo.TotalSeconds <= 0)
        {
            txtCountVideo.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_free);
            btnFreeGold.interactable = true;
        }

        // Players with Vip 1 or higher get no card banner, so every rect in rectInapp is moved and
        // enlarged to take that space.
        if (PlayerPrefs.GetInt("Vip",0) >=1)
        {
            bannerGetCard.SetActive(false);
            for(int i=0;i<rectInapp.Count;i++)
            {
                rectInapp[i].anchoredPosition = new Vector3(0,-140,0);
                rectInapp[i].sizeDelta = new Vector2(720,1000);
            }
        }

        // The base amount grows with Level and is scaled by goldIndex. Level 20 gives (20+9)*10 =
        // 290, and Level 50 gives (50/2+30)*10 = 550 using integer division.
        if (PlayerPrefs.GetInt("Level", 0) < 41)
            gold = ((PlayerPrefs.GetInt("Level", 0) + 9) * 10) * goldIndex;
        else
        {
            gold = ((PlayerPrefs.GetInt("Level", 0) / 2 + 30) * 10) * goldIndex;
        }
        
        // The range is ±30% of gold, truncated and then rounded down to hundreds. A base of 290
        // gives 377 and 203, so finalMaxGold is 300 and finalMinGold is 200.
        maxGold = gold + (int)(gold * 0.3f);
        minGold = gold - (int)(gold * 0.3f);

        finalMinGold = (minGold / 100) * 100;
        finalMaxGold = (maxGold / 100) * 100;

        txtContentFreeGold.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_watch_video, TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_upto_gold, 400));
    }

    private void UpdateTime()
    {
        // A missing key yields the current time, so the countdown is zero and the free reward
        // starts available.
        timeRemainVideo = ReadTimestamp("CountDownFreeGold", UnbiasedTime.Instance.Now().AddSeconds(0));
        countDownVideo = timeRemainVideo - UnbiasedTime.Instance.Now();
    }

    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // The value is stored as a string of the binary DateTime, and 0 means not set. A
        // non-numeric stored string makes Convert.ToInt64 throw.
        long value = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

        if (value == 0) return defaultValue;

        return DateTime.FromBinary(value);
    }

    private void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    /// <summary>
    /// Only ids 0 to 3 highlight a tab; any other id leaves all four unselected.
    /// </summary>
    private void ChangeImageSelect(int idTab)
    {
        DisableAllImgTab();
        switch (idTab)
        {
            case 0:
                imgGold.sprite = sprSelect;
                break;
            case 1:
                imgPack.sprite = sprSelect;
                break;
            case 2:
                imgItem.sprite = sprSelect;
                break;
            case 3:
                imgCrystal.sprite = sprSelect;
                break;
            default:
                break;
        }
    }

    private void DisableAllImgTab()
    {
        imgGold.sprite = sprUnSelect;
        imgPack.sprite = sprUnSelect;
        imgItem.sprite = sprUnSelect;
        imgCrystal.sprite = sprUnSelect;

    }

    /// <summary>
    /// An indexShow outside 0 to 3 opens the popup without switching the visible group. Video ads
    /// are loaded on every open.
    /// </summary>
    public void Show(int indexShow = 0, bool overlay = true)
    {
        checkShow = true;
        gobShow.SetActive(true);

        if (indexShow == 0) HandClickCoins();
        if (indexShow == 1) HandClickPacks();
        if (indexShow == 2) HandClickItems();
        if (indexShow == 3) HandClickCrystal();
        IronSourceManager.Instance.LoadVideoAds();

        base.Show(overlay, false, false);
    }

    public void OnClickNo()
    {
        Hide();
    }

    private void HandClickCoins()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DeactiveAll();
        groupCoins.SetActive(true);
        ChangeImageSelect(0);
    }

    private void HandClickPacks()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DeactiveAll();
        ChangeImageSelect(1);
        groupPacks.SetActive(true);
    }

    private void HandClickItems()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DeactiveAll();
        ChangeImageSelect(2);
        groupItems.SetActive(true);
    }

    private void HandClickCrystal()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DeactiveAll();
        ChangeImageSelect(3);
        groupCrystal.SetActive(true);
    }


    private void DeactiveAll()
    {
        groupCrystal.SetActive(false);
        groupCoins.SetActive(false);
        groupPacks.SetActive(false);
        groupItems.SetActive(false);
    }

    public void ClickFreeGold()
    {
        Debug.Log("+++ ClickFreeGold() : Void");
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // FreeGoldDone() only creates the iterator here, and none of its body runs until the ad
        // manager iterates it. If typeAds matches neither value, nothing is shown.
        if (ItemManager.typeAds == ItemManager.TypeAds.IRONSOURCE)
        {
            IronSourceManager.Instance.AddAction(FreeGoldDone());
            IronSourceManager.Instance.ShowVideoAds();
        }
        else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
        {
            AdmobManager.Instance.AddAction(FreeGoldDone());
            AdmobManager.Instance.ShowVideo();
        }
    }

    IEnumerator FreeGoldDone()
    {
        yield return new WaitForSeconds(0f);
        AnalysticManager.Instance.VideoWatching("FreeGold");
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_START);
        ItemManager.isAnimGoldReceive = true;
        DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 22);
        int gold;
        // Picks a multiple of 10 from finalMinGold up to finalMaxGold inclusive. For 200 and 300,
        // range is 10, Random.Range(0, 11) returns 0 to 10, and the result is 200, 210 and so on
        // up to 300.
        int range = (finalMaxGold - finalMinGold) / 10;
        int randomIndex = UnityEngine.Random.Range(0, range + 1);
        int maxGoldTemp = randomIndex;
        int goldRandom = finalMinGold + (10 * maxGoldTemp);
        gold = goldRandom;
        // The new cooldown end is saved before the reward is credited, so it persists across
        // restarts. UpdateTime then recomputes countDownVideo from the stored value.
        timeRemainVideo = UnbiasedTime.Instance.Now().AddSeconds(timeResetVideo);
        WriteTimestamp("CountDownFreeGold", timeRemainVideo);
        isSetFreeGold = false;
        UpdateTime();
        txtCountVideo.gameObject.SetActive(true);
        btnFreeGold.interactable = false;
        fxReceiveGold.SetActive(true);
        txtGoldReceive.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_get_gold_in_game, 400);

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["fb_content_id"] = "Free Coin";
        SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", 100, parameters);

        // The 400 gold is credited only after the 3.1 second effect, while isAnimGoldReceive stays
        // true.
        yield return new WaitForSeconds(3.1f);
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        GoldInapp.Instance.UpdateGold(400, CollectGold.WatchVideo);
        ItemManager.isAnimGoldReceive = false;
        fxReceiveGold.SetActive(false);
    }

    void Update()
    {
        // While time remains, the label shows hh:mm:ss, and TimeSpan.Hours drops whole days. Once
        // the cooldown ends, the else branch enables the button and keeps running each frame until
        // FreeGoldDone clears isSetFreeGold.
        if (!isSetFreeGold && countDownVideo.TotalSeconds > 0)
        {
            countDownVideo = timeRemainVideo - UnbiasedTime.Instance.Now();
            txtCountVideo.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countDownVideo.Hours, countDownVideo.Minutes, countDownVideo.Seconds);
        }
        else
        {
            btnFreeGold.interactable = true;
            txtCountVideo.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_free);
            btnFreeGold.GetComponent<Image>().sprite = sprEnable;
            isSetFreeGold = true;
        }
    }

}
