/*
 * Fills in the end-of-game result panel each time its object is enabled: the time bonus, earned
 * gold, boss-kill bonus and total gold. After a short delay it shows the panel and offers either a
 * ship recommendation or a floating ad. Start plays the win or defeat music, updates daily quests
 * and, on a non-tutorial win, counts a campaign victory toward achievements. OnDisable resets the
 * texts and hides the panel, the recommendation and the dark background, so the next enable
 * repaints from current GameManager values. isWin must be set before the object is first enabled,
 * because both OnEnable and Start read it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIEndgameController : Singleton<UIEndgameController>
{
    public Text txtTime;
    public Text txtGold;
    public Text txtGoldBoss;
    public Text txtTotalGold;
    public GameObject ui;
    public TimeController time;
    public bool isWin;
    void Start()
    {
        if (isWin)
        {
            SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2, false);

            if (TSingleton<GameContext>.Instance.isTutorial)
            {
                // In the tutorial the home button moves into the next button's place, and the next
                // and replay buttons are hidden, which leaves home as the only way out.
                UIGameplay.instance.btnHomeWin.transform.position = UIGameplay.instance.btnNext.transform.position;
                UIGameplay.instance.btnNext.gameObject.SetActive(false);
                UIGameplay.instance.btnReplayWin.gameObject.SetActive(false);
            }
            else
            {
                DailyQuestManager.UpdateData(1, TypeDailyQuest.CAMPAIN, 2);

                AchivermentManager.timesVictoryCampaign++;
                Singleton<AchivermentManager>.Instance.UpdateData();
            }

            UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.GOLD);
        }
        else
        {
            SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT, false);
        }

        // This runs for wins and defeats alike and reports the current wave minus one.
        DailyQuestManager.UpdateData(SingletonGame<LevelManager>.Instance.GetWave() - 1, TypeDailyQuest.CAMPAIN, 3);
    }

    void OnEnable()
    {
        UIGameplay.instance.bgDark.SetActive(true);
        ShowTime();
        ShowGold();
        ShowGoldBossKill();
        ShowGoldTotal();
        StartCoroutine(WaitShowUI());

        if (!TSingleton<GameContext>.Instance.isTutorial)
        {
            // The recommender is given the level, the difficulty cast to GameMode, the starting
            // ship and the outcome. NoThing means there is no recommendation, so the floating ad
            // shows instead. Otherwise the ad is hidden and the chosen ship's number is stored in
            // ItemManager.
            ShipType shipRecommend = TSingleton<ShipRecommender>.Instance.GetRecommendShip(GameManager.levelScene, (GameMode)GameManager.difficultLevelCampaign, ItemManager.startShip, isWin);

            if (shipRecommend == ShipType.NoThing)
            {
                CrossAdPlugin.CrossAdsManager.Instance.ShowFloatAds();
            }
            else
            {
                CrossAdPlugin.CrossAdsManager.Instance.HideFloatAds();
                UIGameplay.instance.uiRecommend.ShowRecommend((int)shipRecommend);
                ItemManager.shipRecommend = (int)shipRecommend;
            }
        }
    }

    void OnDisable()
    {
        DeactiveAll();

        CrossAdPlugin.CrossAdsManager.Instance.HideFloatAds();
    }

    void DeactiveAll()
    {
        txtTime.text = "0";
        txtGold.text = "0";
        txtGoldBoss.text = "0";
        txtTotalGold.text = "0";
        ui.SetActive(false);
        UIGameplay.instance.uiRecommend.panelRecommend.SetActive(false);
        UIGameplay.instance.bgDark.SetActive(false);
    }

    void ShowTime()
    {
        txtTime.text = time.timebonus + "";
    }

    void ShowGold()
    {
        if (!TSingleton<GameContext>.Instance.isTutorial)
        {
            DailyQuestManager.UpdateData(GameManager.goldMake, TypeDailyQuest.CAMPAIN, 1);
        }

        // When x2Gold is 1, goldMake is halved before display, and integer division drops any odd
        // remainder: 501 shows as 250.
        if (PlayerPrefs.GetInt("x2Gold") == 1)
        {
            // Boss levels are every level divisible by 4, and only on a campaign win. The boss bonus is
            // taken out of the earned gold so that gold plus boss gold equals the total. Example:
            // goldMake 500, vip 2, level 8 won gives 480 + 20 = 500.
            if (GameManager.levelScene % 4 != 0 || !isWin || GameManager.Instance.bossCampaign)
            {
                txtGold.text = (GameManager.goldMake / 2) + "";
            }
            else if (ItemManager.vip > 3)
            {
                txtGold.text = (GameManager.goldMake / 2 - 100) + "";
            }
            else
            {
                txtGold.text = (GameManager.goldMake / 2 - 20) + "";
            }
        }
        else
        {
            if (GameManager.levelScene % 4 != 0 || !isWin || GameManager.Instance.bossCampaign)
            {
                txtGold.text = (GameManager.goldMake) + "";
            }
            else if (ItemManager.vip > 3)
            {
                txtGold.text = (GameManager.goldMake - 100) + "";
            }
            else
            {
                txtGold.text = (GameManager.goldMake - 20) + "";
            }
        }
    }

    void ShowGoldBossKill()
    {
        // This uses the same condition as ShowGold, so the boss gold shown here is exactly what
        // ShowGold subtracted.
        if (GameManager.levelScene % 4 != 0 || !isWin || GameManager.Instance.bossCampaign)
        {
            txtGoldBoss.text = "0";
        }
        else if (ItemManager.vip > 3)
        {
            txtGoldBoss.text = "100";
        }
        else
        {
            txtGoldBoss.text = "20";
        }
    }

    void ShowGoldTotal()
    {
        if (PlayerPrefs.GetInt("x2Gold") == 1)
        {
            // The total is the halved goldMake with no boss deduction, which makes the gold and
            // boss-gold texts add up to it.
            txtTotalGold.text = (GameManager.goldMake / 2) + "";
            Singleton<GoldDoubleView>.Instance.X2Gold();
        }
        else
        {
            txtTotalGold.text = (GameManager.goldMake) + "";
        }
    }

    IEnumerator WaitShowUI()
    {
        // The panel appears after 0.4 seconds of scaled time. On level 0 it stays hidden, but the
        // double-gold offer and the back-button flag are still set.
        yield return new WaitForSeconds(.4f);
        if (GameManager.levelScene == 0)
        {
            ui.SetActive(false);
        }
        else
        {
            ui.SetActive(true);
        }
        UIGameplay.instance.uiDoubleGold.Show();
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
    }
}
