/*
 * Switches the quest screen between its daily-task and achievement panels and keeps each tab's
 * badge up to date. `Start` wires both tab buttons and runs both badge checks. `UIDailyQuest`
 * calls `CheckNotiDailyQuest` again after each claim.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIQuest : MonoBehaviour {
    public static UIQuest instance;
    public Button btnDailyTask;
    public Button btnAchievement;
    public Sprite sprEnable;
    public Sprite sprDisable;
    public GameObject panelDailyTask;
    public GameObject panelAchievement;
    public GameObject notiDailyQuest;
    public GameObject notiAchievement;

    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        btnDailyTask.onClick.AddListener(ClickDailyTask);
        btnAchievement.onClick.AddListener(ClickAchievement);
        CheckNotiAchievement();
        CheckNotiDailyQuest();
    }

    void ClickDailyTask()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        panelDailyTask.SetActive(true);
        panelAchievement.SetActive(false);
        btnDailyTask.GetComponent<Image>().sprite = sprEnable;
        btnAchievement.GetComponent<Image>().sprite = sprDisable;
    }

    void ClickAchievement()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        panelDailyTask.SetActive(false);
        panelAchievement.SetActive(true);
        btnAchievement.GetComponent<Image>().sprite = sprEnable;
        btnDailyTask.GetComponent<Image>().sprite = sprDisable;
    }

    public void CheckNotiDailyQuest()
    {
        if(DailyQuestManager.GetNotifiCation())
        {
            notiDailyQuest.SetActive(true);
        }
        else
        {
            notiDailyQuest.SetActive(false);
        }
    }

    public void CheckNotiAchievement()
    {
        // The id and maximum lists hold six entries per achievement, and `field` holds one value
        // per achievement. The loop covers 19 achievements, so the first two lists need at least
        // 114 entries and `field` needs 19.
        object[] listMaxAchie = AchivermentManager.Instance.GetNumMax().ToArray();

        int[] field = AchivermentManager.Instance.DataPerform();

        object[] listID = AchivermentManager.Instance.GetIds().ToArray();

        for (int i = 0; i < 19; i++)
        {
            // The value stored under an achievement's first id is its current tier, from 0 to 5. A
            // value of 6 or more means every tier is done, and the achievement is skipped.
            int achieID = PlayerPrefs.GetInt(listID[i * 6].ToString(), 0);
            if (achieID >= 6) //da hoan thanh
            {
                continue;
            }

            // Picks the threshold for the current tier. For example, achievement 2 at tier 1 reads
            // index 2 * 6 + 1 = 13.
            int maxID = Convert.ToInt32(listMaxAchie[i * 6 + achieID]);

            bool isFinish = false;
            if (field[i] >= maxID)
            {
                isFinish = true;
            }
            else if (field[i] <= -1)
            {
                int t = PlayerPrefs.GetInt("StarBoss" + (maxID * 4), 0);
                if (t >= (field[i] * -1))
                {
                    isFinish = true;
                }
            }

            // The first finished achievement turns the badge on and stops the scan. An unfinished
            // one turns it off, so the badge ends off only when none has finished.
            if(isFinish)
            {
                notiAchievement.SetActive(true);
                return;
            }
            else
            {
                notiAchievement.SetActive(false);
            }
        }
    }
}
