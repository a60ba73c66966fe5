/*
 * Runs the lucky-spin popup: a count of spin turns, stored in PlayerPrefs under "NumSpin", goes up
 * through a gold purchase, a timed free claim or a rewarded video, and goes down in ClickSpin.
 * ClickSpin picks a weighted reward, rotates bgSpin with DOTween, and EndRotate grants the reward
 * when the tween completes. Start wires the buttons and restores button sprites from the
 * "ClaimVideo" and "CheckFree" flags. Update runs every frame: it drives the notice objects,
 * formats the free-spin countdown and resets those flags once ItemManager.secFreeSpin reaches
 * zero. HomeController.isSpinning stays set for the length of a rotation so ClickClose cannot hide
 * the popup mid-spin.
 */
using DG.Tweening;
using Firebase.Analytics;
using JsonFx.Json;
using Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class SpinController : SingletonPopup<SpinController>
{
    public GameObject panelSpin, panelChest;
    public Button btnTabSpin, btnTabChest;
    public Sprite sprTabEnable, sprTabDisable;



    public Transform spinTrans;
    public Transform bgSpin;

    public Button btnClose;
    public Button btnSpin;
    public Text txtNumSpin;
    public Button btnGoldSpin;
    public Button btnFreeSpin;
    public Button btnVideoAds;

    public Sprite sprDisableFree;
        public Sprite sprEnableFree;
        public Sprite sprDisableVideo;
        public Sprite sprEnableVideo;
    public Text coutDownFree;
    public Text txtFree;

    public Animator animIconSpin;

    /// <summary>
    /// Spin turns owned; every change is written back to PlayerPrefs "NumSpin" and shown in
    /// txtNumSpin as "x" followed by the count.
    /// </summary>
    public int numSpin;
    bool checkAds;
    
    /// <summary>
    /// Reward index from 1 to 14, chosen in ClickSpin and read by EndRotate after the tween, so it
    /// must not change between the two.
    /// </summary>
    int indexQuay = 0;
    bool isRunTime;

    public GameObject noticeSpin;
    public GameObject noticeChest;

    /// <summary>
    /// Chest deadlines and remaining times, recomputed from PlayerPrefs on every Update call.
    /// </summary>
    private DateTime _S_time_remaing_NormalChest;
    private DateTime _S_time_remaing_EpicChest;
    private TimeSpan countDownNormal;
    private TimeSpan countDownEpic;

    void Start()
    {
        btnTabSpin.onClick.AddListener(ClickTabSpin);
        btnTabChest.onClick.AddListener(ClickTabChest);

        numSpin = PlayerPrefs.GetInt("NumSpin", 0);
        txtNumSpin.text = "x" + numSpin;

        btnVideoAds.onClick.AddListener(delegate
        {
            ClickVideoAds();
        });
        btnFreeSpin.onClick.AddListener(delegate
        {
            ClickFree();
        });
        btnGoldSpin.onClick.AddListener(delegate
        {
            ClickGold();
        });
        btnClose.onClick.AddListener(delegate
        {
            ClickClose();
        });
        btnSpin.onClick.AddListener(delegate
        {
            ClickSpin();
        });

        // The label mirrors the price charged in ClickGold, 2000 for vip above 4 and otherwise
        // 2500, so the two must change together.
        if (ItemManager.vip > 4)
        {
            btnGoldSpin.transform.GetComponentInChildren<Text>().text = "2000";
        }
        else
        {
            btnGoldSpin.transform.GetComponentInChildren<Text>().text = "2500";
        }

        // Preloads a rewarded video from the ad network selected by ItemManager.typeAds so that
        // ClickVideoAds can show one later; any other value loads nothing.
        if (ItemManager.typeAds == ItemManager.TypeAds.IRONSOURCE)
        {
            IronSourceManager.Instance.LoadVideoAds();
        }
        else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
        {
            AdmobManager.Instance.RequestRewardBasedVideo();
        }

        spinTrans.localScale = Vector3.one;
        // Pulses spinTrans between full size and 0.7 in one-second yoyo halves over 1000 loops;
        // the spin rotation itself acts on bgSpin, so the two tweens do not collide.
        spinTrans.DOScale(new Vector3(0.7f, 0.7f, 0), 1).SetLoops(1000, LoopType.Yoyo).SetEase(Ease.InOutQuad);

        txtFree.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_free);

        // ClaimVideo 0 means the video reward may still be claimed, so the button starts with the
        // enabled sprite.
        if (PlayerPrefs.GetInt("ClaimVideo", 0) == 0) // Neu chua nhan thuong
        {
            btnVideoAds.GetComponent<Image>().sprite = sprEnableVideo;
        }
        else
        {
            btnVideoAds.GetComponent<Image>().sprite = sprDisableVideo;
        }


        // CheckFree defaults to 1 here, so a first launch shows the free spin as available with
        // the countdown hidden.
        if (PlayerPrefs.GetInt("CheckFree", 1) == 1)
        {
            btnFreeSpin.GetComponent<Image>().sprite = sprEnableFree;
            coutDownFree.gameObject.SetActive(false);
        }
        else
        {
            btnFreeSpin.GetComponent<Image>().sprite = sprDisableFree;
            coutDownFree.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The two tab handlers mirror each other: each swaps the tab sprites and leaves only its own
    /// panel active.
    /// </summary>
    void ClickTabSpin()
    {
        btnTabSpin.GetComponent<Image>().sprite = sprTabEnable;
        btnTabChest.GetComponent<Image>().sprite = sprTabDisable;

        panelSpin.SetActive(true);
        panelChest.SetActive(false);
    }
    void ClickTabChest()
    {
        btnTabSpin.GetComponent<Image>().sprite = sprTabDisable;
        btnTabChest.GetComponent<Image>().sprite = sprTabEnable;

        panelSpin.SetActive(false);
        panelChest.SetActive(true);
    }

    public void Show()
    {
        base.Show(true);
    }

    void Update()
    {
        // With no stored deadline, the default is the current time, so the remaining span comes
        // out as zero or a hair below it and the chest counts as ready.
        _S_time_remaing_NormalChest = ReadTimestamp("CountDownNormalChest", UnbiasedTime.Instance.Now().AddSeconds(0f));
        countDownNormal = _S_time_remaing_NormalChest - UnbiasedTime.Instance.Now();

        _S_time_remaing_EpicChest = ReadTimestamp("CountDownEpicChest", UnbiasedTime.Instance.Now().AddSeconds(0f));
        countDownEpic = _S_time_remaing_EpicChest - UnbiasedTime.Instance.Now();

        // The chest notice shows when either chest type has an elapsed timer and at least one
        // chest in stock.
        if ((countDownNormal.TotalSeconds <= 0 && Singleton<ItemManager>.Instance.GetNormalChest() > 0) || (countDownEpic.TotalSeconds <= 0 && Singleton<ItemManager>.Instance.GetEpicChest() > 0))
        {
            noticeChest.SetActive(true);
        }
        else
        {
            noticeChest.SetActive(false);
        }


        // The spin notice shows whenever no free-spin cooldown is running.
        if (Singleton<ItemManager>.Instance.secFreeSpin > 0)
        {
            noticeSpin.SetActive(false);
        }
        else
        {
            noticeSpin.SetActive(true);
        }



        // ClickFree sets IsCountSpin to 1 and the branch below clears it once the cooldown has run
        // out, so the countdown is formatted only while a cooldown is active.
        if (PlayerPrefs.GetInt("IsCountSpin", 0) == 1)
        {
            if (Singleton<ItemManager>.Instance.secFreeSpin > 0)
            {

                // Splits the seconds into minutes and seconds and pads each part below ten with a
                // zero: 754 gives "12:34", 125 gives "02:05" and 61 gives "01:01".
                if (Singleton<ItemManager>.Instance.secFreeSpin / 60 >= 10)
                {
                    if (Singleton<ItemManager>.Instance.secFreeSpin % 60 >= 10)
                    {
                        coutDownFree.text = (Singleton<ItemManager>.Instance.secFreeSpin / 60) + ":" + (Singleton<ItemManager>.Instance.secFreeSpin % 60);
                    }
                    else
                    {
                        coutDownFree.text = (Singleton<ItemManager>.Instance.secFreeSpin / 60) + ":0" + (Singleton<ItemManager>.Instance.secFreeSpin % 60);
                    }
                }
                else
                {
                    if (Singleton<ItemManager>.Instance.secFreeSpin % 60 >= 10)
                    {
                        coutDownFree.text = "0" + Singleton<ItemManager>.Instance.secFreeSpin / 60 + ":" + Singleton<ItemManager>.Instance.secFreeSpin % 60;
                    }
                    else
                    {
                        coutDownFree.text = "0" + Singleton<ItemManager>.Instance.secFreeSpin / 60 + ":0" + Singleton<ItemManager>.Instance.secFreeSpin % 60;
                    }
                }

                // ClickFree writes 0 when a cooldown starts, so the free button shows the disabled
                // sprite while the timer runs.
                if (PlayerPrefs.GetInt("CheckFree", 0) == 0)
                {
                    btnFreeSpin.GetComponent<Image>().sprite = sprDisableFree;
                }
                else
                {
                    btnFreeSpin.GetComponent<Image>().sprite = sprEnableFree;
                }
            }
            else
            {
                // Cooldown over: hides the timer, makes both the free claim and the video claim
                // available again, and clears IsCountSpin so this reset happens once rather than
                // every frame.
                coutDownFree.gameObject.SetActive(false);

                PlayerPrefs.SetInt("CheckFree", 1);
                btnFreeSpin.GetComponent<Image>().sprite = sprEnableFree;

                PlayerPrefs.SetInt("ClaimVideo", 0);
                btnVideoAds.GetComponent<Image>().sprite = sprEnableVideo;

                PlayerPrefs.SetInt("IsCountSpin", 0);
            }
        }
    }

    void ClickGold()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        int spendSpin = 2500;
        if (ItemManager.vip > 4)
        {
            spendSpin = 2000;
        }
        // Gold is deducted only after CheckGold succeeds; otherwise a confirm dialog is shown
        // whose accept action opens DialogInapp.
        if (Singleton<GoldInapp>.Instance.CheckGold(spendSpin))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-spendSpin, SpendGold.Spin);

            numSpin++;
            PlayerPrefs.SetInt("NumSpin", numSpin);
            txtNumSpin.text = "x" + numSpin;



            ShowAnimIconSpin();
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
            {
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
            }, null);
        }
    }
    void ShowAnimIconSpin()
    {
        animIconSpin.SetTrigger("StartScale");
    }
    void ClickVideoAds()
    {
        // Acts only while ClaimVideo is 0; otherwise the click does nothing.
        if (PlayerPrefs.GetInt("ClaimVideo", 0) == 0) // Neu chua nhan thuong
        {
            if (ItemManager.typeAds == ItemManager.TypeAds.IRONSOURCE)
            {
                // FreeSpinDone() only creates the iterator here; none of its body runs until the
                // ad manager iterates it, so the turn is granted through the manager and not by
                // this click.
                IronSourceManager.Instance.AddAction(FreeSpinDone());
                IronSourceManager.Instance.ShowVideoAds();
            }
            else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
            {
                AdmobManager.Instance.AddAction(FreeSpinDone());
                AdmobManager.Instance.ShowVideo();
            }
        }
    }
    void ClickFree()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // Works only when no cooldown is running, meaning secFreeSpin is zero or negative.
        if (Singleton<ItemManager>.Instance.secFreeSpin <= 0)
        {
            // The cooldown is 30 minutes (1800 s) for vip above 1 and 60 minutes (3600 s)
            // otherwise.
            if (ItemManager.vip > 1)
            {
                Singleton<ItemManager>.Instance.secFreeSpin = 30 * 60;
            }
            else
            {
                Singleton<ItemManager>.Instance.secFreeSpin = 60 * 60;
            }
            // Turns on the countdown display and the end-of-cooldown reset in Update.
            PlayerPrefs.SetInt("IsCountSpin", 1);

            numSpin++;
            PlayerPrefs.SetInt("NumSpin", numSpin);
            txtNumSpin.text = "x" + numSpin;

            ShowAnimIconSpin();

            PlayerPrefs.SetInt("CheckFree", 0);
            coutDownFree.gameObject.SetActive(true);
        }
    }
    void ClickClose()
    {
        // Closing is refused while the wheel turns; ClickSpin sets isSpinning and EndRotate clears
        // it.
        if (Singleton<HomeController>.Instance.isSpinning)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide();
    }

    IEnumerator FreeSpinDone()
    {
        // Yields once before the reward is granted.
        yield return new WaitForSeconds(0f);
        Singleton<AnalysticManager>.Instance.VideoWatching("FreeSpin");
        btnVideoAds.GetComponent<Image>().sprite = sprEnableVideo;

        PlayerPrefs.SetInt("ClaimVideo", 0);

        numSpin++;
        PlayerPrefs.SetInt("NumSpin", numSpin);
        txtNumSpin.text = "x" + numSpin;

        ShowAnimIconSpin();
    }
    
    public void ClickSpin()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // With no turns left, only the out-of-turn message is shown, and nothing is counted or
        // spent.
        if (numSpin < 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_out_of_turn), null, null);
            return;
        }

        AchivermentManager.timesRollLuckySpin++;
        Singleton<AchivermentManager>.Instance.UpdateData();

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_SPIN, false);
        numSpin--;
        PlayerPrefs.SetInt("NumSpin", numSpin);
        txtNumSpin.text = "x" + numSpin;
        // Keeping the spin button hidden until EndRotate stops a second spin from starting while
        // indexQuay is still pending.
        btnSpin.gameObject.SetActive(false);

        // Weighted draw over 0 to 321, since the integer Range excludes its upper bound. Each
        // branch's width is its weight out of 322: index 1 gets 10, 2 gets 15, 3 gets 6, 4 and 5
        // get 12 each, 6 gets 20, 7 gets 30, 8 gets 60, 9 gets 20, 10 gets 60, 11 gets 15, 12 gets
        // 30, 13 gets 12 and 14 gets 20. For example, a draw of 170 falls in 165 to 184 and
        // selects index 9. Adding an entry means widening the range and the last bound together.
        int random = UnityEngine.Random.Range(0, 322);
        if (random < 10)
        {
            indexQuay = 1;
        }
        else if (random < 25)
        {
            indexQuay = 2;
        }
        else if (random < 31)
        {
            indexQuay = 3;
        }
        else if (random < 43)
        {
            indexQuay = 4;
        }
        else if (random < 55)
        {
            indexQuay = 5;
        }
        else if (random < 75)
        {
            indexQuay = 6;
        }
        else if (random < 105)
        {
            indexQuay = 7;
        }
        else if (random < 165)
        {
            indexQuay = 8;
        }
        else if (random < 185)
        {
            indexQuay = 9;
        }
        else if (random < 245)
        {
            indexQuay = 10;
        }
        else if (random < 260)
        {
            indexQuay = 11;
        }
        else if (random < 290)
        {
            indexQuay = 12;
        }
        else if (random < 302)
        {
            indexQuay = 13;
        }
        else if (random < 322)
        {
            indexQuay = 14;
        }

        // Neighbouring indices sit 25.714 degrees apart, about 360/14. The target subtracts 4 or 5
        // whole turns, because Range(4, 6) returns 4 or 5, and FastBeyond360 keeps those turns
        // instead of taking the shortest path. Index 3 with 4 turns targets 51.428 - 1440 =
        // -1388.572 degrees over 5 seconds, easing out.
        bgSpin.DORotate(new Vector3(0, 0, (indexQuay - 1) * 25.714f - 360 * UnityEngine.Random.Range(4, 6)), 5f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic)
        .OnComplete(EndRotate);

        // Set once the tween has started; EndRotate clears it from the tween's OnComplete.
        Singleton<HomeController>.Instance.isSpinning = true;
    }
    /// <summary>
    /// Runs from the wheel tween's OnComplete: it counts the spin for the daily quest and
    /// analytics, applies the reward selected by indexQuay and shows the spin button again.
    /// </summary>
    public void EndRotate()
    {
        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 17);

        Singleton<HomeController>.Instance.isSpinning = false;
        Singleton<AnalysticManager>.Instance.Spin(indexQuay);

        Singleton<SoundManager>.Instance.StopSoundUI();
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS, false);
        string noticeSpin = LocalizationManager.Instance.GetLocalizedValue("msg_") + " x1";
        // Each case pays one reward. The gold amounts 10000, 3000, 1000 and 5000 go through
        // GoldInapp. Item counters in ItemManager rise by one, followed by their matching Update
        // call. Spaceship counts are raised directly in the PlayerPrefs keys "NumSpaceship4" to
        // "NumSpaceship8". UIRewardAll then shows what was given.
        switch (indexQuay)
        {
            case 1:
                PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) + 1);
                UIRewardAll.instance.ShowItem(new int[] { 14 }, new int[] { 1 });
                break;
            case 2:
                ItemManager.numBoom++;
                Singleton<ItemManager>.Instance.UpdateNumBoom(false);
                UIRewardAll.instance.ShowItem(new int[] { 7 }, new int[] { 1 });
                break;
            case 3:
                Singleton<GoldInapp>.Instance.UpdateGold(10000, CollectGold.Spin);
                noticeSpin = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 10000";
                UIRewardAll.instance.ShowGold(10000);
                break;
            case 4:
                ItemManager.numLife++;
                Singleton<ItemManager>.Instance.UpdateNumLife(false);
                UIRewardAll.instance.ShowItem(new int[] { 6 }, new int[] { 1 });
                break;
            case 5:
                PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
                UIRewardAll.instance.ShowItem(new int[] { 13 }, new int[] { 1 });
                break;
            case 6:
                Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.Spin);
                noticeSpin = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 3000";
                UIRewardAll.instance.ShowGold(3000);
                break;
            case 7:
                PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
                UIRewardAll.instance.ShowItem(new int[] { 10 }, new int[] { 1 });
                break;
            case 8:
                ItemManager.numPower++;
                Singleton<ItemManager>.Instance.UpdateNumPower(false);
                UIRewardAll.instance.ShowItem(new int[] { 3 }, new int[] { 1 });
                break;
            case 9:
                PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
                UIRewardAll.instance.ShowItem(new int[] { 11 }, new int[] { 1 });
                break;
            case 10:
                Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.Spin);
                noticeSpin = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 1000";
                UIRewardAll.instance.ShowGold(1000);
                break;
            case 11:
                PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
                UIRewardAll.instance.ShowItem(new int[] { 12 }, new int[] { 1 });
                break;
            case 12:
                ItemManager.numSuper++;
                Singleton<ItemManager>.Instance.UpdateNumSuper(false);
                UIRewardAll.instance.ShowItem(new int[] { 4 }, new int[] { 1 });
                break;
            case 13:
                Singleton<GoldInapp>.Instance.UpdateGold(5000, CollectGold.Spin);
                noticeSpin = LocalizationManager.Instance.GetLocalizedValue("msg_") + " 5000";
                UIRewardAll.instance.ShowGold(5000);
                break;
            case 14:
                ItemManager.numShield++;
                Singleton<ItemManager>.Instance.UpdateNumShield(false);
                UIRewardAll.instance.ShowItem(new int[] { 5 }, new int[] { 1 });
                break;
            default:
                break;
        }

        // The button comes back only here, so the wheel cannot be spun again until the reward has
        // been applied.
        btnSpin.gameObject.SetActive(true);
    }
    /// <summary>
    /// Stored timestamps are DateTime.ToBinary values saved as strings; the "0" default returns
    /// defaultValue, and a string that is not an integer makes Convert.ToInt64 throw a
    /// FormatException.
    /// </summary>
    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long val = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (val != 0)
            return DateTime.FromBinary(val);
        else
            return defaultValue;
    }

    /// <summary>
    /// Counterpart of ReadTimestamp: stores the binary form as a decimal string so that FromBinary
    /// can restore it.
    /// </summary>
    private void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}
