/*
 * Fills the PvP end-of-match dialog and updates quest and achievement counters once, in Start. A
 * win raises the consecutive-win counters and plays the reward animation for the bet currency. A
 * loss resets those counters. It then shows the wave, gold, prize, rank-point change and total,
 * and darkens the background while the dialog is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Localization;
using CrossAdPlugin;

public class MultiDialogWinLose : MonoBehaviour {
	public Text totalPoint;
	public Text wave;
	public Text gold;
	public Text award;
	public Text bonusPoint;
	public GameObject crystal;
	public bool isWin;

	void Start(){
		if(isWin){
			Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2,false);
			DailyQuestManager.countPVPWin ++;
			AchivermentManager.timeWinPVPConsecutive ++;
			AchivermentManager.Instance.UpdateData();
			// Fires only when the streak reaches exactly two; later wins skip it until a loss
			// resets the count.
			if(DailyQuestManager.countPVPWin == 2){
				DailyQuestManager.UpdateData(2,TypeDailyQuest.PVP,14);
			}
			PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
			if (config.betType == BetType.Crystal)
			{
				UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.CRYSTAL);
			}
			else
			{
				UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.GOLD);
			}
		}else{
			DailyQuestManager.countPVPWin = 0;
			AchivermentManager.timeWinPVPConsecutive = 0;
			AchivermentManager.Instance.UpdateData();
			Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT,false);
		}
		wave.text = LevelManager.Instance.GetWave() + string.Empty;
		gold.text = GameManager.goldAddMulti.ToString();
		if(award != null){
			int crystalValue = 0;
			PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
			// The prize is the bet times the player count; e.g. a bet of 100 with 2 players shows
			// 200.
			award.text = string.Empty + config.bet * config.maxPlayer;
			crystalValue += config.bet * config.maxPlayer;
			if(config.betType == BetType.Crystal){
				StartCoroutine(ShowCrystal());
			}
			// Reports bet times player count whatever the bet type is.
			DailyQuestManager.UpdateData(crystalValue,TypeDailyQuest.PVP,12);
		}
		// OnDisable turns this background off again.
		UIGameplay.instance.bgDark.SetActive(true);
		StartCoroutine(ShowUI());
		ShowBonus();
		ShowTotal();
		AchivermentManager.timesPlayPVP ++;
		AchivermentManager.Instance.UpdateData();
		DailyQuestManager.UpdateData(1,TypeDailyQuest.PVP,13);
	}

	IEnumerator ShowCrystal(){
		yield return new WaitForSeconds(1f);
		crystal.SetActive(true);
	}

	void OnEnable(){
		CrossAdsManager.Instance.ShowFloatAds();
	}

	void OnDisable(){
		UIGameplay.instance.bgDark.SetActive(false);
		CrossAdsManager.Instance.HideFloatAds();
	}

	void ShowBonus()
	{
		if (this.isWin)
		{
			this.bonusPoint.text = "+" + RoomManager.winPointEnd;
		}
		else
		{
			this.bonusPoint.text = "-" + RoomManager.losePointEnd;
		}
	}

	void ShowTotal()
	{
		// Reads the stored rank total, or 0 if none has been saved.
		this.totalPoint.text = string.Empty + PlayerPrefs.GetInt("RankPoint", 0);
	}

	IEnumerator ShowUI(){
		yield return new WaitForSeconds(1);
		EventBackButton.Instance.endGameSuccess = true;
	}
}
