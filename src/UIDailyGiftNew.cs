/*
 * Runs a 28-day daily reward calendar with VIP bonuses. Start reads ItemManager.vip to set up the
 * VIP badge and bonus rows, and reads stored skin and card flags to pick which prize to preview
 * for day 28. Show greys out past days; when it is called without the close button, it also makes
 * the current day clickable. ClickGetDailyGift pays the VIP extras and the day's reward, doubled
 * above VIP 8, and shows the result through UIRewardAll. It then hides the popup and goes on to a
 * sale pack or a start-pack recommendation; on day 28, WaitHide first shows a prize panel.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyGiftNew : SingletonPopup<UIDailyGiftNew>
{
    /// <summary>
    /// One background per calendar day, indices 0-27. Each must carry a Button and an Animator,
    /// which Show and ClickGetDailyGift switch on and off.
    /// </summary>
    public Image[] listDayBg;

    public Sprite sprReceived;

    public Button btnClose;

    public GameObject vipObj;

    /// <summary>
    /// Bonus markers shown above VIP 8. Start switches on the first 27 entries, so the list must
    /// hold at least that many.
    /// </summary>
    public List<GameObject> contentV9;

    public GameObject contentV1;
    public GameObject contentV2;
    public GameObject contentV4;
    public GameObject contentV8;

    public ImageChange showVip;

    /// <summary>
    /// When true, Update changes the VIP badge image whenever ItemManager.vip changes while the
    /// popup exists.
    /// </summary>
    public bool isLocalVip;

    /// <summary>
    /// VIP level the badge was last set to. Start sets it only when VIP is above 0, so a player at
    /// VIP 0 keeps 0 and Update does nothing for them.
    /// </summary>
    private int x;

    /// <summary>
    /// Reward multiplier chosen in ClickGetDailyGift: 2 above VIP 8, otherwise 1.
    /// </summary>
    private int x2GiftVip9;

    [Header("Gift28")]
    public GameObject skinShip1;
    public GameObject cardSlowEnemy;
    public GameObject cardSlowBullet;
    public GameObject cardBombDamage;

    public GameObject crystal10;

    /// <summary>
    /// Dark overlays for past days, indexed the same way as listDayBg.
    /// </summary>
    public List<GameObject> listBgBlack;

    [Header("Reward Gift")]
    public List<Sprite> listSprReward;
    public GameObject panelReward;
    public Text txtReward;
    public Image iconReward;

    public GameObject rewardCardSlowEnemy;
    public GameObject rewardCardSlowBullet;
    public GameObject rewardCardBombDamage;
    public GameObject rewardSkinShip1;
    /// <summary>
    /// Set on the first accepted claim, so a second tap on this instance pays nothing.
    /// </summary>
    private bool isGot;

    void Start()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START, false);
        btnClose.onClick.AddListener(() =>
        {
            // Clears the flag that Show sets when the calendar is opened in claim mode.
            ItemManager.isShowDailyGift = false;
            Hide();
        });
        // Bonus rows stack by tier, matching the extras in ClickGetDailyGift. VIP 1 and up shows
        // V1, above 1 adds V2, above 3 adds V4, above 7 adds V8, and above 8 adds the doubled-gift
        // markers.
        if (ItemManager.vip > 0)
        {
            vipObj.SetActive(true);
            showVip.ChangeImage(ItemManager.vip);
            showVip.GetComponent<Image>().SetNativeSize();
            x = ItemManager.vip;

            contentV1.SetActive(true);
            if (ItemManager.vip > 1)
            {
                contentV2.SetActive(true);
            }
            if (ItemManager.vip > 3)
            {
                contentV4.SetActive(true);
            }
            if (ItemManager.vip > 7)
            {
                contentV8.SetActive(true);
            }
            if (ItemManager.vip > 8)
            {
                for (var i = 0; i < 27; i++)
                {
                    contentV9[i].SetActive(true);
                }
            }
        }

        // Picks the day-28 preview in the same order that ClickGetDailyGift grants it. The skin is
        // shown while Skin11, Skin12 and Skin13 are all 0; otherwise the first card whose key is
        // below 1; and when all cards are set, 10 crystals.
        if (PlayerPrefs.GetInt("Skin11", 0) == 0 && PlayerPrefs.GetInt("Skin12", 0) == 0 && PlayerPrefs.GetInt("Skin13", 0) == 0)
        {
            skinShip1.SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("CardSnowEnemy", 0) < 1)
            {
                cardSlowEnemy.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("CardSnowBullet", 0) < 1)
            {
                cardSlowBullet.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("CardBombDamage", 0) < 1)
            {
                cardBombDamage.SetActive(true);
            }
            else
            {
                crystal10.SetActive(true);
            }
        }
    }

    private void Update()
    {
        // The badge updates only when isLocalVip is set. Without it, x stays stale and this check
        // repeats every frame without effect.
        if (x != ItemManager.vip)
        {
            if(isLocalVip)
            {
                showVip.ChangeImage(ItemManager.vip);
                x = ItemManager.vip;
            }
            
        }
    }

    /// <summary>
    /// isShowClose false is claim mode: the close button is hidden, the daily flag is set, and
    /// dayReturn is treated as 1-based. True is view mode: tempDay equals dayReturn, so index
    /// dayReturn - 1 is greyed as well and no day becomes clickable.
    /// </summary>
    public void Show(int dayReturn, bool isShowClose = true)
    {
        int tempDay = 0;
        if (!isShowClose)
        {
            btnClose.gameObject.SetActive(false);
            ItemManager.isShowDailyGift = true;
            // For dayReturn 5 in claim mode, tempDay is 4. Days 0-3 are greyed and disabled, and
            // day 4 becomes clickable and animated.
            tempDay = dayReturn - 1;
            UIRewardAll.instance.isAllowShowSub = true;
            ItemManager.Instance.SetTimeReceiveCrystal(0);
        }
        else
        {
            tempDay = dayReturn;
            UIRewardAll.instance.isAllowShowSub = false;
        }
        // Assumes listBgBlack and listDayBg each hold 28 entries.
        for (int i = 0; i < 28; i++)
        {
            if (i < tempDay)
            {
                listBgBlack[i].SetActive(true);
                listDayBg[i].GetComponent<Button>().interactable = false;
            }

            if (i == tempDay)
            {
                if (!isShowClose)
                {
                    listDayBg[i].GetComponent<Button>().interactable = true;
                    listDayBg[i].gameObject.GetComponent<Animator>().enabled = true;
                }
            }
        }
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START, false);
        Show();

    }

    /// <summary>
    /// Receives the index of the tapped day. Only the index equal to HomeController.dayReturn - 1
    /// is accepted, so dayReturn 1 accepts only index 0 and any other tap is ignored.
    /// </summary>
    public void ClickGetDailyGift(int index)
    {
        if (index != HomeController.dayReturn - 1)
        {
            return;
        }
        if (isGot)
        {
            return;
        }
        // Set before any payout, so a repeated call returns at the check above.
        isGot = true;
        ItemManager.isShowDailyGift = false;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_SUCCESS, false);
        listDayBg[HomeController.dayReturn - 1].gameObject.GetComponent<Animator>().enabled = false;
        listDayBg[HomeController.dayReturn - 1].sprite = sprReceived;
        
        // VIP extras are paid every day, whatever the day's reward. Above 0 gives 1000 gold and a
        // spin, above 1 a normal chest, above 3 a crystal, and above 7 an epic chest.
        if (ItemManager.vip > 0)
        {
            GoldInapp.Instance.UpdateGold(1000, CollectGold.VIPdailyreward);
            PlayerPrefs.SetInt("NumSpin", PlayerPrefs.GetInt("NumSpin", 0) + 1);
        }

        if (ItemManager.vip > 1)
        {
            ItemManager.Instance.AddNormalChest(1, CollectChest.DailyVipReward);
        }
        if (ItemManager.vip > 3)
        {
            GoldInapp.Instance.UpdateCrystal(1,CollectCrystal.VIPdailyReward);
        }
        if (ItemManager.vip > 7)
        {
            ItemManager.Instance.AddEpicChest(1, CollectChest.DailyVipReward);
        }
        if (ItemManager.vip > 8)
        {
            x2GiftVip9 = 2;
        }
        else
        {
            x2GiftVip9 = 1;
        }

        AnalysticManager.Instance.DailyGift(HomeController.dayReturn);
        // Pass3Days is set from dayReturn 4 onward. The hide callback below uses it to choose
        // between the sale pack and the start-pack recommendation.
        if (HomeController.dayReturn >= 4)
        {
            PlayerPrefs.SetInt("Pass3Days", 1);
        }
        // Cases use the 0-based day. Each one grants its reward and passes UIRewardAll an id array
        // and an amount array. For example, dayReturn 9 reaches case 8 and gives 2000 gold, or
        // 4000 above VIP 8. Only cases 1 through 9 log a per-day analytics event.
        switch (HomeController.dayReturn - 1)
        {
            case 0:
                GoldInapp.Instance.UpdateGold(1000 * x2GiftVip9, CollectGold.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 1 }, new int[] { 1000 * x2GiftVip9 });
                break;
            case 1:
                FirebaseAnalytics.LogEvent("Gift_Day2", "parameter", 0);
                // Item counters are changed directly on ItemManager and then refreshed with the
                // matching Update call.
                ItemManager.numPower += (3 * x2GiftVip9);
                ItemManager.Instance.UpdateNumPower(false);
                UIRewardAll.instance.ShowItem(new int[] { 3 }, new int[] { (3 * x2GiftVip9) });
                break;
            case 2:
                FirebaseAnalytics.LogEvent("Gift_Day3", "parameter", 0);
                ItemManager.numSuper += (2 * x2GiftVip9);
                ItemManager.Instance.UpdateNumSuper(false);
                UIRewardAll.instance.ShowItem(new int[] { 4 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 3:
                FirebaseAnalytics.LogEvent("Gift_Day4", "parameter", 0);
                GoldInapp.Instance.UpdateCrystal(x2GiftVip9, CollectCrystal.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 2 }, new int[] { x2GiftVip9 });
                break;
            case 4:
                FirebaseAnalytics.LogEvent("Gift_Day5", "parameter", 0);
                // Spaceship rewards on days 5, 8, 12, 17, 20, 23 and 26 change only the
                // NumSpaceshipN value in PlayerPrefs, with no ItemManager refresh.
                PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + (2 * x2GiftVip9));
                UIRewardAll.instance.ShowItem(new int[] { 10 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 5:
                FirebaseAnalytics.LogEvent("Gift_Day6", "parameter", 0);
                ItemManager.numShield += x2GiftVip9;
                ItemManager.Instance.UpdateNumShield(false);
                UIRewardAll.instance.ShowItem(new int[] { 5 }, new int[] { x2GiftVip9 });
                break;
            case 6:
                FirebaseAnalytics.LogEvent("Gift_Day7", "parameter", 0);
                GoldInapp.Instance.UpdateCrystal(2 * x2GiftVip9, CollectCrystal.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 2 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 7:
                {
                    FirebaseAnalytics.LogEvent("Gift_Day8", "parameter", 0);
                    PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + (2 * x2GiftVip9));
                    UIRewardAll.instance.ShowItem(new int[] { 11 }, new int[] { (2 * x2GiftVip9) });
                    break;
                }
            case 8:
                FirebaseAnalytics.LogEvent("Gift_Day9", "parameter", 0);
                GoldInapp.Instance.UpdateGold(2000 * x2GiftVip9, CollectGold.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 1 }, new int[] { 2000 * x2GiftVip9 });
                break;
            case 9:
                FirebaseAnalytics.LogEvent("Gift_Day10", "parameter", 0);
                ItemManager.numBoom += x2GiftVip9;
                ItemManager.Instance.UpdateNumBoom(false);
                UIRewardAll.instance.ShowItem(new int[] { 7 }, new int[] { x2GiftVip9 });
                break;
            case 10:
                ItemManager.numLife += x2GiftVip9;
                ItemManager.Instance.UpdateNumLife(false);
                UIRewardAll.instance.ShowItem(new int[] { 6 }, new int[] { x2GiftVip9 });
                break;
            case 11:
                PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + (2 * x2GiftVip9));
                UIRewardAll.instance.ShowItem(new int[] { 12 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 12:
                ItemManager.numSuper += (3 * x2GiftVip9);
                ItemManager.Instance.UpdateNumSuper(false);
                UIRewardAll.instance.ShowItem(new int[] { 4 }, new int[] { (3 * x2GiftVip9) });
                break;
            case 13:
                GoldInapp.Instance.UpdateCrystal(2 * x2GiftVip9, CollectCrystal.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 2 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 14:
                ItemManager.numShield += (2 * x2GiftVip9);
                ItemManager.Instance.UpdateNumShield(false);
                UIRewardAll.instance.ShowItem(new int[] { 5 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 15:
                GoldInapp.Instance.UpdateGold(3000 * x2GiftVip9, CollectGold.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 1 }, new int[] { 3000 * x2GiftVip9 });
                break;
            case 16:
                PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + (2 * x2GiftVip9));
                UIRewardAll.instance.ShowItem(new int[] { 13 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 17:
                ItemManager.numBoom += (2 * x2GiftVip9);
                ItemManager.Instance.UpdateNumBoom(false);
                UIRewardAll.instance.ShowItem(new int[] { 7 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 18:
                ItemManager.numLife += (2 * x2GiftVip9);
                ItemManager.Instance.UpdateNumLife(false);
                UIRewardAll.instance.ShowItem(new int[] { 6 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 19:
                PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) + (2 * x2GiftVip9));
                UIRewardAll.instance.ShowItem(new int[] { 14 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 20:
                GoldInapp.Instance.UpdateCrystal(3 * x2GiftVip9, CollectCrystal.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 2 }, new int[] { (3 * x2GiftVip9) });
                break;
            case 21:
                ItemManager.Instance.AddNormalChest(2 * x2GiftVip9, CollectChest.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 24 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 22:
                PlayerPrefs.SetInt("NumSpaceship9", PlayerPrefs.GetInt("NumSpaceship9", 0) + (2 * x2GiftVip9));
                UIRewardAll.instance.ShowItem(new int[] { 15 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 23:
                GoldInapp.Instance.UpdateGold(5000 * x2GiftVip9, CollectGold.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 1 }, new int[] { 5000 * x2GiftVip9 });
                break;
            case 24:
                GoldInapp.Instance.UpdateCrystal(4 * x2GiftVip9, CollectCrystal.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 2 }, new int[] { (4 * x2GiftVip9) });
                break;
            case 25:
                PlayerPrefs.SetInt("NumSpaceship10", PlayerPrefs.GetInt("NumSpaceship10", 0) + (2 * x2GiftVip9));
                UIRewardAll.instance.ShowItem(new int[] { 16 }, new int[] { (2 * x2GiftVip9) });
                break;
            case 26:
                ItemManager.Instance.AddEpicChest(2 * x2GiftVip9, CollectChest.DailyGift);
                UIRewardAll.instance.ShowItem(new int[] { 25 }, new int[] { (2 * x2GiftVip9) });
                break;
            // Day 28 grants a single prize with its own panel instead of UIRewardAll. The prize is
            // the first of skin, slow-enemy card, slow-bullet card or bomb-damage card whose flag
            // is unset; if all are set, it gives 10 crystals, or 20 above VIP 8. Only the crystal
            // prize uses the multiplier.
            case 27:
                if (PlayerPrefs.GetInt("Skin11", 0) == 0 && PlayerPrefs.GetInt("Skin12", 0) == 0 && PlayerPrefs.GetInt("Skin13", 0) == 0)
                {
                    PlayerPrefs.SetInt("Skin11", 1);
                    // Hides the generic icon so the dedicated reward object shows in its place.
                    iconReward.gameObject.SetActive(false);
                    rewardSkinShip1.SetActive(true);
                    SetTextReward("Pulse Blast Gain");
                }
                else
                {
                    if (PlayerPrefs.GetInt("CardSnowEnemy", 0) < 1)
                    {
                        PlayerPrefs.SetInt("CardSnowEnemy", 1);
                        iconReward.gameObject.SetActive(false);
                        rewardCardSlowEnemy.SetActive(true);
                        SetTextReward(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_slowdown_bronze));
                    }
                    else if (PlayerPrefs.GetInt("CardSnowBullet", 0) < 1)
                    {
                        PlayerPrefs.SetInt("CardSnowBullet", 1);
                        iconReward.gameObject.SetActive(false);
                        rewardCardSlowBullet.SetActive(true);
                        SetTextReward(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_bullet_slow_bronze));
                    }
                    else if (PlayerPrefs.GetInt("CardBombDamage", 0) < 1)
                    {
                        PlayerPrefs.SetInt("CardBombDamage", 1);
                        iconReward.gameObject.SetActive(false);
                        rewardCardBombDamage.SetActive(true);
                        SetTextReward(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_bombDamage_bronze));
                    }
                    else
                    {
                        GoldInapp.Instance.UpdateCrystal(10 * x2GiftVip9, CollectCrystal.DailyGift);
                        iconReward.sprite = listSprReward[3];
                        SetTextReward(10 * x2GiftVip9);
                    }
                }
                // Started here because the dayReturn < 28 check below skips the normal hide on day
                // 28. The popup therefore stays open until WaitHide closes it.
                StartCoroutine(WaitHide());
                break;
            default:
                break;
        }

        // Days 1-27 hide at once. Any dayReturn of 28 or more skips this hide.
        if (HomeController.dayReturn < 28)
        {
            Hide(delegate
            {
                // Once Pass3Days is set, the sale pack opens. Before that, the player is offered
                // the next start pack.
                if (PlayerPrefs.GetInt("Pass3Days", 0) == 1)
                {
                    HomeController.Instance.ActiveSalePack();
                    FirebaseAnalytics.LogEvent("DailyGift", "Value", HomeController.dayReturn);
                }
                else
                {
                    // If the StartPack key for numberSku + 1 is already 1, the pack index moves
                    // forward by one step only. For example, current 2 with StartPack3 set becomes
                    // 3. A value of 6 or more falls back to the sale pack.
                    int numberSku = ItemManager.Instance.GetCurrentStartPack();
                    if (PlayerPrefs.GetInt("StartPack" + (numberSku + 1).ToString()) == 1)
                    {
                        ItemManager.Instance.SetCurrentStartPack();
                        numberSku++;
                    }
                    if (numberSku >= 6)
                    {
                        HomeController.Instance.ActiveSalePack();
                        FirebaseAnalytics.LogEvent("DailyGift", "Value", HomeController.dayReturn);
                    }
                    else
                    {
                        SingletonPopup<UIRecommendStartpack>.Instance.Show(numberSku);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Shows the day-28 prize panel for 2.5 seconds, waits 0.2 seconds, then hides and opens the
    /// sale pack. By day 28, Pass3Days is always set, so this matches the other days' route.
    /// </summary>
    private IEnumerator WaitHide()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY, false);
        panelReward.SetActive(true);
        // Resizes the icon after its sprite may have been replaced by the crystal sprite.
        iconReward.SetNativeSize();
        yield return new WaitForSeconds(2.5f);
        panelReward.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Hide(() =>
        {
            HomeController.Instance.ActiveSalePack();
            FirebaseAnalytics.LogEvent("DailyGift", "Value", HomeController.dayReturn);
        });
    }

    /// <summary>
    /// Both overloads start with the localized "msg_" text. The int form appends " x" and the
    /// amount, for example " x20"; the string form appends a space and the prize name.
    /// </summary>
    private void SetTextReward(int value)
    {
        txtReward.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_")
            + " x" + value.ToString();
    }


    private void SetTextReward(string strValue)
    {
        txtReward.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_")
            + " " + strValue.ToString();
    }
}
