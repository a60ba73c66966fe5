/*
 * Holds the player's progress counters as statics, together with the achievement tier table.
 * LoadData reads the counters from PlayerPrefs and parses the TextAsset into four parallel lists;
 * UpdateData writes the counters back. DataPerform hands out the counters in the fixed order of
 * the table's achievement blocks, and UpdateCampaignStar derives the star totals from per-level
 * records.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AchivermentManager : Singleton<AchivermentManager> {

	public TextAsset data;
    public static int levelPassCampaignMode;
	public static int timesVictoryCampaign;
	public static int timesPlayEndless;
	public static int timesPlayPVP;
	public static int timesKillboss;
	public static int maxWavePassEndless;
	public static int timesPassWaveCampaign;
	public static int coutChickenKill;
	public static int coutBossKill;
	public static int coutBoosterUse;
	public static int timesUpgradeSpaceship;
	public static int timesRollLuckySpin;
	public static int totalStarCampain;
	public static int levelComplete3Star;
    public static int timeJoinTournament;
    public static int timeJoinEvent;
    public static int timeWinPVPConsecutive;

    /// <summary>
    /// Parallel lists with one entry per table line: title key, crystal reward, id and target.
    /// </summary>
    public ArrayList listContent = new ArrayList();
    public ArrayList goldMake = new ArrayList();
    public ArrayList idsAchivement = new ArrayList();
    public ArrayList checkNum = new ArrayList();

    void Start()
    {
        LoadData();
    }

    public void LoadData()
    {
        // The stored Level is one past the last passed level; a missing key gives 0 passed.
        levelPassCampaignMode = PlayerPrefs.GetInt("Level", 1) - 1;
        timesVictoryCampaign = PlayerPrefs.GetInt("timesVictoryCampaign");
        timesPlayEndless = PlayerPrefs.GetInt("timesPlayEndless");
        timesPlayPVP = PlayerPrefs.GetInt("timesPlayPVP");
        timesKillboss = PlayerPrefs.GetInt("timesKillboss");
        maxWavePassEndless = PlayerPrefs.GetInt("maxWavePassEndless");
        timesPassWaveCampaign = PlayerPrefs.GetInt("timesPassWaveCampaign");
        coutChickenKill = PlayerPrefs.GetInt("coutChickenKill");
        coutBoosterUse = PlayerPrefs.GetInt("coutBoosterUse");
        timesUpgradeSpaceship = PlayerPrefs.GetInt("timesUpgradeSpaceship");
        timesRollLuckySpin = PlayerPrefs.GetInt("timesRollLuckySpin");
        UpdateCampaignStar();
        timeJoinTournament = PlayerPrefs.GetInt("timeJoinTournament");
        timeJoinEvent = PlayerPrefs.GetInt("timeJoinEvent");
        timeWinPVPConsecutive = PlayerPrefs.GetInt("timeWinPVPConsecutive");
        var str = data.text;
        // Each line needs at least three tab-separated fields: title key, crystal reward, target.
        var data_ = str.Split('\n');
        // Appends without clearing the lists, so a second call duplicates every row.
        for (int i = 0; i < data_.Length; i++)
        {
            var temp = data_[i].Split('\t');
            listContent.Add(temp[0]);
            idsAchivement.Add("Archiverment" + i / 6);
            checkNum.Add(temp[2]);
            goldMake.Add(temp[1]);
  
        }
    }

    public ArrayList GetContent()
    {
        return listContent;
    }

    public ArrayList GetGoldSuccess()
    {
        return goldMake;
    }

    public ArrayList GetIds()
    {
        return idsAchivement;
    }

    public ArrayList GetNumMax()
    {
        return checkNum;
    }

    public int[] DataPerform()
    {
		// Position i is achievement i; -1, -2 and -3 mark the three star goals, whose negated
		// value is the needed star count. A new array is built on each call, so callers keep the
		// values of that moment.
		var data = new int[]{ levelPassCampaignMode, -1, -2, -3, timesVictoryCampaign, timesPlayEndless, timesPlayPVP, maxWavePassEndless, timesPassWaveCampaign,
			coutChickenKill, timesKillboss, coutBoosterUse, timesUpgradeSpaceship, timesRollLuckySpin, totalStarCampain, levelComplete3Star,
            timeJoinTournament, timeJoinEvent, timeWinPVPConsecutive};
		return data;
    }

    public void UpdateData()
    {
        // Level is left untouched during the tutorial; the star counters are derived and not
        // saved.
        if(!GameContext.Instance.isTutorial)
        {
            PlayerPrefs.SetInt("Level", levelPassCampaignMode + 1);
        }
		PlayerPrefs.SetInt("timesVictoryCampaign", timesVictoryCampaign);
		PlayerPrefs.SetInt("timesPlayEndless", timesPlayEndless);
		PlayerPrefs.SetInt("timesPlayPVP", timesPlayPVP);
		PlayerPrefs.SetInt("timesKillboss", timesKillboss);
		PlayerPrefs.SetInt("maxWavePassEndless", maxWavePassEndless);
		PlayerPrefs.SetInt("timesPassWaveCampaign", timesPassWaveCampaign);
		PlayerPrefs.SetInt("coutChickenKill", coutChickenKill);
		PlayerPrefs.SetInt("coutBoosterUse", coutBoosterUse);
		PlayerPrefs.SetInt("timesUpgradeSpaceship", timesUpgradeSpaceship);
		PlayerPrefs.SetInt("timesRollLuckySpin", timesRollLuckySpin);
        PlayerPrefs.SetInt("timeJoinTournament", timeJoinTournament);
        PlayerPrefs.SetInt("timeJoinEvent", timeJoinEvent);
        PlayerPrefs.SetInt("timeWinPVPConsecutive", timeWinPVPConsecutive);
    }

	public void UpdateCampaignStar()
	{
		levelComplete3Star = 0;
		totalStarCampain = 0;
		// An unset Level gives 0, so the loop is skipped and both totals stay 0.
		for (int i = 1; i <= PlayerPrefs.GetInt ("Level"); i++) {
			// Levels without a record count as 1 star: with Level 3 and records of 3 and 2 for
			// levels 1 and 2, the total is 6 and one level has 3 stars.
			totalStarCampain += PlayerPrefs.GetInt ("PassCampaign" + i, 1);
			if (PlayerPrefs.GetInt ("PassCampaign" + i, 1) == 3) {
				++levelComplete3Star;
			}
		}
	}

}
