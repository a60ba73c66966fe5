/*
 * Runs the chest screen: players buy normal or epic chests with crystals, open one, and then wait
 * out a per-type cooldown before opening another. Opening saves the cooldown end in PlayerPrefs,
 * so Start can restore a running timer, and Update counts each timer down and re-enables its open
 * button when it ends. WaitShowItem reveals the rewards slot by slot, three for a normal chest and
 * five for an epic one, calling RandomSlotChest to grant each reward and pick its sprite.
 * CheckStateOpen refreshes the buttons and counters after changes, and ClickClose resets the
 * reveal once its last slot is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIChestController : MonoBehaviour
{
    /// <summary>
    /// Crystal price of one chest. costNormal (10) is also the value below which Update pads a time
    /// field with a leading zero.
    /// </summary>
    const int costNormal = 10;
    const int costEpic = 25;
    //các button tương ứng
    public Button btnOpenNormal, btnOpenEpic, btnBuyNormal, btnBuyEpic;
    //text hiển thị số chest
    public Text txtNumberNormal, txtNumberEpic;
    //xóa các ô hiển thị frame item nhận đươc
    public Button btnCloseItem;
    //sprite chuyển qua button enable
    public Sprite sprEnable;
    //time count down
    public Text txtTimeNormal, txtTimeEpic;
    public GameObject timeNormal, timeEpic;
    //text number piece
    public Text txtPiece;
    //animation trạng thái nhận đươc piece
    public Animator animPiece;
    //frame hiển thị nhận đươc item
    public GameObject dialogItemNormal, dialogItemEpic;
    /// <summary>
    /// Cooldown end times, saved in PlayerPrefs as DateTime.ToBinary strings under
    /// CountDownEpicChest and CountDownNormalChest. countDownEpic and countDownNormal hold the time
    /// left until them.
    /// </summary>
    private DateTime _S_time_remaing_EpicChest;
    private DateTime _S_time_remaing_NormalChest;
    private TimeSpan countDownEpic, countDownNormal;
    /// <summary>
    /// True while a cooldown is ticking. Update counts down only while it is set, and
    /// CheckStateOpen keeps the matching open button disabled.
    /// </summary>
    public bool startCountNormal, startCountEpic;
    //danh sách item nhận đươc
    public List<UIItemChest> listItemNormal, listItemEpic;
    //danh sách sprite đươc hiển thị khi nhận item
    public List<Sprite> listSprItem;
    /// <summary>
    /// randomItem is the listSprItem index returned by RandomSlotChest, and numberItem is the
    /// amount it granted, shown under the slot.
    /// </summary>
    private int randomItem;
    private WaitForSeconds timeWait;
    /// <summary>
    /// 1-based index of the slot being revealed. Both chest types share it, and only ClickClose
    /// resets it to 1.
    /// </summary>
    private int countItem = 1;
    /// <summary>
    /// Set once the last slot is revealed. Until then ClickClose returns at once, so a reveal can't
    /// be dismissed halfway.
    /// </summary>
    private bool isClose;
    private int numberItem;
    /// <summary>
    /// Cooldown length in hours: 1, or 0.5 (30 minutes) when the Legendary_Subscription flag is 1.
    /// </summary>
    private float timeCountDownOpenChest = 1f;
    private bool isPiece;

    private void Start()
    {
        if (PlayerPrefs.GetInt("Legendary_Subscription") == 1)
        {
            timeCountDownOpenChest = 0.5f;
        }
        btnOpenNormal.onClick.AddListener(() => { ClickOpenNormal(); });
        btnOpenEpic.onClick.AddListener(() => { ClickOpenEpic(); });
        btnBuyNormal.onClick.AddListener(() => { ClickBuyNormal(); });
        btnBuyEpic.onClick.AddListener(() => { ClickBuyEpic(); });
        btnCloseItem.onClick.AddListener(ClickClose);

        // Reads the saved end times. A key that was never written yields Now, so its countdown is
        // about zero and that timer stays off.
        UpdateTime();

        if (countDownEpic.TotalSeconds > 0)
        {
            timeEpic.SetActive(true);
            startCountEpic = true;
        }
        else
        {
            timeEpic.SetActive(false);
        }

        if (countDownNormal.TotalSeconds > 0)
        {
            timeNormal.SetActive(true);
            startCountNormal = true;
        }
        else
        {
            timeNormal.SetActive(false);
        }

        // A cached one-second wait, reused by WaitShowItem and ShowAnimGetPiece.
        timeWait = new WaitForSeconds(1f);
        CheckStateOpen();

        StartCoroutine(WaitOffAnim());
    }

    private void UpdateTime()
    {
        // AddSeconds(0) leaves Now unchanged, so the default is the current time.
        _S_time_remaing_NormalChest =
            ReadTimestamp("CountDownNormalChest", UnbiasedTime.Instance.Now().AddSeconds(0));

        countDownNormal = (_S_time_remaing_NormalChest - UnbiasedTime.Instance.Now());

        _S_time_remaing_EpicChest =
            ReadTimestamp("CountDownEpicChest", UnbiasedTime.Instance.Now().AddSeconds(0));

        countDownEpic = (_S_time_remaing_EpicChest - UnbiasedTime.Instance.Now());
    }

    // Update is called once per frame
    void Update()
    {
        if (startCountNormal)
        {
            if (countDownNormal.TotalSeconds > 0)
            {
                // The remaining time is refreshed only inside this branch, so the else branch runs
                // on the frame after it reaches zero or below.
                countDownNormal = (_S_time_remaing_NormalChest - UnbiasedTime.Instance.Now());
                string Hours = countDownNormal.Hours.ToString();
                // Pads each field to two digits: an Hours value of 7 becomes "07", while 12 stays
                // "12".
                if (countDownNormal.Hours < costNormal)
                {
                    Hours = "0" + countDownNormal.Hours;
                }
                string Minutes = countDownNormal.Minutes.ToString();
                if (countDownNormal.Minutes < costNormal)
                {
                    Minutes = "0" + countDownNormal.Minutes;
                }
                string Seconds = countDownNormal.Seconds.ToString();
                if (countDownNormal.Seconds < costNormal)
                {
                    Seconds = "0" + countDownNormal.Seconds;
                }

                txtTimeNormal.text = string.Format("{0}:{1}:{2}", Hours, Minutes,
                    Seconds);
            }
            else
            {
                // When the cooldown is over, the open button comes back only if a chest is left.
                // The timer then stops and its display hides.
                if (Singleton<ItemManager>.Instance.GetNormalChest() > 0)
                {
                    btnOpenNormal.interactable = true;
                    btnOpenNormal.GetComponent<Image>().sprite = sprEnable;
                }
                startCountNormal = false;
                timeNormal.SetActive(false);
            }
        }
        if (startCountEpic)
        {
            if (countDownEpic.TotalSeconds > 0)
            {
                countDownEpic = (_S_time_remaing_EpicChest - UnbiasedTime.Instance.Now());
                string Hours = countDownEpic.Hours.ToString();
                if (countDownEpic.Hours < costNormal)
                {
                    Hours = "0" + countDownEpic.Hours;
                }
                string Minutes = countDownEpic.Minutes.ToString();
                if (countDownEpic.Minutes < costNormal)
                {
                    Minutes = "0" + countDownEpic.Minutes;
                }
                string Seconds = countDownEpic.Seconds.ToString();
                if (countDownEpic.Seconds < costNormal)
                {
                    Seconds = "0" + countDownEpic.Seconds;
                }
                txtTimeEpic.text = string.Format("{0}:{1}:{2}", Hours, Minutes,
                    Seconds);
            }
            else
            {
                if (Singleton<ItemManager>.Instance.GetEpicChest() > 0)
                {
                    btnOpenEpic.interactable = true;
                    btnOpenEpic.GetComponent<Image>().sprite = sprEnable;
                }
                startCountEpic = false;
                timeEpic.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Switches off this object's Animator 0.6 seconds after Start, leaving it in the pose it
    /// reached.
    /// </summary>
    IEnumerator WaitOffAnim()
    {
        yield return new WaitForSeconds(0.6f);
        gameObject.GetComponent<Animator>().enabled = false;
    }
    
    /// <summary>
    /// Resets the slots of whichever dialog is showing (3 normal or 5 epic). It also hides the
    /// close button and clears HomeController.isOpenChest, which WaitShowItem set.
    /// </summary>
    private void ClickClose()
    {
        if (!isClose) return;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (dialogItemNormal.activeInHierarchy)
        {
            for (int i = 0; i < 3; i++)
            {
                listItemNormal[i].SetDefault();
            }
            dialogItemNormal.SetActive(false);
        }
        if (dialogItemEpic.activeInHierarchy)
        {
            for (int i = 0; i < 5; i++)
            {
                listItemEpic[i].SetDefault();
            }
            dialogItemEpic.SetActive(false);        
        }
        countItem = 1;
        btnCloseItem.gameObject.SetActive(false);
        Singleton<HomeController>.Instance.isOpenChest = false;
        isClose = false;
    }

    /// <summary>
    /// Sets and saves a new cooldown end, starts the timer, opens the reveal dialog and removes one
    /// chest. startCountNormal is set and the chest is removed before CheckStateOpen runs, so the
    /// open button disables and the count label drops by one. With a 1-hour cooldown the display
    /// counts down from just under 01:00:00.
    /// </summary>
    private void ClickOpenNormal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        _S_time_remaing_NormalChest = UnbiasedTime.Instance.Now().AddHours(timeCountDownOpenChest);
        WriteTimestamp("CountDownNormalChest", _S_time_remaing_NormalChest);
        UpdateTime();
        startCountNormal = true;
        timeNormal.SetActive(true);
        dialogItemNormal.SetActive(true);
        StartCoroutine(WaitShowItem(TypeChest.NormalChest));
        btnCloseItem.gameObject.SetActive(true);
        Singleton<ItemManager>.Instance.AddNormalChest(-1);
        Singleton<AnalysticManager>.Instance.ChestNormalOpen();
        CheckStateOpen();
    }

    /// <summary>
    /// Same flow as ClickOpenNormal for the epic chest, with its own key, timer and five-slot
    /// dialog.
    /// </summary>
    private void ClickOpenEpic()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        _S_time_remaing_EpicChest = UnbiasedTime.Instance.Now().AddHours(timeCountDownOpenChest);
        WriteTimestamp("CountDownEpicChest", _S_time_remaing_EpicChest);
        UpdateTime();
        startCountEpic = true;
        timeEpic.SetActive(true);
        dialogItemEpic.SetActive(true);
        StartCoroutine(WaitShowItem(TypeChest.EpicChest));
        btnCloseItem.gameObject.SetActive(true);
        Singleton<ItemManager>.Instance.AddEpicChest(-1);
        Singleton<AnalysticManager>.Instance.ChestEpicOpen();
        CheckStateOpen();
    }

    /// <summary>
    /// Checks the crystal balance saved under TotalCrystal. If it is at least 10, it spends 10,
    /// adds one normal chest, shows the reward popup for a quantity of 1 and refreshes the counts.
    /// Otherwise it shows a not-enough-crystal confirmation whose accept action opens the in-app
    /// purchase dialog.
    /// </summary>
    private void ClickBuyNormal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (PlayerPrefs.GetInt("TotalCrystal", 0) >= costNormal)
        {
            Singleton<GoldInapp>.Instance.UpdateCrystal(-costNormal, SpendCrystal.BuyChest);
            Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.Buy);
            UIRewardAll.instance.ShowItem(new int[] { 24 }, new int[]{1}, false, 0, null);
            CheckStateOpen();
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(
                TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal),
                () => { SingletonPopup<DialogInapp>.Instance.Show(3); }, null);
        }
    }

    /// <summary>
    /// Same as ClickBuyNormal at the epic price of 25 crystals.
    /// </summary>
    private void ClickBuyEpic()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (PlayerPrefs.GetInt("TotalCrystal", 0) >= costEpic)
        {
            Singleton<GoldInapp>.Instance.UpdateCrystal(-costEpic, SpendCrystal.BuyChest);
            Singleton<ItemManager>.Instance.AddEpicChest(1, CollectChest.Buy);
            UIRewardAll.instance.ShowItem(new[] { 25 }, new[] { 1 }, false, 0, null);
            CheckStateOpen();
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(
                TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal),
                () => { SingletonPopup<DialogInapp>.Instance.Show(3); }, null);
        }
    }

    /// <summary>
    /// An open button is usable only when at least one chest is owned and no cooldown is running.
    /// For example, 2 chests during a cooldown still leave it disabled. This method also rewrites
    /// the quantity labels and the piece count.
    /// </summary>
    private void CheckStateOpen()
    {
        if (Singleton<ItemManager>.Instance.GetNormalChest() > 0 && !startCountNormal)
        {
            btnOpenNormal.interactable = true;
            btnOpenNormal.GetComponent<Image>().sprite = sprEnable;
        }
        else
        {
            btnOpenNormal.interactable = false;
        }

        if (Singleton<ItemManager>.Instance.GetEpicChest() > 0 && !startCountEpic)
        {
            btnOpenEpic.interactable = true;
            btnOpenEpic.GetComponent<Image>().sprite = sprEnable;
        }
        else
        {
            btnOpenEpic.interactable = false;
        }

        txtNumberNormal.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_quantity")
                               + " " + Singleton<ItemManager>.Instance.GetNormalChest();
        txtNumberEpic.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_quantity")
                             + " " + Singleton<ItemManager>.Instance.GetEpicChest();
        txtPiece.text = Singleton<ItemManager>.Instance.GetPiece().ToString();
    }

    /// <summary>
    /// Reveals one slot per run and then starts itself again for the next slot, so it runs three
    /// times for a normal chest and five for an epic chest. The first slot waits an extra second.
    /// Each slot then rolls and grants its reward, waits another second, and shows the result.
    /// Amounts of 1000 or more (gold) print without a prefix; smaller ones print as x1, x2 and so
    /// on. After the last slot, isClose lets ClickClose work.
    /// </summary>
    IEnumerator WaitShowItem(TypeChest typeChest)
    {
        if (countItem == 1)
        {
            yield return timeWait;
        }

        numberItem = 0;

        Singleton<HomeController>.Instance.isOpenChest = true;

        if (typeChest == TypeChest.NormalChest)
        {
            // isPiece is reset before each roll because RandomSlotChest sets it only for piece
            // rewards, and SetInfo reads it to choose the border.
            isPiece = false;
            randomItem = RandomSlotChest(countItem);
            yield return timeWait;
            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
            listItemNormal[countItem - 1].anim.enabled = false;
            listItemNormal[countItem - 1].SetInfo(listSprItem[randomItem], isPiece);
            listItemNormal[countItem - 1].txtNumber.gameObject.SetActive(true);
            if (numberItem >= 1000)
            {
                listItemNormal[countItem - 1].txtNumber.text = numberItem.ToString();
            }
            else
            {
                listItemNormal[countItem - 1].txtNumber.text = "x" + numberItem.ToString();
            }

            countItem++;

            if (countItem <= 3)
            {
                StartCoroutine(WaitShowItem(TypeChest.NormalChest));
            }
            else
            {
                isClose = true;
            }
        }
        else if (typeChest == TypeChest.EpicChest)
        {
            isPiece = false;
            randomItem = RandomSlotChest(countItem);
            yield return timeWait;
            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
            listItemEpic[countItem - 1].anim.enabled = false;
            listItemEpic[countItem - 1].SetInfo(listSprItem[randomItem], isPiece);
            listItemEpic[countItem - 1].txtNumber.gameObject.SetActive(true);
            if (numberItem >= 1000)
            {
                listItemEpic[countItem - 1].txtNumber.text = numberItem.ToString();
            }
            else
            {
                listItemEpic[countItem - 1].txtNumber.text = "x" + numberItem.ToString();
            }

            countItem++;

            if (countItem <= 5)
            {
                StartCoroutine(WaitShowItem(TypeChest.EpicChest));
            }
            else
            {
                isClose = true;
            }
        }
    }

    /// <summary>
    /// Rolls 1 to 5 with equal odds (Random.Range with int bounds excludes 6). It grants the reward
    /// for that slot, sets numberItem to the amount, and returns the listSprItem index of the
    /// reward's sprite. Slot 1 gives a power-up (sprites 0 to 4). Slot 2 gives space ship 4 to 8
    /// (sprites 7 to 11). Slot 3 gives 1000 to 4000 gold (sprite 6) or a piece (sprite 14). Slot 4
    /// gives space ship 6 to 10 (sprites 9 to 13). Slot 5 gives 1 to 3 crystals (sprite 5) or, two
    /// times in five, a piece.
    /// </summary>
    public int RandomSlotChest(int Slot)
    {
        int value = UnityEngine.Random.Range(1, 6);

        if (Slot == 1)
        {
            switch (value)
            {
                case 1:
                    ItemManager.numPower++;
                    Singleton<ItemManager>.Instance.UpdateNumPower(false);
                    value = 0;
                    numberItem = 1;
                    break;
                case 2:
                    ItemManager.numSuper++;
                    Singleton<ItemManager>.Instance.UpdateNumSuper(false);
                    value = 1;
                    numberItem = 1;
                    break;
                case 3:
                    ItemManager.numShield++;
                    Singleton<ItemManager>.Instance.UpdateNumShield(false);
                    value = 2;
                    numberItem = 1;
                    break;
                case 4:
                    ItemManager.numBoom++;
                    Singleton<ItemManager>.Instance.UpdateNumBoom(false);
                    value = 3;
                    numberItem = 1;
                    break;
                case 5:
                    ItemManager.numLife++;
                    Singleton<ItemManager>.Instance.UpdateNumLife(false);
                    value = 4;
                    numberItem = 1;
                    break;
            }
        }

        if (Slot == 2)
        {
            switch (value)
            {
                case 1:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(4, 1);
                    value = 7;
                    numberItem = 1;
                    break;
                case 2:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(5, 1);
                    value = 8;
                    numberItem = 1;
                    break;
                case 3:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(6, 1);
                    value = 9;
                    numberItem = 1;
                    break;
                case 4:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(7, 1);
                    value = 10;
                    numberItem = 1;
                    break;
                case 5:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(8, 1);
                    value = 11;
                    numberItem = 1;
                    break;
            }
        }

        if (Slot == 3)
        {
            switch (value)
            {
                case 1:
                    // Gold amounts are 1000 or more, so WaitShowItem prints them without the x
                    // prefix.
                    Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.Chest);
                    value = 6;
                    numberItem = 1000;
                    break;
                case 2:
                    Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.Chest);
                    value = 6;
                    numberItem = 2000;
                    break;
                case 3:
                    Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.Chest);
                    value = 6;
                    numberItem = 3000;
                    break;
                case 4:
                    Singleton<GoldInapp>.Instance.UpdateGold(4000, CollectGold.Chest);
                    value = 6;
                    numberItem = 4000;
                    break;
                case 5:
                    Singleton<ItemManager>.Instance.AddPiece(1);
                    // Piece rewards also start ShowAnimGetPiece and set isPiece, so the slot gets
                    // the special border.
                    StartCoroutine(ShowAnimGetPiece());
                    value = 14;
                    numberItem = 1;
                    isPiece = true;
                    break;
            }
        }

        if (Slot == 4)
        {
            switch (value)
            {
                case 1:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(6, 1);
                    value = 9;
                    numberItem = 1;
                    break;
                case 2:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(7, 1);
                    value = 10;
                    numberItem = 1;
                    break;
                case 3:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(8, 1);
                    value = 11;
                    numberItem = 1;
                    break;
                case 4:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(9, 1);
                    value = 12;
                    numberItem = 1;
                    break;
                case 5:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(10, 1);
                    value = 13;
                    numberItem = 1;
                    break;
            }
        }

        if (Slot == 5)
        {
            switch (value)
            {
                case 1:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.Chest);
                    value = 5;
                    numberItem = 1;
                    break;
                case 2:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.Chest);
                    value = 5;
                    numberItem = 2;
                    break;
                case 3:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(3, CollectCrystal.Chest);
                    value = 5;
                    numberItem = 3;
                    break;
                case 4:
                    Singleton<ItemManager>.Instance.AddPiece(1);
                    StartCoroutine(ShowAnimGetPiece());
                    value = 14;
                    numberItem = 1;
                    isPiece = true;
                    break;
                case 5:
                    Singleton<ItemManager>.Instance.AddPiece(1);
                    StartCoroutine(ShowAnimGetPiece());
                    value = 14;
                    numberItem = 1;
                    isPiece = true;
                    break;
            }
        }

        // A Slot outside 1 to 5 grants nothing and returns the raw roll.
        return value;
    }

    /// <summary>
    /// Waits one second, so the piece counter and its GetPiece animation update at about the moment
    /// the slot shows the piece.
    /// </summary>
    IEnumerator ShowAnimGetPiece()
    {
        yield return timeWait;
        txtPiece.text = Singleton<ItemManager>.Instance.GetPiece().ToString();
        animPiece.Play("GetPiece");
    }

    /// <summary>
    /// Returns defaultValue when the key is missing or holds "0". Otherwise it decodes the ToBinary
    /// value written by WriteTimestamp. A saved string that isn't an integer makes Convert.ToInt64
    /// throw.
    /// </summary>
    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        return temp == 0 ? defaultValue : DateTime.FromBinary(temp);
    }

    /// <summary>
    /// Saved as the decimal string of DateTime.ToBinary, which keeps the DateTime Kind for
    /// ReadTimestamp.
    /// </summary>
    private void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}
