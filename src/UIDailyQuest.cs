/*
 * Runs the daily-quest panel. `Start` sets VIP reward labels and calls `LoadDataToUI`. That method
 * takes the quest definitions from `LoadDataJson` and the six chosen quest ids from
 * `DailyQuestManager`. It then fills in each row's name, progress and button from a PlayerPrefs
 * state: 0 means go, 1 means claim, 2 means done. `ClickClaimItemQuest` either moves to the
 * quest's scene or pays 500 gold and marks the quest done. `CheckComplete` counts the finished
 * quests to light the progress markers and unlock the milestone buttons at 1, 3 and 5.
 * `ClickClaimDailyQuest` pays those milestones, twice over for VIP above 9. Both click handlers
 * refresh the badge in `UIQuest`.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyQuest : MonoBehaviour {
    /// <summary>
    /// Set in `Awake`. If more than one panel exists, the last one to wake is kept.
    /// </summary>
    public static UIDailyQuest instance;
    public List<QuestItem> listQuest;
    public Sprite sprBtnGo;
    public Sprite sprBtnClaim;
    public Sprite sprBtnDone;
    public Button btnClaimStep1;
    public Button btnClaimStep3;
    public Button btnClaimStep5;
    public Text txtClaimStep1;
    public Text txtClaimStep3;
    public Text txtClaimStep5;
    public Text txtGoldReward1;
    public Text txtGoldReward3;
    public Text txtGoldReward5;
    public Text txtCrystalReward3;
    public Text txtCrystalReward5;
    public GameObject vip;
    public Text txtQuestComplete;
    /// <summary>
    /// `CheckComplete` uses indices 0 to 4, so this list needs at least five markers.
    /// </summary>
    public List<GameObject> questCompleted;
    List<DailyQuest> dailyQuest;
    List<int> indexQuest;
    /// <summary>
    /// Rebuilt in `LoadDataToUI`. Entry i holds the scene code for `listQuest[i]`, and
    /// `ClickClaimItemQuest` reads it at `index - 1`.
    /// </summary>
    public List<int> goScene;

    // Use this for initialization
    void Awake () {
        instance = this;
	}

    private void Start()
    {
        // VIP above 9 shows the VIP badge and sets fixed reward labels. These match what the VIP
        // branches of `ClickClaimDailyQuest` pay out.
        if (ItemManager.vip > 9)
        {
            vip.SetActive(true);
            txtGoldReward1.text = "1000";
            txtGoldReward3.text = "3000";
            txtGoldReward5.text = "2";
            txtCrystalReward3.text = "2";
            txtCrystalReward5.text = "2";
        }
        LoadDataToUI();
    }

    public void LoadDataToUI()
    {
        // Quest ids are 1-based, so id n lives at index n - 1 in this list.
        dailyQuest = LoadDataJson.instance.listDailyQuest;
        
        indexQuest = new List<int>();
        goScene = new List<int>();
        // The order sets each row's meaning. Row i must match case i + 1 in `GetProgressByQuest`
        // and the PlayerPrefs key suffix i + 1. It also means `listQuest` may hold at most six
        // rows.
        indexQuest.Add(DailyQuestManager.campain_Quest);
        indexQuest.Add(DailyQuestManager.boss_Quest);
        indexQuest.Add(DailyQuestManager.endless_Quest);
        indexQuest.Add(DailyQuestManager.pvp_Quest);
        indexQuest.Add(DailyQuestManager.other_Quest);
        indexQuest.Add(DailyQuestManager.social_Quest);
        
        for (int i = 0; i < listQuest.Count; i++)
        {
            goScene.Add(dailyQuest[indexQuest[i] - 1].go);
            // The first five quest names are filled in with their `require` value. The sixth, the
            // social quest, uses the bare localized name.
            if (i < 5)
            {
                listQuest[i].txtNameQuest.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(dailyQuest[indexQuest[i] - 1].name, dailyQuest[indexQuest[i] - 1].require);
            }
            else
            {
                listQuest[i].txtNameQuest.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(dailyQuest[indexQuest[i] - 1].name);
            }

            //Set button status
            switch (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + (i + 1).ToString()))
            {
                case 0:
                    listQuest[i].btnClaim.GetComponent<Image>().sprite = sprBtnGo;
                    listQuest[i].btnClaim.interactable = true;
                    listQuest[i].txtClaim.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_go);
                    // Only state 0 works out partial progress. For example, a value of 3 against a
                    // requirement of 10 fills 0.3. States 1 and 2 always show full.
                    listQuest[i].imgProgress.fillAmount = GetProgressByQuest(i + 1);
                    break;
                case 1:
                    listQuest[i].btnClaim.GetComponent<Image>().sprite = sprBtnClaim;
                    listQuest[i].btnClaim.interactable = true;
                    listQuest[i].txtClaim.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
                    listQuest[i].imgProgress.fillAmount = 1;
                    listQuest[i].animClaim.enabled = true;
                    break;
                case 2:
                    listQuest[i].btnClaim.GetComponent<Image>().sprite = sprBtnDone;
                    listQuest[i].btnClaim.interactable = false;
                    listQuest[i].txtClaim.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                    listQuest[i].imgProgress.fillAmount = 1;
                    break;
            }
        }

        CheckComplete();
    }

    /// <summary>
    /// `indexTypeQuest` runs from 1 to 6 in row order, and any other value gives 0. This is float
    /// division, so a `require` of 0 gives infinity or NaN rather than throwing.
    /// </summary>
    float GetProgressByQuest(int indexTypeQuest)
    {
        float returnValue = 0;
        switch (indexTypeQuest)
        {
            case 1:
                returnValue = (float)DailyQuestManager.campain_Value / dailyQuest[DailyQuestManager.campain_Quest - 1].require;
                break;
            case 2:
                returnValue = (float)DailyQuestManager.boss_Value / dailyQuest[DailyQuestManager.boss_Quest - 1].require;
                break;
            case 3:
                returnValue = (float)DailyQuestManager.endless_Value / dailyQuest[DailyQuestManager.endless_Quest - 1].require;
                break;
            case 4:
                returnValue = (float)DailyQuestManager.pvp_Value / dailyQuest[DailyQuestManager.pvp_Quest - 1].require;
                break;
            case 5:
                returnValue = (float)DailyQuestManager.other_Value / dailyQuest[DailyQuestManager.other_Quest - 1].require;
                break;
            case 6:
                returnValue = (float)DailyQuestManager.social_Value / dailyQuest[DailyQuestManager.social_Quest - 1].require;
                break;
            default:
                break;
        }
        return returnValue;
    }

    /// <summary>
    /// `index` is 1-based and serves as both the PlayerPrefs suffix and `listQuest[index - 1]`. In
    /// state 2, or any other state, the click only plays the sound.
    /// </summary>
    public void ClickClaimItemQuest(int index)
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        switch (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + index.ToString(), 0))
        {
            case 0:
                GoToScene(goScene[index - 1]);
                break;
            case 1:
                // The state is set to 2 before `CheckComplete` runs, so `CountQuestDone` already
                // counts this quest.
                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + index.ToString(), 2);
                listQuest[index - 1].animClaim.enabled = false;
                listQuest[index - 1].btnClaim.interactable = false;
                listQuest[index - 1].btnClaim.GetComponent<Image>().sprite = sprBtnDone;
                listQuest[index - 1].txtClaim.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                GoldInapp.Instance.UpdateGold(500, CollectGold.DailyQuest);
                UIRewardAll.instance.ShowGold(500);
                CheckComplete();
                UIQuest.instance.CheckNotiDailyQuest();
                break;
        }
    }

    /// <summary>
    /// The scene code comes from the quest data's `go` field. Several cases set a
    /// `DailyQuestManager` flag before loading, for the target scene to act on. Case 7 records
    /// social progress and opens an external page without changing scene. Case 9 opens a dialog
    /// instead, and unknown codes do nothing.
    /// </summary>
    void GoToScene(int scene)
    {
        switch (scene)
        {
            case 1:
                WaitScene.Instance.LoadScene("ChoseLevel");
                break;
            case 2:
                DailyQuestManager.isGoBoss = true;
                WaitScene.Instance.LoadScene("ChoseLevel");
                break;
            case 3:
                DailyQuestManager.isGoEndless = true;
                WaitScene.Instance.LoadScene("ChoseLevel");
                break;
            case 4:
                WaitScene.Instance.LoadScene("EndLessChose");
                break;
            case 5:
                WaitScene.Instance.LoadScene("Upgrade");
                break;
            case 6:
                DailyQuestManager.isGoSpin = true;
                WaitScene.Instance.LoadScene("Home");
                break;
            case 7:
                DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 19);
                Application.OpenURL("https://www.facebook.com/GalaxyAttack/");
                break;
            case 8:
                DailyQuestManager.isGoInvite = true;
                WaitScene.Instance.LoadScene("Home");
                break;
            case 9:
                DailyQuestManager.isGoVideo = true;
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// `step` is 1, 3 or 5. Nothing here checks the quest count; the buttons are only made
    /// interactable by `CheckComplete`. For VIP above 9, each currency call is made twice. For step
    /// 3 that is 1500 gold and 1 crystal twice, giving 3000 and 2, which is what the shown items
    /// list.
    /// </summary>
    public void ClickClaimDailyQuest(int step)
    {
        switch (step)
        {
            case 1:
                GoldInapp.Instance.UpdateGold(500, CollectGold.DailyQuest);

                if (ItemManager.vip > 9)
                {
                    GoldInapp.Instance.UpdateGold(500, CollectGold.DailyQuest);
                    UIRewardAll.instance.ShowGold(1000);
                }
                else
                {
                    UIRewardAll.instance.ShowGold(500);
                }

                // Marks this milestone as claimed, so `CheckComplete` shows it as done on later
                // loads.
                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 1);
                btnClaimStep1.interactable = false;
                btnClaimStep1.GetComponent<Image>().sprite = sprBtnDone;
                txtClaimStep1.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                break;
            case 3:
                GoldInapp.Instance.UpdateGold(1500, CollectGold.DailyQuest);
                GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyQuest);

                if (ItemManager.vip > 9)
                {
                    GoldInapp.Instance.UpdateGold(1500, CollectGold.DailyQuest);
                    GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyQuest);
                    // `ShowItem` here only displays the reward. The currency was already added by
                    // the calls above.
                    int[] typeItems = { 1, 2 };
                    int[] quantityStart = { 3000, 2 };
                    UIRewardAll.instance.ShowItem(typeItems, quantityStart, false, 0, null, 0);
                }
                else
                {
                    int[] typeItems = { 1, 2 };
                    int[] quantityStart = { 1500, 1 };
                    UIRewardAll.instance.ShowItem(typeItems, quantityStart, false, 0, null, 0);
                }

                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 1);
                btnClaimStep3.interactable = false;
                btnClaimStep3.GetComponent<Image>().sprite = sprBtnDone;
                txtClaimStep3.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                break;
            case 5:
                ItemManager.Instance.AddNormalChest(1, CollectChest.DailyQuest);
                GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyQuest);
                if (ItemManager.vip > 9)
                {
                    ItemManager.Instance.AddNormalChest(1, CollectChest.DailyQuest);
                    GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyQuest);
                    int[] typeItems = { 24, 2 };
                    int[] quantityStart = { 2, 2 };
                    UIRewardAll.instance.ShowItem(typeItems, quantityStart, false, 0, null, 0);
                }
                else
                {
                    int[] typeItems = { 24, 2 };
                    int[] quantityStart = { 1, 1 };
                    UIRewardAll.instance.ShowItem(typeItems, quantityStart, false, 0, null, 0);
                }

                PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 1);
                btnClaimStep5.interactable = false;
                btnClaimStep5.GetComponent<Image>().sprite = sprBtnDone;
                txtClaimStep5.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
                break;
            default:
                break;
        }

        UIQuest.instance.CheckNotiDailyQuest();
    }

    /// <summary>
    /// Counts quests whose state is above 1, meaning claimed. It reads PlayerPrefs again on every
    /// call, so each call in `CheckComplete` sees current data.
    /// </summary>
    int CountQuestDone()
    {
        int count = 0;
        for (int i = 1; i <= 6; i++)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString()) > 1)
            {
                count += 1;
            }
        }
        return count;
    }

    void CheckComplete()
    {
        txtQuestComplete.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_quest_completed) + " " + CountQuestDone();

        // With no quests done, only the first marker is shown, animated as the next target.
        if (CountQuestDone() == 0)
        {
            questCompleted[0].SetActive(true);
            questCompleted[0].GetComponent<Animator>().enabled = true;
        }
        else if (CountQuestDone() >= 5)
        {
            // At 5 or more, all five markers are solid and none is animated, even when a sixth
            // quest is done.
            for (int i = 0; i < 5; i++)
            {
                questCompleted[i].SetActive(true);
                questCompleted[i].GetComponent<Animator>().enabled = false;
                questCompleted[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            // For a count n from 1 to 4, markers 0 to n - 1 end solid and marker n stays animated.
            // With n = 2: i = 1 makes 0 solid and animates 1, then i = 2 makes 1 solid and
            // animates 2.
            for (int i = 1; i <= CountQuestDone(); i++)
            {
                questCompleted[i - 1].SetActive(true);
                questCompleted[i - 1].GetComponent<Animator>().enabled = false;
                questCompleted[i - 1].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                questCompleted[i].SetActive(true);
                questCompleted[i].GetComponent<Animator>().enabled = true;
            }
        }

        // All three labels reset to claim first. A button below its threshold keeps whatever
        // sprite and interactable state it already had, because it is not touched.
        txtClaimStep1.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        txtClaimStep3.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        txtClaimStep5.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
        if (CountQuestDone() >= 1)
        {
            // A stored 0 means this milestone has not been claimed, so the button is enabled and
            // animated.
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 0) == 0)
            {
                btnClaimStep1.interactable = true;
                btnClaimStep1.GetComponent<Image>().sprite = sprBtnClaim;
                btnClaimStep1.GetComponent<Animator>().enabled = true;
            }
            else
            {
                btnClaimStep1.interactable = false;
                txtClaimStep1.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }
        if (CountQuestDone() >= 3)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 0) == 0)
            {
                btnClaimStep3.interactable = true;
                btnClaimStep3.GetComponent<Image>().sprite = sprBtnClaim;
                btnClaimStep3.GetComponent<Animator>().enabled = true;
            }
            else
            {
                btnClaimStep3.interactable = false;
                txtClaimStep3.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }
        if (CountQuestDone() >= 5)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 0) == 0)
            {
                btnClaimStep5.interactable = true;
                btnClaimStep5.GetComponent<Image>().sprite = sprBtnClaim;
                btnClaimStep5.GetComponent<Animator>().enabled = true;
            }
            else
            {
                btnClaimStep5.interactable = false;
                txtClaimStep5.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }
    }
}
