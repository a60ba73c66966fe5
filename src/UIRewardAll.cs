/*
 * Runs the reward popup. A Show method fills the item icons and reward slots, then a coroutine
 * shows the uiReward animation panel for 1.2 seconds before swapping it for the uiRewardResult
 * panel. Item types are 1-based indexes into sprItem, shared by the icons and the result slots.
 * Claiming the result can chain into a daily subscription reward, which re-enters ShowItem with a
 * header giving the subscription name, days left and remaining time. isAllowSkip, set by each Show
 * method, decides whether a tap can jump straight to the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardAll : MonoBehaviour
{
    public static UIRewardAll instance;

    [HeaderAttribute("Reward")]
    public GameObject uiReward;
    public List<Image> imgItem;
    public List<Sprite> sprItem;
    [HeaderAttribute("Subscription")]
    public GameObject topSub;
    public Text txtTitleSub;
    public Text txtTimeSub;

    [HeaderAttribute("Result")]
    public GameObject uiRewardResult;
    public List<ItemRewardAll> itemReward;

    /// <summary>
    /// Cached once in Awake and reused by both coroutines, so the Show methods must not run before
    /// Awake.
    /// </summary>
    private WaitForSeconds timeWait;
    private int numberSubActive = 0;
    /// <summary>
    /// Set from outside this class; while false, ClickClaim only closes the result panel.
    /// </summary>
    public bool isAllowShowSub = false;
    /// <summary>
    /// Each flag stops its subscription from being shown again through ClickClaim. None is reset
    /// here, so each subscription can show at most once while this component lives.
    /// </summary>
    private bool isShowSub1 = false;
    private bool isShowSub2 = false;
    private bool isShowSub3 = false;

    private Vector3 endPos = Vector3.zero;

    private bool isAllowSkip = false;

    private void Awake()
    {
        instance = this;

        timeWait = new WaitForSeconds(1.2f);
    }

    public void ShowOnlyAnim(TypeRewardAll typeReward)
    {
        isAllowSkip = false;

        DisableAll();

        for (int i = 0; i < imgItem.Count; i++)
        {
            imgItem[i].gameObject.SetActive(true);
            // The enum value minus one is the sprite index, so a value of 1 uses sprItem[0]. No
            // result slot is filled, and WaitHideAnim never opens uiRewardResult.
            imgItem[i].sprite = sprItem[(int)typeReward - 1];
        }

        StartCoroutine(WaitHideAnim());
    }

    public void ShowGold(int value)
    {
        isAllowSkip = true;

        DisableAll();

        for (int i = 0; i < imgItem.Count; i++)
        {
            imgItem[i].gameObject.SetActive(true);
            // ShowGold uses sprite 0 and prints the amount bare, matching how ShowItem treats item
            // type 1; ShowCrystal uses sprite 1 and an "x" prefix.
            imgItem[i].sprite = sprItem[0];
        }

        itemReward[0].gameObject.SetActive(true);
        itemReward[0].imgItem.sprite = sprItem[0];
        itemReward[0].imgItem.SetNativeSize();
        itemReward[0].txtValue.text = value.ToString();

        StartCoroutine(WaitShowReward());
    }

    public void ShowCrystal(int value)
    {
        isAllowSkip = true;

        DisableAll();

        for (int i = 0; i < imgItem.Count; i++)
        {
            imgItem[i].gameObject.SetActive(true);
            imgItem[i].sprite = sprItem[1];
        }

        itemReward[0].gameObject.SetActive(true);
        itemReward[0].imgItem.sprite = sprItem[1];
        itemReward[0].imgItem.SetNativeSize();
        itemReward[0].txtValue.text = "x" + value.ToString();

        StartCoroutine(WaitShowReward());
    }

    public void ShowItem(int[] itemType, int[] valueItem, bool isRewardSub = false, int typeSub = 0, string timeSub = null, int dayLeft = 0)
    {
        isAllowSkip = true;

        DisableAll();

        if (isRewardSub)
        {
            topSub.SetActive(true);
            switch (typeSub)
            {
                case 1:
                    txtTitleSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_goldsub);
                    break;
                case 2:
                    txtTitleSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_crystalsub);
                    break;
                case 3:
                    txtTitleSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_legendarysub);
                    break;
            }
            txtTimeSub.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_day, dayLeft, null) + " - " + timeSub;
        }

        // itemType and valueItem must be the same length, and imgItem and itemReward must have at
        // least that many entries. Slots past the array length stay hidden from DisableAll.
        for (int i = 0; i < itemType.Length; i++)
        {
            imgItem[i].gameObject.SetActive(true);
            imgItem[i].sprite = sprItem[itemType[i] - 1];
            imgItem[i].SetNativeSize();

            itemReward[i].gameObject.SetActive(true);
            itemReward[i].imgItem.sprite = sprItem[itemType[i] - 1];
            itemReward[i].imgItem.SetNativeSize();
            // A zero value shows the unlock text, type 1 shows the bare number, and every other
            // type gets an "x" prefix. For types {1, 3, 4} and values {1000, 1, 1}, the slots read
            // "1000", "x1" and "x1".
            if (valueItem[i] == 0)
            {
                itemReward[i].txtValue.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_unlock);
            }
            else if (itemType[i] == 1)
            {
                itemReward[i].txtValue.text = valueItem[i].ToString();
            }
            else
            {
                itemReward[i].txtValue.text = "x" + valueItem[i].ToString();
            }
        }

        StartCoroutine(WaitShowReward());
    }

    private void DisableAll()
    {
        // itemReward is indexed using imgItem's count, so it needs at least as many entries as
        // imgItem.
        for (int i = 0; i < imgItem.Count; i++)
        {
            imgItem[i].gameObject.SetActive(false);
            itemReward[i].gameObject.SetActive(false);
        }
        topSub.SetActive(false);
    }

    public void ClickClaim()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

        // At most one subscription is shown per click, checked in the order golden, crystal,
        // legendary; the next claim moves on to the next active one.
        if (isAllowShowSub)
        {
            if (!isShowSub1 && PlayerPrefs.GetInt("Golden_Subscription") == 1)
            {
                ShowSubscription(1);
                uiRewardResult.SetActive(false);
                isShowSub1 = true;
            }
            else if(!isShowSub2 && PlayerPrefs.GetInt("Crystal_Subcription") == 1)
            {
                ShowSubscription(2);
                uiRewardResult.SetActive(false);
                isShowSub2 = true;
            }
            else if (!isShowSub3 && PlayerPrefs.GetInt("Legendary_Subscription") == 1)
            {
                ShowSubscription(3);
                uiRewardResult.SetActive(false);
                isShowSub3 = true;
            }
        }
        // This hides the result even after a subscription was chosen; when ShowSubscription
        // reaches ShowItem, its coroutine reopens the panel 1.2 seconds later with the
        // subscription rewards.
        uiRewardResult.SetActive(false);
    }

    private void ShowSubscription(int typeSub)
    {
        switch (typeSub)
        {
            case 1:
                // A missing day count reads as 0. Past 30 days the PlayerPrefs flag is cleared, so
                // later claims skip this subscription. The reward is granted only when both the
                // flag and SubscriptionManager's check agree.
                if (PlayerPrefs.GetInt("TotalDayInGoldSubscription", 0) <= 30)
                {
                    if (PlayerPrefs.GetInt("Golden_Subscription") == 1 && SubscriptionManager.Instance.CheckSubscription(SubscriptionState.GoldenSubscription))
                    {
                        SubscriptionManager.Instance.GetDailyAwardByGoldenSubscription();
                        int[] typeItem = { 1, 3, 4 };
                        int[] valueItem = { 1000, 1, 1 };
                        System.TimeSpan dateTimeDiff = SubscriptionManager.Instance.ReadTimestamp(SubscriptionState.GoldenSubscription.ToString(), System.DateTime.Now) - System.DateTime.Now;
                        // Only the Hours, Minutes and Seconds parts of the difference are shown,
                        // without padding, so 1 day 5 h 3 min 9 s reads "5:3:9".
                        string timeSub = string.Format("{0}:{1}:{2}", dateTimeDiff.Hours, dateTimeDiff.Minutes, dateTimeDiff.Seconds);
                        // Days left is 30 minus the stored total, so a total of 12 shows 18.
                        ShowItem(typeItem, valueItem, true, 1, timeSub, 30 - PlayerPrefs.GetInt("TotalDayInGoldSubscription", 0));
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("Golden_Subscription", 0);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("TotalDayInCrystalSubscription", 0) <= 30)
                {
                    if (PlayerPrefs.GetInt("Crystal_Subcription") == 1 && SubscriptionManager.Instance.CheckSubscription(SubscriptionState.CrystalSubcription))
                    {
                        SubscriptionManager.Instance.GetDailyAwardByCrystalSubscription();
                        int[] typeItem = { 2, 7, 5 };
                        int[] valueItem = { 5, 1, 1 };
                        System.TimeSpan dateTimeDiff = SubscriptionManager.Instance.ReadTimestamp(SubscriptionState.CrystalSubcription.ToString(), System.DateTime.Now) - System.DateTime.Now;
                        string timeSub = string.Format("{0}:{1}:{2}", dateTimeDiff.Hours, dateTimeDiff.Minutes, dateTimeDiff.Seconds);
                        ShowItem(typeItem, valueItem, true, 2, timeSub, 30 - PlayerPrefs.GetInt("TotalDayInCrystalSubscription", 0));
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("Crystal_Subcription", 0);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("TotalDayInLegendarySubscription", 0) <= 30)
                {
                    if (PlayerPrefs.GetInt("Legendary_Subscription") == 1 && SubscriptionManager.Instance.CheckSubscription(SubscriptionState.LegendarySubscription))
                    {
                        SubscriptionManager.Instance.GetDailyAwardLegendarySubscription();
                        // These types map to sprItem indexes 23, 24 and 5, so sprItem needs at
                        // least 25 sprites for this reward.
                        int[] typeItem = { 24, 25, 6 };
                        int[] valueItem = { 1, 1, 1 };
                        System.TimeSpan dateTimeDiff = SubscriptionManager.Instance.ReadTimestamp(SubscriptionState.LegendarySubscription.ToString(), System.DateTime.Now) - System.DateTime.Now;
                        string timeSub = string.Format("{0}:{1}:{2}", dateTimeDiff.Hours, dateTimeDiff.Minutes, dateTimeDiff.Seconds);
                        ShowItem(typeItem, valueItem, true, 3, timeSub, 30 - PlayerPrefs.GetInt("TotalDayInLegendarySubscription", 0));
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("Legendary_Subscription", 0);
                }
                break;
        }
    }

    private IEnumerator WaitShowReward()
    {
        // The animation panel shows first, and the result panel appears only after timeWait,
        // unless ClickSkipAnim stops this coroutine early.
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_START, false);
        uiReward.SetActive(true);
        yield return timeWait;
        uiRewardResult.SetActive(true);
        uiReward.SetActive(false);
    }

    private IEnumerator WaitHideAnim()
    {
        uiReward.SetActive(true);
        yield return timeWait;
        uiReward.SetActive(false);
    }

    public void ClickSkipAnim()
    {
        // ShowOnlyAnim clears this flag, so its animation cannot be skipped into the result panel,
        // which it never fills.
        if (!isAllowSkip)
        {
            return;
        }

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

        // Stopping every coroutine on this component cancels the pending wait before the panels
        // are swapped by hand.
        StopAllCoroutines();
        uiReward.SetActive(false);
        uiRewardResult.SetActive(true);
    }
}
