/*
 * Runs one gameplay scene from setup to result. Start reads the inspector mode flags, loads the
 * level prefab or restores an endless save, and sets the shared static state to StartGame. Update
 * polls that static state each frame and hands off to Win, GameOver or the multiplayer handlers,
 * and the checkDelay latch lets each result run only once. The result methods work out gold or
 * event coins from levelScene, the wave reached and the difficulty, write progress and counters to
 * PlayerPrefs, and open the matching dialog. Crystal drops use a random roll made in Start and
 * again after every DropCrystal call, capped per level tier by counters kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using CrossAdPlugin;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine;

public class GameManager : PvPGameMonoBehaviour
{
	/// <summary>
	/// Set in Awake, so any script that reads it before this object's Awake has run will find the
	/// previous scene's instance or null.
	/// </summary>
	public static GameManager Instance;
	/// <summary>
	/// Campaign difficulty index, 0 to 2. It scales campaign gold by 25% per step, selects the
	/// crystal chance and the "CrystalDrop" key, and StartEndless resets it to 0.
	/// </summary>
	public static int difficultLevelCampaign;
	public UIGameplay uiGameplayController;
	/// <summary>
	/// True once the player has used Relife in this level. Start clears it for boss, event and
	/// campaign levels. The event and campaign reward code reads it to decide whether the reward
	/// already recorded in goldMake is subtracted.
	/// </summary>
	public static bool relifeInlevel;
	/// <summary>
	/// Counts game overs in this run. GameOver offers the save-me screen while the count is at most
	/// 2 (3 at vip 5 or higher). SaveLife writes it to "CountSaveMe" and Start reads it back when
	/// resuming an endless save.
	/// </summary>
	public static int countSave;
	public bool endless;
	public GameObject uiObj;
	public GroupLife groupLife;
	/// <summary>
	/// Static, so it carries over between scenes until Start sets it to StartGame. Update acts on
	/// its value every frame.
	/// </summary>
	public static GameManager.State state = GameManager.State.Playing;
	/// <summary>
	/// Counts Update calls while in StartGame. It is increased by 1 per frame and not by deltaTime,
	/// so that state ends after two frames.
	/// </summary>
	private float sec;
	/// <summary>
	/// Result latch shared by OutOfTime, Win, GameOver and the multiplayer and 4-player handlers,
	/// so a result that Update polls every frame runs its body once. Relife clears it so a later
	/// result can fire again.
	/// </summary>
	private bool checkDelay;
	/// <summary>
	/// Endless lives. Start sets it to 3 for a new run or a tournament, or restores it from
	/// "SaveLife". Relife sets it to 1, and LoseLife decreases it without a lower bound.
	/// </summary>
	public int endlessLife;
	public bool bossCampaign;
	public bool multiPlayer;
	public bool fourPvP;
	public bool bossWorld;
	public GameObject titleMulti;
	public static int levelScene = 1;
	public static int difficultLevelBoss = 1;
	public static float timeGameOver;
	/// <summary>
	/// Gold (or event coins) earned by the last result screen. Each result path overwrites or
	/// adjusts it, and the value left here is what the following relife and reward code subtracts
	/// or reports.
	/// </summary>
	public static int goldMake;
	/// <summary>
	/// While true, Update adds frame time to timeGameOver. ShowEndLess and ShowLose set it, and
	/// Relife clears it.
	/// </summary>
	private bool checkGameOver;
	public GameObject obPause;
	/// <summary>
	/// Crystal roll in 0..99 (the integer Random.Range excludes 100). CheckDropCrystal compares it
	/// with the chance threshold, and DropCrystal draws a new roll after every check.
	/// </summary>
	private int percentDrop;
	/// <summary>
	/// Per-tier caps on how many crystals one key may drop, indexed by level tier (levelScene / 4 -
	/// 1 in campaign, wave / 10 - 1 in endless, wave / 5 - 1 in multiplayer). At vip above 2, Start
	/// adds one to every nonzero cap, for example 75 becomes 76.
	/// </summary>
	private int[] maxValueCr = new int[] { 75, 55, 45, 35, 28, 18, 12, 9, 6, 3 };
	/// <summary>
	/// Event coins per event level, with 20 entries indexed by levelScene - 1. A win pays ten times
	/// the entry, and a loss pays the entry times the waves cleared.
	/// </summary>
	private int[] eventCoinPerWave = new int[] { 30, 35, 40, 50, 55, 60, 65, 70, 75, 80, 50, 50, 60, 65, 70, 75, 80, 85, 90, 95 };
	public bool isEvent;
	public bool isBossWorld;
	public bool isTournament;
	/// <summary>
	/// PvP gold shown on the multiplayer result, before the gold bet is added.
	/// </summary>
	public static int goldAddMulti;
	/// <summary>
	/// Set by the tournament event when the tournament ends. ShowEndLess then skips the score
	/// upload and high-wave update.
	/// </summary>
	private bool endEvent;
	public Transform hand;
	public GameObject player;
	public TimeController timeController;

	public virtual void Awake()
	{
		GameManager.Instance = this;
	}

	public virtual void Start()
	{
		// Throws if the scene has no Player. Relife later moves and reactivates this object.
		this.player = Object.FindObjectOfType<Player>().gameObject;
		GameManager.countSave = 0;
		CrossAdsManager.Instance.HideFloatAds();
		// The VIP bump changes this instance's copy of the caps once per scene load. It must run
		// before any CheckDropCrystal.
		if (ItemManager.vip > 2)
		{
			for (int i = 0; i < this.maxValueCr.Length; i++)
			{
				if (this.maxValueCr[i] != 0)
				{
					this.maxValueCr[i]++;
				}
			}
		}
		if (this.isTournament)
		{
			Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.Tourmament);
			// Subscribes the instance method to the handler's event. Nothing in this class
			// unsubscribes it.
			TSingleton<TournamentHandler>.Instance.OnTournamentEvent += OnTournamentEvent;
		}
		this.checkGameOver = false;
		GameManager.timeGameOver = 0f;
		ItemManager.checkDrop = false;
		ItemManager.statusFirstGame = false;
		ItemManager.isPassCampaign = false;
		// First crystal roll for the scene. DropCrystal rerolls after every check.
		this.percentDrop = Random.Range(0, 100);
		// Update moves StartGame to Playing after two frames.
		GameManager.state = GameManager.State.StartGame;
		if (ItemManager.typeAds == ItemManager.TypeAds.IRONSOURCE)
		{
			Singleton<IronSourceManager>.Instance.LoadInterAd();
			Singleton<IronSourceManager>.Instance.LoadVideoAds();
		}
		else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
		{
			Singleton<AdmobManager>.Instance.RequestInterstitial();
			Singleton<AdmobManager>.Instance.RequestRewardBasedVideo();
		}
		// Mode branch for level loading. Boss campaign wins over the endless and event flags. A
		// boss-world level that is not endless loads no prefab here.
		if (this.bossCampaign)
		{
			GameManager.relifeInlevel = false;
			// Prefab path built from the level and the boss difficulty, for example levelScene 8
			// at difficulty 2 gives "DataBossCampaign/LevelBoss8-2".
			GameObject original = (GameObject)Resources.Load("DataBossCampaign/LevelBoss" + GameManager.levelScene + "-" + GameManager.difficultLevelBoss);
			Object.Instantiate<GameObject>(original, Vector3.zero, Quaternion.identity);
			Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.BossMode);
			DailyQuestManager.UpdateData(1, TypeDailyQuest.BOSS, 5);
		}
		else if (!this.endless)
		{
			if (this.isEvent)
			{
				GameManager.relifeInlevel = false;
				// Event rewards are recomputed from scratch, so the previous value is cleared
				// before the event level loads.
				GameManager.goldMake = 0;
				GameObject original2 = (GameObject)Resources.Load("DataEvent/Level" + GameManager.levelScene);
				Object.Instantiate<GameObject>(original2, Vector3.zero, Quaternion.identity);
				Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.Event);
			}
			else if (!this.isBossWorld)
			{
				GameManager.relifeInlevel = false;
				if (TSingleton<GameContext>.Instance.isTutorial)
				{
					// A tutorial campaign loads no level prefab and also skips the campaign
					// PlayMode call below.
					return;
				}
				GameObject original3 = (GameObject)Resources.Load("Level" + GameManager.levelScene);
				Object.Instantiate<GameObject>(original3, Vector3.zero, Quaternion.identity);
				Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.Camgpaign);
			}
		}
		else
		{
			if (this.isTournament)
			{
				AchivermentManager.timeJoinTournament++;
				Singleton<AchivermentManager>.Instance.UpdateData();
				DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 18);
				this.endlessLife = 3;
			}
			else if (PlayerPrefs.GetInt("SaveGame") == 0)
			{
				this.endlessLife = 3;
				GameManager.countSave = 0;
			}
			else
			{
				// Resume path: lives and the save-me count come back from the keys written by
				// SaveLife.
				this.endlessLife = PlayerPrefs.GetInt("SaveLife", 0);
				GameManager.countSave = PlayerPrefs.GetInt("CountSaveMe", 0);
				Debug.Log(GameManager.countSave);
			}
			this.groupLife.UpdateLife(this.endlessLife);
			// StartEndless runs one second later by name through Invoke, after the life display
			// has been updated.
			base.Invoke("StartEndless", 1f);
			Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.EndLess);
		}
	}

	private void OnTournamentEvent(EventFireState state)
	{
		if (state == EventFireState.EndTournament)
		{
			this.endEvent = true;
		}
	}

	/// <summary>
	/// Called to begin a multiplayer round. It does nothing if the title is already hidden or the
	/// state is DontLoadMulti, so a repeated call cannot start the waves twice.
	/// </summary>
	public void StartMulti()
	{
		if (!this.titleMulti.activeSelf || GameManager.state == GameManager.State.DontLoadMulti)
		{
			return;
		}
		this.titleMulti.SetActive(false);
		LevelManager.Instance.StartEndless();
	}

	/// <summary>
	/// Invoked from Start for endless and tournament. A tournament always starts fresh, and
	/// otherwise the "SaveGame" flag chooses between a new run and restoring the values SaveEndless
	/// wrote.
	/// </summary>
	private void StartEndless()
	{
		GameManager.difficultLevelCampaign = 0;
		if (this.isTournament)
		{
			GameManager.relifeInlevel = false;
			LevelManager.Instance.StartEndless();
			return;
		}
		if (PlayerPrefs.GetInt("SaveGame") == 0)
		{
			// A fresh run with saved ship type 9 sets the GUN10 endless state flag before the
			// waves start.
			if (PlayerPrefs.GetInt("SaveTypeShip", 0) == 9)
			{
				PlayerPrefs.SetInt(GAMESTATE.STATE_GUN10_ENDLESS, 1);
			}
			LevelManager.Instance.StartEndless();
		}
		else
		{
			this.endlessLife = PlayerPrefs.GetInt("SaveLife", 0);
			this.groupLife.UpdateLife(this.endlessLife);
			Score.Instance.AddPoint(PlayerPrefs.GetInt("SaveScore", 0));
			TimeController.Instance.timebonus = PlayerPrefs.GetInt("SaveTime", 0);
			Player.Instance.SetShip(PlayerPrefs.GetInt("SaveTypeShip", 0), PlayerPrefs.GetInt("SavePower", 0));
			// Clears the save flag right after restoring, so the same save is not loaded again
			// unless SaveEndless writes it anew.
			PlayerPrefs.SetInt("SaveGame", 0);
			if (PowerController.Instance != null)
			{
				PowerController.Instance.UpdateText();
			}
			// Item flags are only switched on here and never off, so flags left on from earlier
			// stay on when the saved value is 0.
			if (PlayerPrefs.GetInt("ActiveItemBoom", 0) == 1)
			{
				ItemManager.activeBoom = true;
			}
			if (PlayerPrefs.GetInt("ActiveItemInvi", 0) == 1)
			{
				ItemManager.activeInvi = true;
			}
			if (PlayerPrefs.GetInt("ActiveLife", 0) == 1)
			{
				ItemManager.life = true;
			}
			LevelManager.Instance.StartFromSaveWave();
		}
	}

	/// <summary>
	/// Returns 1 when no Player exists, so callers get a valid power level during scene setup or
	/// teardown.
	/// </summary>
	public int GetLevelBullPlayer()
	{
		if (Object.FindObjectOfType<Player>() == null)
		{
			return 1;
		}
		return Player.Instance.GetPower();
	}

	/// <summary>
	/// Continues after a save-me or revive. It restores the UI and music, puts the player back at
	/// local (0, -400, 0), resumes the bullet timer paused in GameOver, and clears both latches so
	/// the next death or win is handled again.
	/// </summary>
	public void Relife()
	{
		this.uiGameplayController.ShowUiObj();
		this.uiGameplayController.PlayMusicBackground();
		GameManager.state = GameManager.State.Playing;
		this.player.transform.localPosition = new Vector3(0f, -400f, 0f);
		this.player.SetActive(true);
		Player.Instance.Relife();
		if (this.endless)
		{
			// An endless revive always comes back with one life, whatever was left before.
			this.endlessLife = 1;
			this.groupLife.UpdateLife(this.endlessLife);
		}
		GameManager.relifeInlevel = true;
		UbhSingletonMonoBehavior<UbhTimer>.Instance.Resume();
		this.checkDelay = false;
		this.checkGameOver = false;
	}

	public void EndRelife()
	{
	}

	/// <summary>
	/// Writes the endless run to PlayerPrefs only when GetGameMode reports Endless, so tournament
	/// and other modes never produce a resumable save. "SaveGame" = 1 marks the save for
	/// StartEndless to restore.
	/// </summary>
	public void SaveEndless()
	{
		if (Object.FindObjectOfType<Player>() == null)
		{
			return;
		}
		if (this.GetGameMode() == GamePlayMode.Endless)
		{
			PlayerPrefs.SetInt("SaveScore", Score.Instance.score);
			PlayerPrefs.SetInt("SaveTime", TimeController.Instance.timebonus);
			PlayerPrefs.SetInt("SaveWave", LevelManager.Instance.GetWave());
			PlayerPrefs.SetInt("SaveNumOfWave", LevelManager.Instance.GetNumOfWave());
			PlayerPrefs.SetInt("SavePower", Player.Instance.GetPower());
			this.SaveLife();
			PlayerPrefs.SetInt("SaveTypeShip", Player.Instance.GetTypeShip());
			PlayerPrefs.SetInt("SaveGame", 1);
			PlayerPrefs.SetInt("ActiveItemBoom", ItemManager.activeBoom ? 1 : 0);
			PlayerPrefs.SetInt("ActiveItemInvi", ItemManager.activeInvi ? 1 : 0);
			PlayerPrefs.SetInt("ActiveLife", ItemManager.life ? 1 : 0);
		}
	}

	public void LoseLife()
	{
		this.endlessLife--;
	}

	/// <summary>
	/// Checks run in priority order, so mixed flags resolve to the first match. For example,
	/// endless with isTournament gives Tournament, and any PvP flag beats everything else. Campaign
	/// is the fallback when no flag is set.
	/// </summary>
	public GamePlayMode GetGameMode()
	{
		if (this.fourPvP || this.multiPlayer)
		{
			return GamePlayMode.PVP;
		}
		if (this.bossCampaign)
		{
			return GamePlayMode.BossCampaign;
		}
		if (this.isEvent)
		{
			return GamePlayMode.Event;
		}
		if (this.isTournament)
		{
			return GamePlayMode.Tournament;
		}
		if (this.isBossWorld)
		{
			return GamePlayMode.BossWorld;
		}
		if (this.endless && !this.fourPvP && !this.multiPlayer && !this.bossCampaign && !this.isEvent && !this.isTournament)
		{
			return GamePlayMode.Endless;
		}
		return GamePlayMode.Campaign;
	}

	/// <summary>
	/// Pushes the life count to the display before saving, keeping the HUD and "SaveLife" in step.
	/// </summary>
	public void SaveLife()
	{
		if (this.groupLife != null)
		{
			this.groupLife.UpdateLife(this.endlessLife);
		}
		PlayerPrefs.SetInt("SaveLife", this.endlessLife);
		PlayerPrefs.SetInt("CountSaveMe", GameManager.countSave);
	}

	public void HideHand()
	{
		if (this.hand != null)
		{
			this.hand.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Polls the static state every frame. The result handlers it calls are guarded by checkDelay,
	/// so repeated frames in the same state do nothing more.
	/// </summary>
	public virtual void Update()
	{
		if (this.checkGameOver)
		{
			GameManager.timeGameOver += Time.deltaTime;
		}
		if (GameManager.state == GameManager.State.StartGame)
		{
			// Frame counter, not seconds: with the threshold of 2, Playing begins on the second
			// Update.
			this.sec += 1f;
			if (this.sec >= 2f)
			{
				GameManager.state = GameManager.State.Playing;
				this.sec = 0f;
			}
		}
		if (GameManager.state == GameManager.State.Win)
		{
			this.Win();
		}
		if (GameManager.state == GameManager.State.GameOver)
		{
			this.GameOver();
		}
		if (GameManager.state == GameManager.State.WinMulti)
		{
			this.WinMulti();
		}
		if (GameManager.state == GameManager.State.LoseMulti)
		{
			this.LoseMulti();
		}
		// Boss world has a time limit. Once timebonus reaches 600 the out-of-time sequence starts,
		// and checkDelay keeps it from restarting.
		if (this.isBossWorld && this.timeController.timebonus >= 600)
		{
			this.OutOfTime();
		}
	}

	private void OutOfTime()
	{
		if (!this.checkDelay)
		{
			Time.timeScale = 1f;
			this.uiGameplayController.btnPause.gameObject.SetActive(false);
			this.checkDelay = true;
			// The player flies up to local y 1500 over 2 seconds with an accelerating ease. The
			// dialog appears only when the tween completes.
			Player.Instance.gameObject.transform.DOLocalMoveY(1500f, 2f, false).SetEase(Ease.InQuad).OnComplete(new TweenCallback(this.ShowOutOfTime));
		}
	}

	private void ShowOutOfTime()
	{
		// The activeInHierarchy check keeps the dialog setup from running twice if the callback
		// fires again.
		if (!this.uiGameplayController.dialogOutOfTime.activeInHierarchy)
		{
			Time.timeScale = 1f;
			this.uiGameplayController.HideUiObj();
			this.uiGameplayController.dialogOutOfTime.SetActive(true);
		}
	}

	/// <summary>
	/// Same fly-off sequence as OutOfTime, ending in ShowWin. It shares checkDelay with OutOfTime
	/// and GameOver, so whichever result starts first blocks the others.
	/// </summary>
	private void Win()
	{
		if (!this.checkDelay)
		{
			Time.timeScale = 1f;
			this.uiGameplayController.btnPause.gameObject.SetActive(false);
			this.checkDelay = true;
			Player.Instance.gameObject.transform.DOLocalMoveY(1500f, 2f, false).SetEase(Ease.InQuad).OnComplete(new TweenCallback(this.ShowWin));
		}
	}

	/// <summary>
	/// Works out and grants the win reward for the current mode, then opens the win dialog. The
	/// dialogWin check makes the body run once per display.
	/// </summary>
	private void ShowWin()
	{
		AdVedioCallBack.Instance.ShowDelayFullScreen("12");
		// Logs the level-10 pass once per install, only for plain campaign; the "eventFire" pref
		// keeps it from logging again.
		if (GameManager.levelScene == 10 && !this.bossCampaign && !this.isEvent && !this.isTournament && !this.endless && !this.fourPvP && !this.multiPlayer && PlayerPrefs.GetInt("eventFire", 0) == 0 && !this.isBossWorld)
		{
			PlayerPrefs.SetInt("eventFire", 1);
			FirebaseAnalytics.LogEvent("Campaign_PassLevel_10");
		}
		if (!this.uiGameplayController.dialogWin.activeInHierarchy)
		{
			Time.timeScale = 1f;
			this.uiGameplayController.HideUiObj();
			if (!this.bossCampaign)
			{
				if (this.isEvent)
				{
					if (GameManager.levelScene != 20)
					{
						// Event level below 20: pays 10 × its per-level entry (level 3 gives 10 ×
						// 40 = 400) and unlocks the next event level.
						GameManager.goldMake = 10 * this.eventCoinPerWave[GameManager.levelScene - 1];
						PlayerPrefs.SetInt("LevelEventD", GameManager.levelScene + 1);
					}
					else
					{
						// The final event level sets the all-passed flag. After a relife it pays
						// the full reward minus the goldMake already recorded.
						if (PlayerPrefs.GetInt("PassAllEventD", 0) == 0)
						{
							PlayerPrefs.SetInt("PassAllEventD", 1);
						}
						if (!GameManager.relifeInlevel)
						{
							GameManager.goldMake = 10 * this.eventCoinPerWave[GameManager.levelScene - 1];
						}
						else
						{
							GameManager.goldMake = 10 * this.eventCoinPerWave[GameManager.levelScene - 1] - GameManager.goldMake;
						}
					}
					// The event coins are paid into the event balance ("Dcoin") that the Event scene shows.
					PlayerPrefs.SetInt("Dcoin", PlayerPrefs.GetInt("Dcoin") + GameManager.goldMake);
					ItemManager.statusFirstGame = true;
					ItemManager.startShip = 0;
					ItemManager.activeBoom = false;
					ItemManager.activeInvi = false;
					ItemManager.life = false;
				}
				else if (this.isBossWorld)
				{
					ItemManager.startShip = 0;
					ItemManager.activeBoom = false;
					ItemManager.activeInvi = false;
					ItemManager.life = false;
				}
				else
				{
					// First clear of the highest unlocked campaign level. The else branch handles
					// replays of lower levels or levels past MAX_LEVEL.
					if (GameManager.levelScene == PlayerPrefs.GetInt("Level", 1) && GameManager.levelScene <= SyncDataUtil.MAX_LEVEL)
					{
						PlayerPrefs.SetInt("PassCampaign" + GameManager.levelScene, 1);
						ItemManager.statusFirstGame = true;
						// Every fourth level unlocks its boss by writing the level into
						// "LevelBoss" and "LevelBossSee" before the boss values are refreshed.
						if (GameManager.levelScene % 4 == 0)
						{
							PlayerPrefs.SetInt("LevelBoss", GameManager.levelScene);
							PlayerPrefs.SetInt("LevelBossSee", GameManager.levelScene);
							Singleton<ItemManager>.Instance.UpdateValueBoss();
							if (ItemManager.vip > 3)
							{
								GameManager.goldMake += 100;
							}
							else
							{
								GameManager.goldMake += 20;
							}
						}

						// First-clear gold is 1000 + 100 per level after the first, then ×1.2 with
						// the subscription and ×2 with x2Gold. Level 5 gives 1400, then 1680, then
						// 3360.
						GameManager.goldMake = 1000 + 100 * (GameManager.levelScene - 1);
						if(PlayerPrefs.GetInt("Golden_Subscription") == 1) {
							GameManager.goldMake = (int)(GameManager.goldMake * 1.2f);
						}
						if(PlayerPrefs.GetInt("x2Gold") == 1) {
							goldMake = 2 * goldMake;
						}
						base.StartCoroutine(this.ShowGold(GameManager.goldMake));
						// Achievement, analytics and the Facebook level event are counted only
						// below MAX_LEVEL and outside the tutorial.
						if (GameManager.levelScene < SyncDataUtil.MAX_LEVEL && !this.bossCampaign && !TSingleton<GameContext>.Instance.isTutorial)
						{
							AchivermentManager.levelPassCampaignMode++;
							Singleton<AchivermentManager>.Instance.UpdateData();
							if (GameManager.levelScene == 10)
							{
								FirebaseAnalytics.LogEvent(string.Concat(new object[]
								{
									"Campaign_WIN_LV_",
									GameManager.levelScene,
									"_",
									GameManager.difficultLevelCampaign
								}), "Android:" + GameManager.levelScene, null);
							}
							Singleton<AnalysticManager>.Instance.WinCamPaign((LevelCaimpaign)GameManager.difficultLevelCampaign, GameManager.levelScene);
							GAMESTATE.lastLoseLevel = 0;
							Dictionary<string, object> dictionary = new Dictionary<string, object>();
							dictionary["fb_content_id"] = "Campaign";
							dictionary["fb_level"] = AchivermentManager.levelPassCampaignMode;
							SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_level_achieved", 1f, dictionary);
						}
						ItemManager.isPassCampaign = true;
					}
					else
					{
						// Replay: the pass value stored for the level is compared with the
						// difficulty just played. When they match, the player has cleared the next
						// difficulty step, which is recorded (capped at 3) and pays the larger
						// reward.
						if (PlayerPrefs.GetInt("PassCampaign" + GameManager.levelScene, 1) == GameManager.difficultLevelCampaign)
						{
							int num = GameManager.difficultLevelCampaign + 1;
							if (num > 3)
							{
								num = 3;
							}
							PlayerPrefs.SetInt("PassCampaign" + GameManager.levelScene, num);
							if(GameManager.levelScene < 41) {
								// Larger replay reward, for example level 12, wave 10, difficulty
								// 1: (21 × 100) + 21 × 10 = 2310, then × 1.25 = 2887, then +20
								// boss-level bonus at vip 3 or less = 2907.
								GameManager.goldMake = (GameManager.levelScene + 9) * 100;
							} else {
								GameManager.goldMake = (GameManager.levelScene / 2 + 30) * 100;
							}
							
							GameManager.goldMake += (9 + GameManager.levelScene) * LevelManager.Instance.GetWave();
							GameManager.goldMake = (int)(GameManager.goldMake * (1f + (float)GameManager.difficultLevelCampaign * 0.25f));
							if (GameManager.levelScene % 4 == 0)
							{
								if (ItemManager.vip > 3)
								{
									GameManager.goldMake += 100;
								}
								else
								{
									GameManager.goldMake += 20;
								}
							}
							if(PlayerPrefs.GetInt("x2Gold") == 1) {
								goldMake = 2 * goldMake;
							}
							if(PlayerPrefs.GetInt("Golden_Subscription") == 1) {
								GameManager.goldMake = (int)(GameManager.goldMake * 1.2f);
							}
							base.StartCoroutine(this.ShowGold(GameManager.goldMake));
						}
						else
						{
							if(GameManager.levelScene < 41) {
								// Smaller repeat reward with a per-level base of ×10, so the same
								// example gives 210 + 210 = 420, then × 1.25 = 525, then +20 =
								// 545.
								GameManager.goldMake = (GameManager.levelScene + 9) * 10;
							} else {
								GameManager.goldMake = (GameManager.levelScene / 2 + 30) * 10;
							}
							GameManager.goldMake += (9 + GameManager.levelScene) * LevelManager.Instance.GetWave();
							GameManager.goldMake = (int)(GameManager.goldMake * (1f + (float)GameManager.difficultLevelCampaign * 0.25f));
							if (GameManager.levelScene % 4 == 0)
							{
								if (ItemManager.vip > 3)
								{
									GameManager.goldMake += 100;
								}
								else
								{
									GameManager.goldMake += 20;
								}
							}
							if(PlayerPrefs.GetInt("x2Gold") == 1) {
								goldMake = 2 * goldMake;
							}
							// Level 0 is the trial level: it pays no gold and leaves for the
							// Upgrade scene through EndTrial.
							if (GameManager.levelScene == 0)
							{
								base.StartCoroutine(this.EndTrial());
								ItemManager.startShip = 0;
								return;
							}
							if(PlayerPrefs.GetInt("Golden_Subscription") == 1) {
								goldMake = (int)(goldMake * 1.2f);
							}
							base.StartCoroutine(this.ShowGold(GameManager.goldMake));
						}
						if (GameManager.levelScene == 10)
						{
							FirebaseAnalytics.LogEvent(string.Concat(new object[]
							{
								"Campaign_WIN_LV_",
								GameManager.levelScene,
								"_",
								GameManager.difficultLevelCampaign
							}), "Android:" + GameManager.levelScene, null);
						}
						Singleton<AnalysticManager>.Instance.WinCamPaign((LevelCaimpaign)GameManager.difficultLevelCampaign, GameManager.levelScene);
						GAMESTATE.lastLoseLevel = 0;
					}
					// Boost items bought for this run are cleared after any campaign win.
					// DailyTaskManager gets the gold from this result.
					ItemManager.startShip = 0;
					ItemManager.activeBoom = false;
					ItemManager.activeInvi = false;
					ItemManager.life = false;
					DailyTaskManager.UpdateData(GameManager.goldMake, 0, 0, 0);
				}
			}
			else
			{
				// A win gives the boss its star for the difficulty beaten (1 easy, 2 medium, 3 hard),
				// which the boss tab reads.
				if (PlayerPrefs.GetInt("StarBoss" + GameManager.levelScene, 0) < GameManager.difficultLevelBoss)
				{
					PlayerPrefs.SetInt("StarBoss" + GameManager.levelScene, GameManager.difficultLevelBoss);
				}
				// Boss daily quests: one win, one for a difficulty above 1, plus the gold value
				// held in goldMake.
				DailyQuestManager.UpdateData(1, TypeDailyQuest.BOSS, 6);
				DailyQuestManager.UpdateData(GameManager.difficultLevelBoss > 1 ? 1 : 0, TypeDailyQuest.BOSS, 7);
				DailyQuestManager.UpdateData(GameManager.goldMake, TypeDailyQuest.BOSS, 8);
			}
			this.uiGameplayController.dialogWin.SetActive(true);
		}
	}

	/// <summary>
	/// Grants the gold at once on the first coroutine step. The one-second wait that follows delays
	/// nothing else.
	/// </summary>
	private IEnumerator ShowGold(int goldUp)
	{
		Singleton<GoldInapp>.Instance.UpdateGold(goldUp, CollectGold.Campaign);
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Trial exit: after 1.5 seconds the active skin of ships 1 to 5 and 7 is reloaded from
	/// "SkinActive" keys before the Upgrade scene loads.
	/// </summary>
	private IEnumerator EndTrial()
	{
		yield return new WaitForSeconds(1.5f);
		ItemManager.indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive" + 1, 0);
		ItemManager.indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive" + 2, 0);
		ItemManager.indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive" + 3, 0);
		ItemManager.indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive" + 4, 0);
		ItemManager.indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive" + 5, 0);
		ItemManager.indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive" + 7, 0);
		CrossAdsManager.Instance.HideFloatAds();
		Singleton<WaitScene>.Instance.LoadScene("Upgrade");
		yield break;
	}

	/// <summary>
	/// Waits two seconds so the result dialog is up before the gold gain is shown.
	/// </summary>
	private IEnumerator GoldUp(int gold)
	{
		yield return new WaitForSeconds(2f);
		Singleton<GoldInapp>.Instance.ShowGoldUp(gold);
		yield break;
	}

	/// <summary>
	/// Recursive triangular sum n + (n-1) + … + 1. It returns 0 for n ≤ 0, so GetSumDown(4) = 10.
	/// </summary>
	private int GetSumDown(int n)
	{
		if (n <= 0)
		{
			return 0;
		}
		return this.GetSumDown(n - 1) + n;
	}

	/// <summary>
	/// End of an endless or tournament run. A tournament uploads the wave and time; plain endless
	/// pays gold, updates achievements, quests and the high wave, and fetches the leaderboard. The
	/// dialogEndless check makes the body run once.
	/// </summary>
	public void ShowEndLess()
	{
		if (!this.uiGameplayController.dialogEndless.activeInHierarchy)
		{
			Time.timeScale = 1f;
			this.checkGameOver = true;
			TSingleton<TournamentHandler>.Instance.checkUpdate = false;
			if (this.isTournament)
			{
				if (!this.endEvent)
				{
					// Formats timebonus as a zero-padded minutes:seconds string, so 125 gives
					// "02:05".
					string arg = ((Singleton<TimeController>.Instance.timebonus / 60 >= 10) ? (Singleton<TimeController>.Instance.timebonus / 60 + string.Empty) : (0 + string.Empty + (Singleton<TimeController>.Instance.timebonus / 60))) + ":" + ((Singleton<TimeController>.Instance.timebonus % 60 >= 10) ? (Singleton<TimeController>.Instance.timebonus % 60 + string.Empty) : (0 + string.Empty + (Singleton<TimeController>.Instance.timebonus % 60)));
					HackChecker.instance.CheckTournamentResult(LevelManager.Instance.GetWave());
					if (!HackChecker.isHacker)
					{
						// Results flagged by the checker are not sent, but checkUpdate is still
						// turned back on so the handler resumes either way.
						TSingleton<TournamentHandler>.Instance.SendUserMatchInfo(LevelManager.Instance.GetWave(), arg, delegate
						{
							TSingleton<TournamentHandler>.Instance.checkUpdate = true;
						});
					}
					else
					{
						TSingleton<TournamentHandler>.Instance.checkUpdate = true;
					}
					if (LevelManager.Instance.GetWave() > PlayerPrefs.GetInt("HighWaveTournament", 0))
					{
						PlayerPrefs.SetInt("HighWaveTournament", LevelManager.Instance.GetWave());
					}
				}
				this.uiGameplayController.dialogEndless.SetActive(true);
				this.uiGameplayController.HideUiObj();
			}
			else
			{
				this.uiGameplayController.HideUiObj();
				// The run has ended, so the resume flag is cleared and a later endless start
				// begins fresh.
				PlayerPrefs.SetInt("SaveGame", 0);
				// Endless gold is 10 per wave plus twice the triangular sum of the waves before
				// the last. Wave 5 gives 50 + 2 × 10 = 70. Each full ten waves adds 20, or 100
				// above vip 3, and x2Gold doubles the total.
				int num = 10 * LevelManager.Instance.GetWave() + 2 * this.GetSumDown(LevelManager.Instance.GetWave() - 1);
				GameManager.goldMake = num;
				if (ItemManager.vip > 3)
				{
					GameManager.goldMake += 100 * (LevelManager.Instance.GetWave() / 10);
				}
				else
				{
					GameManager.goldMake += 20 * (LevelManager.Instance.GetWave() / 10);
				}
				if(PlayerPrefs.GetInt("x2Gold") == 1) {
					goldMake = 2 * goldMake;
				}
				base.StartCoroutine(this.ShowGold(GameManager.goldMake));
				AchivermentManager.timesPlayEndless++;
				DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, 9);
				DailyQuestManager.UpdateData(LevelManager.Instance.GetWave(), TypeDailyQuest.ENDLESS, 10);
				if (AchivermentManager.maxWavePassEndless < LevelManager.Instance.GetWave())
				{
					AchivermentManager.maxWavePassEndless = LevelManager.Instance.GetWave();
					Singleton<AchivermentManager>.Instance.UpdateData();
				}
				DailyTaskManager.UpdateData(0, GameManager.goldMake, 0, 0);
				// A new high wave is kept with its time and posted to the endless board, which the
				// result then shows.
				if (LevelManager.Instance.GetWave() > PlayerPrefs.GetInt("HighWave", 0))
				{
					PlayerPrefs.SetInt("HighWave", LevelManager.Instance.GetWave());
					Singleton<ItemManager>.Instance.SetBestTimeEndless(this.timeController.timebonus);
					TSingleton<FirebaseManager>.Instance.PushDataEndless(LevelManager.Instance.GetWave(), this.timeController.timebonus);
				}
				TSingleton<FirebaseManager>.Instance.GetTop30EndLess();
				Singleton<AnalysticManager>.Instance.EndLess(LevelManager.Instance.GetWave());
				this.uiGameplayController.dialogEndless.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Loss result for non-endless modes. Boss campaign gets no reward here. Event pays coins for
	/// the waves cleared, and campaign pays gold for the waves cleared and records the lost level.
	/// </summary>
	public void ShowLose()
	{
		AdVedioCallBack.Instance.ShowDelayFullScreen("12");
		if (!UIGameplay.instance.dialogLose.activeInHierarchy)
		{
			// Cleared before any reward is worked out, so the relife subtractions below start from
			// 0.
			GameManager.goldMake = 0;
			Time.timeScale = 1f;
			this.checkGameOver = true;
			UIGameplay.instance.HideUiObj();
			if (!this.bossCampaign)
			{
				if (this.isEvent)
				{
					if (!GameManager.relifeInlevel)
					{
						// Event loss pays the per-level entry for each wave cleared, for example
						// level 3 at wave 5 gives 4 × 40 = 160.
						GameManager.goldMake = (LevelManager.Instance.GetWave() - 1) * this.eventCoinPerWave[GameManager.levelScene - 1];
					}
					else
					{
						GameManager.goldMake = (LevelManager.Instance.GetWave() - 1) * this.eventCoinPerWave[GameManager.levelScene - 1] - GameManager.goldMake;
					}
					PlayerPrefs.SetInt("Dcoin", PlayerPrefs.GetInt("Dcoin") + GameManager.goldMake);
					ItemManager.statusFirstGame = true;
					ItemManager.startShip = 0;
					ItemManager.activeBoom = false;
					ItemManager.activeInvi = false;
					ItemManager.life = false;
				}
				else if (this.isBossWorld)
				{
					ItemManager.statusFirstGame = true;
					ItemManager.startShip = 0;
					ItemManager.activeBoom = false;
					ItemManager.activeInvi = false;
					ItemManager.life = false;
				}
				else
				{
					// Reaching the boss wave of a fourth level (wave 10, or wave 9 on level 4)
					// marks the boss as seen if it is above the current boss level, even on a
					// loss.
					if (GameManager.levelScene % 4 == 0 && (LevelManager.Instance.GetWave() == 10 || (LevelManager.Instance.GetWave() == 9 && GameManager.levelScene == 4)) && ItemManager.lvBoss < GameManager.levelScene)
					{
						PlayerPrefs.SetInt("LevelBossSee", GameManager.levelScene);
						Singleton<ItemManager>.Instance.UpdateValueBoss();
					}
					ItemManager.powerUp = false;
					ItemManager.superPower = false;
					ItemManager.life = false;
					ItemManager.startShip = 0;
					if (GameManager.levelScene == 0)
					{
						base.StartCoroutine(this.EndTrial());
						ItemManager.startShip = 0;
						return;
					}
					// Loss gold is (10 + level) per cleared wave, so level 7 at wave 5 gives 17 ×
					// 4 = 68. This is doubled with x2Gold before it is granted.
					int num = (10 + GameManager.levelScene) * (LevelManager.Instance.GetWave() - 1);
					if(PlayerPrefs.GetInt("x2Gold") == 1) {
						num = 2 * num;
					}
					if (!GameManager.relifeInlevel)
					{
						base.StartCoroutine(this.ShowGold(num));
					}
					else
					{
						base.StartCoroutine(this.ShowGold(num - GameManager.goldMake));
					}
					GameManager.goldMake = num;
					if(PlayerPrefs.GetInt("Golden_Subscription") == 1) {
						GameManager.goldMake = (int)(GameManager.goldMake * 1.2f);
					}
					DailyTaskManager.UpdateData(GameManager.goldMake, 0, 0, 0);
					Singleton<AnalysticManager>.Instance.LoseCamPaign((LevelCaimpaign)GameManager.difficultLevelCampaign, GameManager.levelScene);
					GAMESTATE.lastLoseLevel = GameManager.levelScene;
				}
			}
			UIGameplay.instance.dialogLose.SetActive(true);
		}
	}

	/// <summary>
	/// Called by Update while the state is GameOver. It pauses the bullet timer, counts the death
	/// and offers save-me for the first 2 deaths (3 at vip 5 or higher), except on the trial level
	/// and in boss world. Otherwise it goes straight to the endless or loss result.
	/// </summary>
	private void GameOver()
	{
		if (!this.checkDelay)
		{
			Time.timeScale = 1f;
			UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
			int num = 0;
			GameManager.countSave++;
			if (ItemManager.vip < 5)
			{
				num = 2;
			}
			else
			{
				num = 3;
			}
			if (GameManager.countSave <= num && GameManager.levelScene != 0 && !this.isBossWorld)
			{
				UIGameplay.instance.ShowSaveMe();
			}
			else if (this.endless)
			{
				this.ShowEndLess();
			}
			else
			{
				this.ShowLose();
			}
			UIGameplay.instance.btnPause.gameObject.SetActive(false);
			this.checkDelay = true;
		}
	}

	/// <summary>
	/// Gives one crystal when CheckDropCrystal allows it, then increases that mode's per-tier
	/// counter in PlayerPrefs. The key built here must match the one CheckDropCrystal reads, or the
	/// cap would never be reached.
	/// </summary>
	public void DropCrystal()
	{
		if (TSingleton<GameContext>.Instance.isTutorial)
		{
			return;
		}
		if (GameManager.levelScene == 0)
		{
			return;
		}
		if (this.CheckDropCrystal())
		{
			Singleton<DropCrystalView>.Instance.Show();
			Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.BossMode);
			// Modes are tested as boss campaign, multiplayer, endless, four-player, then campaign.
			// This is the same order CheckDropCrystal uses, so the check and the counter always
			// use the same key.
			if (this.bossCampaign)
			{
				PlayerPrefs.SetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					GameManager.difficultLevelBoss + string.Empty,
					GameManager.levelScene
				}), PlayerPrefs.GetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					GameManager.difficultLevelBoss + string.Empty,
					GameManager.levelScene
				}), 0) + 1);
			}
			else if (this.multiPlayer)
			{
				PlayerPrefs.SetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					Singleton<NameBossView>.Instance.typeBossNow + string.Empty,
					LevelManager.Instance.GetWave() / 5 * 4
				}), PlayerPrefs.GetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					Singleton<NameBossView>.Instance.typeBossNow + string.Empty,
					LevelManager.Instance.GetWave() / 5 * 4
				}), 0) + 1);
			}
			else if (this.endless)
			{
				// Endless counters are keyed by the ten-wave tier times 4: wave 25 gives
				// "CrystalDrop1" + 8.
				PlayerPrefs.SetInt(string.Concat(new object[]
				{
					"CrystalDrop1",
					LevelManager.Instance.GetWave() / 10 * 4
				}), PlayerPrefs.GetInt(string.Concat(new object[]
				{
					"CrystalDrop1",
					LevelManager.Instance.GetWave() / 10 * 4
				}), 0) + 1);
			}
			else if (this.fourPvP)
			{
				PlayerPrefs.SetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					Singleton<NameBossView>.Instance.typeBossNow + string.Empty,
					Singleton<NameBossView>.Instance.levelBossNow * 4
				}), PlayerPrefs.GetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					Singleton<NameBossView>.Instance.typeBossNow + string.Empty,
					Singleton<NameBossView>.Instance.levelBossNow * 4
				}), 0) + 1);
			}
			else
			{
				PlayerPrefs.SetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					GameManager.difficultLevelCampaign + 1 + string.Empty,
					GameManager.levelScene
				}), PlayerPrefs.GetInt(string.Concat(new object[]
				{
					"CrystalDrop",
					GameManager.difficultLevelCampaign + 1 + string.Empty,
					GameManager.levelScene
				}), 0) + 1);
			}
		}
		// Rerolls after every call, whether or not a crystal dropped, so each check gets a fresh
		// chance.
		this.percentDrop = Random.Range(0, 100);
	}

	/// <summary>
	/// Returns true when the current roll is under the mode's chance and the tier counter is below
	/// its cap in maxValueCr. An unlisted difficulty or boss type skips the chance test and is
	/// limited only by the cap.
	/// </summary>
	public bool CheckDropCrystal()
	{
		float num = 1f;
		// The subscription raises only the boss-campaign chances by ×1.5, for example difficulty 1
		// goes from under 20 to under 30.
		if(PlayerPrefs.GetInt("Crystal_Subcription", 0) == 1) {
			num = 1.5f;
		}
		if (this.bossCampaign)
		{
			if (GameManager.difficultLevelBoss == 1 && (float)this.percentDrop >= 20f*num)
			{
				return false;
			}
			if (GameManager.difficultLevelBoss == 2 && (float)this.percentDrop >= 30f*num)
			{
				return false;
			}
			if (GameManager.difficultLevelBoss == 3 && (float)this.percentDrop >= 40f*num)
			{
				return false;
			}
			Debug.Log(GameManager.levelScene);
			// Cap index is levelScene / 4 - 1 for boss levels 4, 8, …, 40 in the ten-entry
			// maxValueCr; later bosses use its last cap. A levelScene below 4 gives index -1 and throws.
			if (PlayerPrefs.GetInt(string.Concat(new object[]
			{
				"CrystalDrop",
				GameManager.difficultLevelBoss + string.Empty,
				GameManager.levelScene
			}), 0) >= this.maxValueCr[Mathf.Min(GameManager.levelScene / 4, this.maxValueCr.Length) - 1])
			{
				return false;
			}
		}
		else if (this.multiPlayer)
		{
			if (Singleton<NameBossView>.Instance.typeBossNow == 1 && this.percentDrop >= 20)
			{
				return false;
			}
			if (Singleton<NameBossView>.Instance.typeBossNow == 2 && this.percentDrop >= 30)
			{
				return false;
			}
			if (Singleton<NameBossView>.Instance.typeBossNow == 3 && this.percentDrop >= 40)
			{
				return false;
			}
			if (PlayerPrefs.GetInt(string.Concat(new object[]
			{
				"CrystalDrop",
				Singleton<NameBossView>.Instance.typeBossNow + string.Empty,
				LevelManager.Instance.GetWave() / 5 * 4
			}), 0) >= this.maxValueCr[LevelManager.Instance.GetWave() / 5 - 1])
			{
				return false;
			}
		}
		else if (this.endless)
		{
			if (GameManager.difficultLevelCampaign == 1 && this.percentDrop >= 30)
			{
				return false;
			}
			// Endless tier index: waves 10–19 use cap 0, 20–29 cap 1, and so on. Waves below 10 or
			// past the last tier never drop.
			int capIndex = LevelManager.Instance.GetWave() / 10 - 1;
			if (this.maxValueCr.Length > capIndex && capIndex >= 0)
			{
				if (PlayerPrefs.GetInt("CrystalDrop1" + LevelManager.Instance.GetWave() / 10 * 4, 0) >= this.maxValueCr[capIndex])
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		else if (this.fourPvP)
		{
			if (Singleton<NameBossView>.Instance.typeBossNow == 1 && this.percentDrop >= 20)
			{
				return false;
			}
			if (Singleton<NameBossView>.Instance.typeBossNow == 2 && this.percentDrop >= 30)
			{
				return false;
			}
			if (Singleton<NameBossView>.Instance.typeBossNow == 3 && this.percentDrop >= 40)
			{
				return false;
			}
			if (PlayerPrefs.GetInt(string.Concat(new object[]
			{
				"CrystalDrop",
				Singleton<NameBossView>.Instance.typeBossNow + string.Empty,
				Singleton<NameBossView>.Instance.levelBossNow * 4
			}), 0) >= this.maxValueCr[Singleton<NameBossView>.Instance.levelBossNow - 1])
			{
				return false;
			}
		}
		else
		{
			// Campaign chance rises with difficulty: under 20, 30 and 40 for difficulties 0, 1 and
			// 2. The cap tier is levelScene / 4 - 1, so level 8 uses cap 55.
			if (GameManager.difficultLevelCampaign == 0 && this.percentDrop >= 20)
			{
				return false;
			}
			if (GameManager.difficultLevelCampaign == 1 && this.percentDrop >= 30)
			{
				return false;
			}
			if (GameManager.difficultLevelCampaign == 2 && this.percentDrop >= 40)
			{
				return false;
			}
			if (PlayerPrefs.GetInt(string.Concat(new object[]
			{
				"CrystalDrop",
				GameManager.difficultLevelCampaign + 1 + string.Empty,
				GameManager.levelScene
			}), 0) >= this.maxValueCr[GameManager.levelScene / 4 - 1])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Moves to WinMulti only from a state that is not already a multiplayer result or
	/// DontLoadMulti, so the first of a win or lose report wins the race.
	/// </summary>
	public void ShowWinMulti()
	{
		if (GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti || GameManager.state == GameManager.State.DontLoadMulti)
		{
			return;
		}
		GameManager.state = GameManager.State.WinMulti;
	}

	public void ShowLoseMulti()
	{
		if (GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti || GameManager.state == GameManager.State.DontLoadMulti)
		{
			return;
		}
		GameManager.state = GameManager.State.LoseMulti;
	}

	/// <summary>
	/// Update calls this every frame while the state is WinMulti. Until the invoked
	/// ShowVictoryMulti sets checkDelay, each frame schedules another call, and the dialogWin check
	/// in ShowVictoryMulti lets only the first pay out.
	/// </summary>
	public void WinMulti()
	{
		if (!this.checkDelay)
		{
			base.Invoke("ShowVictoryMulti", 2f);
		}
	}

	/// <summary>
	/// Pays twice the bet in the bet's currency, which is the two-player pot.
	/// </summary>
	private void UpdateWinGoldOrCrystal(PvPGameConfig config)
	{
		if (config.betType == BetType.Crystal)
		{
			Singleton<GoldInapp>.Instance.UpdateCrystal(2 * config.bet, CollectCrystal.PvP);
		}
		else
		{
			Singleton<GoldInapp>.Instance.UpdateGold(2 * config.bet, CollectGold.PvP);
		}
	}

	public void ShowVictoryMulti()
	{
		this.checkDelay = true;
		if (!this.uiGameplayController.dialogWin.activeInHierarchy)
		{
			this.uiGameplayController.dialogWin.SetActive(true);
			// Two-player gold: 10 per cleared wave plus three times the triangular sum of cleared
			// waves, floored at 0. Wave 6 gives 50 + 3 × 15 = 95, and a gold bet of 50 adds 100
			// for 195. A crystal bet is paid separately.
			int num = 10 * (LevelManager.Instance.GetWave() - 1) + 3 * this.GetSumDown(LevelManager.Instance.GetWave() - 1);
			if (ItemManager.vip > 3)
			{
				num += 100 * (LevelManager.Instance.GetWave() / 10);
			}
			else
			{
				num += 20 * (LevelManager.Instance.GetWave() / 10);
			}
			if (num < 0)
			{
				num = 0;
			}
			GameManager.goldAddMulti = num;
			PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
			if (config.betType == BetType.Crystal)
			{
				Singleton<GoldInapp>.Instance.UpdateCrystal(2 * config.bet, CollectCrystal.PvP);
			}
			else
			{
				num += config.bet * 2;
			}
			// Rank points grow by the room's win amount with no cap. The win count and the win
			// percentage are then sent to the peer.
			int rankPoint = PlayerPrefs.GetInt("RankPoint", 0);
			rankPoint += RoomManager.winPointEnd;
			PlayerPrefs.SetInt("RankPoint", rankPoint);
			DailyTaskManager.UpdateData(0, 0, 0, num);
			base.StartCoroutine(this.GoldUp(num));
			this.uiGameplayController.HideUiObj();
			if (this.player != null)
			{
				this.player.SetActive(false);
			}
			PlayerPrefs.SetInt("WinMulti2", PlayerPrefs.GetInt("WinMulti2", 0) + 1);
			PvPGameManager.playerData.winPercent = Singleton<ItemManager>.Instance.GetWLPercent(2);
			TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
			ItemManager.loadSuccess = false;
			ItemManager.peerLoadSuccess = false;
			Singleton<AnalysticManager>.Instance.WinPVP(TypePvP.PVP2, config.bet);
		}
	}

	/// <summary>
	/// Pauses the bullet timer right away and shows the loss after two seconds. It repeats each
	/// frame until ShowFailMulti sets checkDelay, as in WinMulti.
	/// </summary>
	public void LoseMulti()
	{
		if (!this.checkDelay)
		{
			UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
			base.Invoke("ShowFailMulti", 2f);
		}
	}

	public void ShowFailMulti()
	{
		this.checkDelay = true;
		if (!this.uiGameplayController.dialogLose.activeInHierarchy)
		{
			this.uiGameplayController.dialogLose.SetActive(true);
			// Same participation gold formula as the win, but with no bet paid. Rank points drop
			// by the room's loss amount and never go below 0.
			int num = 10 * (LevelManager.Instance.GetWave() - 1) + 3 * this.GetSumDown(LevelManager.Instance.GetWave() - 1);
			if (ItemManager.vip > 3)
			{
				num += 100 * (LevelManager.Instance.GetWave() / 10);
			}
			else
			{
				num += 20 * (LevelManager.Instance.GetWave() / 10);
			}
			if (num < 0)
			{
				num = 0;
			}
			int rankPoint = PlayerPrefs.GetInt("RankPoint", 0);
			rankPoint -= RoomManager.losePointEnd;
			if (rankPoint < 0)
			{
				rankPoint = 0;
			}
			PlayerPrefs.SetInt("RankPoint", rankPoint);
			DailyTaskManager.UpdateData(0, 0, 0, num);
			base.StartCoroutine(this.GoldUp(num));
			this.uiGameplayController.HideUiObj();
			ItemManager.loadSuccess = false;
			ItemManager.peerLoadSuccess = false;
			PlayerPrefs.SetInt("LoseMulti2", PlayerPrefs.GetInt("LoseMulti2", 0) + 1);
			PvPGameManager.playerData.winPercent = Singleton<ItemManager>.Instance.GetWLPercent(2);
			Singleton<AnalysticManager>.Instance.LosePVP(TypePvP.PVP2, TSingleton<PvPGameFlowHandler>.Instance.Config.bet);
		}
	}

	/// <summary>
	/// Four-player loss. The Win4Pvp and Lose4PvP states plus checkDelay make the first win or loss
	/// call final. The wave bonus counts every five waves instead of ten.
	/// </summary>
	public void ShowLosePvP4Player()
	{
		if (GameManager.state != GameManager.State.Win4Pvp && GameManager.state != GameManager.State.Lose4PvP && !this.checkDelay)
		{
			this.checkDelay = true;
			GameManager.state = GameManager.State.Lose4PvP;
			this.uiGameplayController.dialogLose.SetActive(true);
			int num = 10 * (LevelManager.Instance.GetWave() - 1) + 3 * this.GetSumDown(LevelManager.Instance.GetWave() - 1);
			if (ItemManager.vip > 3)
			{
				num += 100 * (LevelManager.Instance.GetWave() / 5);
			}
			else
			{
				num += 20 * (LevelManager.Instance.GetWave() / 5);
			}
			if (num < 0)
			{
				num = 0;
			}
			GameManager.goldAddMulti = num;
			int rankPoint = PlayerPrefs.GetInt("RankPoint", 0);
			rankPoint -= RoomManager.losePointEnd;
			if (rankPoint < 0)
			{
				rankPoint = 0;
			}
			PlayerPrefs.SetInt("RankPoint", rankPoint);
			base.StartCoroutine(this.GoldUp(num));
			this.uiGameplayController.HideUiObj();
			ItemManager.loadSuccess = false;
			PlayerPrefs.SetInt("LoseMulti4", PlayerPrefs.GetInt("LoseMulti4", 0) + 1);
			PvPGameManager.playerData.winPercent = Singleton<ItemManager>.Instance.GetWLPercent(4);
			Singleton<AnalysticManager>.Instance.LosePVP(TypePvP.PVP4, TSingleton<PvPGameFlowHandler>.Instance.Config.bet);
		}
	}

	/// <summary>
	/// Four-player win: a gold bet adds bet × maxPlayer to the wave gold, and a crystal bet pays
	/// that pot in crystals without showing gold.
	/// </summary>
	public void ShowWinPvP4Player()
	{
		if (GameManager.state != GameManager.State.Win4Pvp && GameManager.state != GameManager.State.Lose4PvP && !this.checkDelay)
		{
			this.checkDelay = true;
			GameManager.state = GameManager.State.Win4Pvp;
			this.uiGameplayController.dialogWin.SetActive(true);
			int num = 10 * (LevelManager.Instance.GetWave() - 1) + 3 * this.GetSumDown(LevelManager.Instance.GetWave() - 1);
			if (ItemManager.vip > 3)
			{
				num += 100 * (LevelManager.Instance.GetWave() / 5);
			}
			else
			{
				num += 20 * (LevelManager.Instance.GetWave() / 5);
			}
			GameManager.goldAddMulti = num;
			PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
			if (config.betType == BetType.Crystal)
			{
				Singleton<GoldInapp>.Instance.UpdateCrystal(config.bet * config.maxPlayer, CollectCrystal.PvP);
			}
			else
			{
				num += config.bet * config.maxPlayer;
				if (num < 0)
				{
					num = 0;
				}
				base.StartCoroutine(this.GoldUp(num));
				DailyTaskManager.UpdateData(0, 0, 0, num);
			}
			int rankPoint = PlayerPrefs.GetInt("RankPoint", 0);
			rankPoint += RoomManager.winPointEnd;
			PlayerPrefs.SetInt("RankPoint", rankPoint);
			this.uiGameplayController.HideUiObj();
			ItemManager.loadSuccess = false;
			PlayerPrefs.SetInt("WinMulti4", PlayerPrefs.GetInt("WinMulti4", 0) + 1);
			PvPGameManager.playerData.winPercent = Singleton<ItemManager>.Instance.GetWLPercent(4);
			Singleton<AnalysticManager>.Instance.WinPVP(TypePvP.PVP4, TSingleton<PvPGameFlowHandler>.Instance.Config.bet);
		}
	}

	/// <summary>
	/// Update acts only on StartGame, Win, GameOver, WinMulti and LoseMulti. Win4Pvp and Lose4PvP
	/// act as latches for the four-player handlers, and DontLoadMulti blocks StartMulti and the
	/// multiplayer transitions.
	/// </summary>
	public enum State
	{
		GameOver,
		Playing,
		StartGame,
		Pause,
		Win,
		WinMulti,
		LoseMulti,
		DontLoadMulti,
		Die,
		Lose4PvP,
		Win4Pvp,
		replay,
		None
	}
}
