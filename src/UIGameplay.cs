/*
 * Drives the in-game HUD and the end-of-level dialogs: it wires button listeners in Start, picks
 * the background music, and handles pause via the button, the Escape key and the app losing focus.
 * Each end-of-level choice (home, replay, next level, upgrade, PvP replay or refind) first asks
 * the AdmobManager handler for the next AdShowAction. It then shows an interstitial, or shows a
 * sale popup through CheckShowInapp, or navigates at once. After a sale popup, the navigation runs
 * later through CheckClickClose, keyed by an integer code. The relife handlers charge gold,
 * crystal or a rewarded video, then close the save-me dialog and show DialogPauseAds.
 */
using System.Collections;
using System.Collections.Generic;
using Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGameplay : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently woken instance is the one other code reaches.
	/// </summary>
	public static UIGameplay instance;

	public Button btnPause;

	public GameObject dialogWin;

	public GameObject dialogLose;

	public GameObject dialogOutOfTime;

	public GameObject dialogEndless;

	public GameObject dialogSaveMe;

	public Score scoreController;

	public GameObject uiObj;

	public GameObject bgDark;

	/// <summary>
	/// Neither this recommend panel nor the double-gold panel below is touched by the code in this
	/// class.
	/// </summary>
	public UIRecommendInGame uiRecommend;

	public UIDoubleGold uiDoubleGold;

	[Header("Win")]
	public Button btnHomeWin;

	public Button btnHome;

	public Button btnReplayWin;

	public Button btnNext;

	[Header("Lose")]
	public Button btnUpgrade;

	public Button btnHomeLose;

	public Button btnHomeTournament;

	public Button btnReplayLose;

	public Button btnHelp;

	[Header("PVP")]
	public Button btnReplayPVPWin;

	public Button btnRefindWin;

	public Button btnReplayPVPLose;

	public Button btnRefindLose;

	public Text txtRelifeCrystal;

	/// <summary>
	/// Here this only gates a debug log in ClickRelifeCrystal.
	/// </summary>
	public bool isEvent;

	/// <summary>
	/// Chooses between the endless and lose dialogs in EndReplay; combined with bossLevel, it also
	/// triggers the tournament update in ClickNextLevel.
	/// </summary>
	public bool endless;

	public bool bossLevel;

	/// <summary>
	/// Used as the DialogInapp tab opened when gold is short for a relife, and the value 81
	/// redirects ClickHelp to help entry 80.
	/// </summary>
	public int indexShow;

	/// <summary>
	/// Becomes true after the first crystal relife on this instance; from then on, VIP players
	/// above level 4 pay 2 crystals instead of 1.
	/// </summary>
	private bool checkRLC;

	/// <summary>
	/// Set to true by both replay handlers and never cleared in this class.
	/// </summary>
	public bool isClickReplay;

	[Header("BossWord")]
	public Text userActive;

	public bool isBossWorld;

	private void Awake()
	{
		// No duplicate check: a second UIGameplay overwrites the reference.
		instance = this;
	}

	private void Start()
	{
		bool bossCampaign = GameManager.Instance.bossCampaign;
		
		// Each listener is added only when its button is assigned, so scenes can omit whole
		// dialogs without errors.
		if (btnPause != null)
		{
			btnPause.onClick.AddListener(delegate
			{
				ClickPause();
			});
		}
		PlayMusicBackground();
		
		if (btnHomeWin != null)
		{
			btnHomeWin.onClick.AddListener(delegate
			{
				ClickHomeWin();
			});
		}
		if (btnHome != null)
		{
			btnHome.onClick.AddListener(delegate
			{
				ClickHome();
			});
		}
		if (btnReplayWin != null)
		{
			btnReplayWin.onClick.AddListener(delegate
			{
				ClickReplayWin();
			});
		}
		if (btnNext != null)
		{
			btnNext.onClick.AddListener(delegate
			{
				ClickNextLevel();
			});
		}
		if (btnUpgrade != null)
		{
			btnUpgrade.onClick.AddListener(delegate
			{
				ClickUpgrade();
			});
		}
		if (btnHomeLose != null)
		{
			btnHomeLose.onClick.AddListener(delegate
			{
				ClickHomeLose();
			});
		}
		if (btnHomeTournament != null)
		{
			btnHomeTournament.onClick.AddListener(delegate
			{
				ClickHomeTournament();
			});
		}
		if (btnReplayLose != null)
		{
			btnReplayLose.onClick.AddListener(delegate
			{
				ClickReplayLose();
			});
		}
		// The PvP win and lose dialogs share the same replay and refind handlers; only the button
		// placement differs.
		if (btnReplayPVPWin != null)
		{
			btnReplayPVPWin.onClick.AddListener(delegate
			{
				ClickReplay();
			});
		}
		if (btnRefindWin != null)
		{
			btnRefindWin.onClick.AddListener(delegate
			{
				ClickRefind();
			});
		}
		if (btnReplayPVPLose != null)
		{
			btnReplayPVPLose.onClick.AddListener(delegate
			{
				ClickReplay();
			});
		}
		if (btnRefindLose != null)
		{
			btnRefindLose.onClick.AddListener(delegate
			{
				ClickRefind();
			});
		}
		if (btnHelp != null)
		{
			btnHelp.onClick.AddListener(delegate
			{
				ClickHelp();
			});
		}

		// Tutorial runs hide the pause button for the whole scene; Update also ignores Escape
		// then.
		if (TSingleton<GameContext>.Instance.isTutorial)
		{
			btnPause.gameObject.SetActive(value: false);
		}
	}

	public void PlayMusicBackground()
	{
		// Boss world and boss campaign always use the boss track; otherwise one of two gameplay
		// tracks is picked with equal odds.
		if (GameManager.Instance.isBossWorld || GameManager.Instance.bossCampaign)
		{
			Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_BOSS_WORLD);
			return;
		}
		// Random.Range with int arguments excludes the upper bound, so num is 0 or 1.
		int num = UnityEngine.Random.Range(0, 2);
		if (num == 0)
		{
			Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_GAMEPLAY1);
		}
		else
		{
			Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_GAMEPLAY2);
		}
	}

	public void HideUiObj()
	{
		Debug.Log("+++ UIGameplay.HideUiObj()");
		// The pause button sits outside uiObj, so it is toggled separately to keep it in step.
		uiObj.SetActive(value: false);
		if (btnPause != null)
		{
			btnPause.gameObject.SetActive(value: false);
		}
	}

	public void ShowUiObj()
	{
		Debug.Log("+++ UIGameplay.ShowUiObj()");
		uiObj.SetActive(value: true);
		if (btnPause != null)
		{
			btnPause.gameObject.SetActive(value: true);
		}
	}

	private void ClickPause()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// The endless run is saved before the pause menu opens, so quitting from the pause menu
		// keeps progress.
		GameManager.Instance.SaveEndless();
		SingletonPopup<UIPause>.Instance.PauseActive();
	}

	private void Update()
	{
		// Acts only on the frame the Escape key is released, so holding the key does not toggle
		// pause repeatedly.
		if (!Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}

		if (TSingleton<GameContext>.Instance.isTutorial)
		{
			return;
		}
		
		// Escape is ignored in online modes and on the win, none and multiplayer result states,
		// where pausing does not apply.
		if (GameManager.Instance.multiPlayer)
		{
			return;
		}
		
		if (GameManager.Instance.fourPvP)
		{
			return;
		}
		
		if (GameManager.state == GameManager.State.Win)
		{
			return;
		}

		if (GameManager.state == GameManager.State.None)
		{
			return;
		}

		if (GameManager.state == GameManager.State.WinMulti)
		{
			return;
		}
		
		if (GameManager.state == GameManager.State.LoseMulti)
		{
			return;
		}

		// A time scale of zero is read as already paused, so Escape resumes; otherwise it opens
		// UIPause, or resumes DialogPauseAds if only that popup exists. When paused and no UIPause
		// exists, nothing happens.
		if (Time.timeScale == 0f)
		{
			if (SingletonPopup<UIPause>.Instance != null)
			{
				SingletonPopup<UIPause>.Instance.ClickResume();
			}
		}
		else if (SingletonPopup<UIPause>.Instance != null)
		{
			SingletonPopup<UIPause>.Instance.PauseActive();
		}
		else if (SingletonPopup<DialogPauseAds>.Instance != null)
		{
			SingletonPopup<DialogPauseAds>.Instance.ClickResume();
		}
	}

	private void ClickHomeTournament()
	{
		Debug.Log("+++ ClickHomeTournament() : Void");
		// An interstitial is requested with no AdShowAction check, then the Tournament scene loads
		// without waiting for the ad.
		if (ItemManager.typeAds == ItemManager.TypeAds.UNITY)
		{
			Singleton<IronSourceManager>.Instance.ShowInterAd();
		}
		else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
		{
			Singleton<AdmobManager>.Instance.ShowInterstitial();
		}
		Singleton<WaitScene>.Instance.LoadScene("Tournament");
	}

	private void ClickHomeWin()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();

		// Finishing the tutorial marks it passed and goes to level select, skipping both the
		// rating prompt and ads.
		if (TSingleton<GameContext>.Instance.isTutorial)
		{
			Player.PassFirstToutorial();
			Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
			return;
		}
		
		// The rating prompt appears only on levels 4, 7 and 10 of a first game, and only until the
		// player accepts once. Both answers go home, but only accepting stores RateGame=1, so a
		// decline lets it ask again on a later qualifying level.
		if (ItemManager.statusFirstGame && (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10) && PlayerPrefs.GetInt("RateGame", 0) == 0)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_do_you_like_game), delegate
			{
				PlayerPrefs.SetInt("RateGame", 1);
				LoadHomeOrEvent();
			}, delegate
			{
				LoadHomeOrEvent();
			});
		}
		else
		{
			CheckShowAdClickHome();
		}

	}

	private void ClickHome()
	{
		// Clears the in-run item flags and restores audio volume so the next scene starts from a
		// neutral state.
		ItemManager.isPause = false;
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		AudioListener.volume = 1f;
		// Online games must leave the room before the scene change; the load runs in LeaveRoom's
		// callback and goes to EndLessChose instead of Home.
		if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
		{
			CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
			
			TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(delegate
			{
				CheckShowAd();
				Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
			});
		}
		else
		{
			CheckShowAd();
			Singleton<WaitScene>.Instance.LoadScene("Home");
		}
	}

	private void CheckShowAd()
	{
	}

	private void ClickHomeLose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

		CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
		
		ItemManager.isPause = false;
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		// Both branches end in CheckShowAdClickHome; the split by game mode happens later, in
		// LoadHomeOrEvent.
		if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
		{
			CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
			
			CheckShowAdClickHome();
		}
		else
		{
			CheckShowAdClickHome();
		}
	}

	public void CheckShowAdClickHome()
	{
		// Sale code 4 makes CheckClickClose call LoadHomeOrEvent once the sale popup closes. Until
		// then no scene loads.
		AdShowAction nextAdShowAction = Singleton<AdmobManager>.Instance.handler.GetNextAdShowAction();
		switch (nextAdShowAction)
		{
		case AdShowAction.AdmobShow:
			// For AdmobShow, the interstitial provider is chosen by ItemManager.typeAds, and the
			// scene load is requested right after the ad call. Any other typeAds value shows no
			// ad.
			if (ItemManager.typeAds == ItemManager.TypeAds.UNITY)
			{
				Singleton<IronSourceManager>.Instance.ShowInterAd();
			}
			else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
			{
				Singleton<AdmobManager>.Instance.ShowInterstitial();
			}
			LoadHomeOrEvent();
			break;
		case AdShowAction.Special:
			CheckShowInapp(4);
			break;
		default:
			LoadHomeOrEvent();
			break;
		}
	}

	private void LoadHomeOrEvent()
	{
		// Event mode takes priority over online mode. Online games leave the room first, then load
		// EndLessChose from the callback.
		if (GameManager.Instance.isEvent)
		{
			Singleton<WaitScene>.Instance.LoadScene("Event");
		}
		else if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
		{
			CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
			TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(delegate
			{
				Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
			});
		}
		else
		{
			Singleton<WaitScene>.Instance.LoadScene("Home");
		}
	}

	private void ClickReplayWin()
	{
		isClickReplay = true;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// Boss campaign replays through its loading scene, and level 0 goes to Upgrade. Any other
		// level hides the win dialog and opens the item picker, after an optional rating prompt or
		// ad.
		if (GameManager.Instance.bossCampaign)
		{
			Singleton<WaitScene>.Instance.LoadScene("LoadingBoss");
		}
		else if (GameManager.levelScene == 0)
		{
			Singleton<WaitScene>.Instance.LoadScene("Upgrade");
		}
		else if (ItemManager.statusFirstGame && (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10) && PlayerPrefs.GetInt("RateGame", 0) == 0)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_do_you_like_game), delegate
			{
				PlayerPrefs.SetInt("RateGame", 1);
				dialogWin.SetActive(value: false);
				SingletonPopup<UICustomItem>.Instance.Show(isEndless: false);
			}, delegate
			{
				dialogWin.SetActive(value: false);
				SingletonPopup<UICustomItem>.Instance.Show(isEndless: false);
			});
		}
		else
		{
			AdShowAction nextAdShowAction = Singleton<AdmobManager>.Instance.handler.GetNextAdShowAction();
			switch (nextAdShowAction)
			{
			case AdShowAction.AdmobShow:
				if (ItemManager.typeAds == ItemManager.TypeAds.UNITY)
				{
					Singleton<IronSourceManager>.Instance.ShowInterAd();
				}
				else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
				{
					Singleton<AdmobManager>.Instance.ShowInterstitial();
				}
				dialogWin.SetActive(value: false);
				SingletonPopup<UICustomItem>.Instance.Show(isEndless: false);
				break;
			case AdShowAction.Special:
				CheckShowInapp(1);
				break;
			default:
				// Unlike the other branches, this path leaves dialogWin active while the item
				// picker opens.
				SingletonPopup<UICustomItem>.Instance.Show(isEndless: false);
				break;
			}
		}
	}

	private void ClickReplayLose()
	{
		isClickReplay = true;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// Bomb and invisibility flags are cleared before replaying a lost level; life, power-up
		// and super-power flags are kept.
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		AdShowAction nextAdShowAction = Singleton<AdmobManager>.Instance.handler.GetNextAdShowAction();
		switch (nextAdShowAction)
		{
		case AdShowAction.AdmobShow:
			if (ItemManager.typeAds == ItemManager.TypeAds.UNITY)
			{
				Singleton<IronSourceManager>.Instance.ShowInterAd();
			}
			else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
			{
				Singleton<AdmobManager>.Instance.ShowInterstitial();
			}
			EndReplay();
			break;
		case AdShowAction.Special:
			CheckShowInapp(2);
			break;
		default:
			EndReplay();
			break;
		}
	}

	private void ClickReplay()
	{
		CheckGoldOrCrystal(replay: true);
	}

	private void CheckGoldOrCrystal(bool replay)
	{
		PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
		// Replay is allowed only if the player can cover the room's bet in its currency. Any bet
		// type other than Gold falls through to the crystal message.
		if ((config.betType == BetType.Gold && Singleton<GoldInapp>.Instance.CheckGold(config.bet)) || (config.betType == BetType.Crystal && Singleton<GoldInapp>.Instance.CheckCrystal(config.bet)))
		{
			if (replay)
			{
				TSingleton<PvPGameFlowHandler>.Instance.Replay();
			}
			else
			{
				TSingleton<PvPGameFlowHandler>.Instance.QuickPlayOther();
			}
		}
		else
		{
			string localizationKey = ((config.betType != BetType.Gold) ? "msg_not_enough_crystal_1" : "msg_not_enough_gold_1");
			// The dialog has no confirm action; its second callback leaves the room and returns to
			// EndLessChose.
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(localizationKey, string.Empty, null), null, delegate
			{
				TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(delegate
				{
					Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
				});
			});
		}
	}

	private void ClickRefind()
	{
		PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
		// Rooms with a password have their filters replaced by a CP range: the first argument says
		// whether the room is two-player, and the CP range is computed the same way before the int
		// cast.
		if (!string.IsNullOrEmpty(config.password))
		{
			config.roomFilters = RoomManager.CalcDeviceCPRange(config.maxPlayer == 2, (int)RoomManager.CalcCPRange(config.maxPlayer == 2));
		}
		CheckGoldOrCrystal(replay: false);
	}

	private void EndReplay()
	{
		if (GameManager.Instance.bossCampaign)
		{
			// relifeInlevel is reset on every replay path, so the new attempt starts without the
			// relife flag.
			GameManager.relifeInlevel = false;
			Singleton<WaitScene>.Instance.LoadScene("LoadingBoss");
		}
		else
		{
			GameManager.relifeInlevel = false;
			// In endless runs the endless dialog is closed instead of the lose dialog, and the
			// item picker opens in endless mode.
			if (endless)
			{
				dialogEndless.SetActive(value: false);
				SingletonPopup<UICustomItem>.Instance.Show(isEndless: true);
			}
			else
			{
				dialogLose.SetActive(value: false);
				SingletonPopup<UICustomItem>.Instance.Show(isEndless: false);
			}
		}
	}

	private void ClickNextLevel()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (GameManager.Instance.bossCampaign)
		{
			// Boss campaign never advances levelScene; it sets isBackBoss and returns to level
			// select.
			ItemManager.isBackBoss = true;
			Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
		}
		else
		{
			GameManager.difficultLevelCampaign = 0;
			// Below MAX_LEVEL the level index rises by one before level select loads. In the
			// rating branch the increment runs inside each callback, so it happens only after the
			// player answers.
			if (GameManager.levelScene < SyncDataUtil.MAX_LEVEL)
			{
				if (ItemManager.statusFirstGame && (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10) && PlayerPrefs.GetInt("RateGame", 0) == 0)
				{
					SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_do_you_like_game), delegate
					{
						PlayerPrefs.SetInt("RateGame", 1);
						Application.OpenURL("market://details?id=com.alien.shooter.galaxy.attack");
						GameManager.levelScene++;
						Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
					}, delegate
					{
						GameManager.levelScene++;
						Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
					});
				}
				else
				{
					GameManager.levelScene++;
					AdShowAction nextAdShowAction = Singleton<AdmobManager>.Instance.handler.GetNextAdShowAction();
					switch (nextAdShowAction)
					{
					case AdShowAction.AdmobShow:
						// The scene load is requested before the interstitial, the reverse of the
						// order used in the home handlers.
						Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
						if (ItemManager.typeAds == ItemManager.TypeAds.UNITY)
						{
							Singleton<IronSourceManager>.Instance.ShowInterAd();
						}
						else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
						{
							Singleton<AdmobManager>.Instance.ShowInterstitial();
						}
						break;
					case AdShowAction.Special:
						// Sale code 3 loads ChoseLevel when the popup closes; levelScene was
						// already incremented above.
						CheckShowInapp(3);
						break;
					default:
						Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
						break;
					}
				}
				return;
			}

			// At MAX_LEVEL or above there is no next level: item flags, volume and difficulty are
			// reset and Home loads directly through SceneManager, bypassing WaitScene.
			ItemManager.activeBoom = false;
			ItemManager.activeInvi = false;
			ItemManager.life = false;
			ItemManager.powerUp = false;
			ItemManager.superPower = false;
			AudioListener.volume = 1f;
			ItemManager.isPause = false;
			GameManager.difficultLevelCampaign = 0;
			if (endless && bossLevel)
			{
				TSingleton<TournamentHandler>.Instance.UpdateOnlyTournamentDetail();
			}
			SceneManager.LoadScene("Home");
		}
	}

	public void ClickRelifeGold()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
		// A gold relife costs 2000 gold, and the same 2000 is reported to the analytics event.
		if (Singleton<GoldInapp>.Instance.CheckGold(2000))
		{
			Singleton<GoldInapp>.Instance.UpdateGold(-2000, SpendGold.Relife);
			Singleton<EventBackButton>.Instance.endGameSuccess = false;
			// Only endless runs outside tournaments set SaveGame=1.
			if (endless && !GameManager.Instance.isTournament)
			{
				PlayerPrefs.SetInt("SaveGame", 1);
			}
			dialogSaveMe.SetActive(value: false);
			SingletonPopup<DialogPauseAds>.Instance.Show();
			Dictionary<string, object> parameters = new Dictionary<string, object>
			{
				["fb_content_id"] = "Relife"
			};
			SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", 2000f, parameters);
		}
		else
		{
			// The countdown is stopped while the dialog is up. Declining resumes it, while
			// confirming opens the shop at tab indexShow without resuming it.
			UISaveMe.instance.StopCountDown();
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
			{
				SingletonPopup<DialogInapp>.Instance.Show(indexShow, overlay: true);
			}, delegate
			{
				UISaveMe.instance.ResumeCountDown();
			});
		}
	}

	public void ClickRelifeCrystal()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
		// Pricing example: a player with VIP 5 pays 1 crystal for the first relife, sees the label
		// change to x2, then pays 2 for each later one. A player with VIP 4 or lower always pays
		// 1, whatever checkRLC holds.
		if (checkRLC && ItemManager.vip > 4)
		{
			if (Singleton<GoldInapp>.Instance.CheckCrystal(2))
			{
				Singleton<GoldInapp>.Instance.UpdateCrystal(-2, SpendCrystal.Relife);
				if (isEvent)
				{
					Debug.Log("dung");
				}
				Singleton<EventBackButton>.Instance.endGameSuccess = false;
				if (endless && !GameManager.Instance.isTournament)
				{
					PlayerPrefs.SetInt("SaveGame", 1);
				}
				dialogSaveMe.SetActive(value: false);
				SingletonPopup<DialogPauseAds>.Instance.Show();
			}
			else
			{
				UISaveMe.instance.StopCountDown();
				SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), delegate
				{
					SingletonPopup<DialogInapp>.Instance.Show(3, overlay: true);
				}, delegate
				{
					UISaveMe.instance.ResumeCountDown();
				});
			}
		}
		else if (Singleton<GoldInapp>.Instance.CheckCrystal(1))
		{
			// Set before the charge, so the next tap on this instance uses the two-crystal price
			// if VIP allows.
			checkRLC = true;
			Singleton<GoldInapp>.Instance.UpdateCrystal(-1, SpendCrystal.Relife);
			if (isEvent)
			{
				Debug.Log("dung");
			}
			Singleton<EventBackButton>.Instance.endGameSuccess = false;
			// Same threshold as vip > 4 above, so the x2 label appears exactly when the higher
			// price applies next.
			if (ItemManager.vip >= 5)
			{
				if (txtRelifeCrystal != null)
				{
					txtRelifeCrystal.text = "x2";
				}
			}
			if (endless && !GameManager.Instance.isTournament)
			{
				PlayerPrefs.SetInt("SaveGame", 1);
			}
			dialogSaveMe.SetActive(value: false);
			SingletonPopup<DialogPauseAds>.Instance.Show();
			Dictionary<string, object> parameters = new Dictionary<string, object>
			{
				["fb_content_id"] = "Relife"
			};
			SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", 2000f, parameters);
		}
		else
		{
			UISaveMe.instance.StopCountDown();
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), delegate
			{
				SingletonPopup<DialogInapp>.Instance.Show(3, overlay: true);
			}, delegate
			{
				UISaveMe.instance.ResumeCountDown();
			});
		}
	}

	public void ClickRelifeVideo()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
		if (ItemManager.typeAds == ItemManager.TypeAds.UNITY)
		{
			// The RelifeDone enumerator is created here and handed to the ad manager before the
			// video starts, so the relife runs only through that manager's completion path.
			Singleton<IronSourceManager>.Instance.AddAction(RelifeDone());
			Singleton<IronSourceManager>.Instance.ShowVideoAds();
		}
		else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
		{
			Singleton<AdmobManager>.Instance.AddAction(RelifeDone());
			Singleton<AdmobManager>.Instance.ShowVideo();
		}
	}

	private IEnumerator RelifeDone()
	{
		// A zero-second wait still yields, so the rest runs on a later frame rather than inside
		// the ad callback.
		yield return new WaitForSeconds(0f);
		// Time scale is forced back to 1 before the game resumes.
		Time.timeScale = 1f;
		Singleton<AnalysticManager>.Instance.VideoWatching("RelifeDone");
		Singleton<EventBackButton>.Instance.endGameSuccess = false;
		if (endless && !GameManager.Instance.isTournament)
		{
			PlayerPrefs.SetInt("SaveGame", 1);
		}
		dialogSaveMe.SetActive(value: false);
		SingletonPopup<DialogPauseAds>.Instance.Show();
		Dictionary<string, object> parameters = new Dictionary<string, object>
		{
			["fb_content_id"] = "Relife"
		};
		// The analytics call is wrapped so that any exception from it is logged instead of
		// escaping the coroutine.
		try
		{
			SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", 1f, parameters);
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex);
		}
	}

	private void ClickHelp()
	{
		Debug.Log("+++ UIGameplay.ClickHelp() : Void");
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// Help entries are indexed from zero while levels start at 1, so level 1 reads Url[0]. An
		// empty entry means the level has no help, and nothing opens.
		string text = GAMESTATE.Url[GameManager.levelScene - 1];
		if (indexShow == 81)
		{
			text = GAMESTATE.Url[80];
		}
		if (!(text == string.Empty))
		{
			Application.OpenURL(text);
		}
	}

	public void ShowSaveMe()
	{
		if (dialogSaveMe != null)
		{
			dialogSaveMe.SetActive(value: true);
		}
	}

	private void ClickUpgrade()
	{
		CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
		// Clears the recommended ship and switches to the menu music before leaving for the
		// Upgrade scene.
		ItemManager.shipRecommend = 0;
		Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_MENU1);
		Singleton<WaitScene>.Instance.LoadScene("Upgrade");
	}

	private void OnApplicationPause(bool isPause)
	{
		// Going to the background during single-player play auto-pauses through ClickPause, which
		// also saves the endless run.
		if (isPause && !GameManager.Instance.fourPvP && !GameManager.Instance.multiPlayer && GameManager.state == GameManager.State.Playing)
		{
			ClickPause();
		}
	}

	/// <summary>
	/// uiAfterShowSale is the CheckClickClose code (1 replay after a win, 2 replay after a loss, 3
	/// next level, 4 home) that each popup's close callback runs. A branch that shows nothing
	/// recurses to the next popup type.
	/// </summary>
	private void CheckShowInapp(int uiAfterShowSale)
	{
		Debug.Log("+++ CheckShowInapp(Int32) : Void");
		// The counter cycles between offers. From 0 it shows a start pack, and from 1 a
		// subscription, after which it resets to 0. Case 3 is reached through recursion: 1 to 2
		// with no subscription to show gives 2 to 3, the sale item.
		switch (++ItemManager.typeInappShow)
		{
		case 1:
		{
			int num = 0;
			List<int> list = new List<int>();
			bool flag = false;
			int num2 = 2;
			// Scans start packs 2 to 6: num counts those not yet bought, and list holds the bought
			// ones.
			while (num2 < 7)
			{
				if (PlayerPrefs.GetInt("StartPack" + num2, 0) == 0)
				{
					num++;
				}
				else
				{
					list.Add(num2);
				}
				num2++;
			}
			// All five packs are bought, so the method recurses to the next popup type.
			if (num == 0)
			{
				CheckShowInapp(uiAfterShowSale);
			}
			else if (num > 0 && num < 5)
			{
				// Draws pack numbers until one is not in the bought list and shows it offset by
				// one. Example: with packs 2 and 4 bought, the draw repeats until it hits 3, 5 or
				// 6, which show as 2, 4 or 5.
				while (!flag)
				{
					int index = Random.Range(2, 7);
					int num3 = 0;
					for (int i = 0; i < list.Count; i++)
					{
						if (index != list[i])
						{
							num3++;
						}
					}
					if (num3 == list.Count)
					{
						SingletonPopup<UIRecommendStartpack>.Instance.Show(index - 1, delegate
						{
							CheckClickClose(uiAfterShowSale);
						});
						flag = true;
					}
					else
					{
						flag = false;
					}
				}
			}
			else
			{
				// With no packs bought, any of the five is offered directly, using the same 1 to 5
				// display range as above.
				int index = Random.Range(1, 6);
				SingletonPopup<UIRecommendStartpack>.Instance.Show(index, delegate
				{
					CheckClickClose(uiAfterShowSale);
				});
			}
			break;
		}
		case 2:
			// A zero showSubscription skips the subscription popup and recurses, which lands on
			// the sale item.
			if (SubscriptionManager.showSubscription != 0)
			{
				CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
				SingletonPopup<UiSubscription>.Instance.Show(delegate
				{
					CheckClickClose(uiAfterShowSale);
				});
			}
			else
			{
				CheckShowInapp(uiAfterShowSale);
			}
			break;
		case 3:
			SingletonPopup<DialogSaleItem>.Instance.Show(PlayerPrefs.GetInt("ItemSale", 0), sale: true, delegate
			{
				CheckClickClose(uiAfterShowSale);
			});
			break;
		}
		// The reset runs after any recursion has finished, so the recursive call resets the
		// counter and the outer call then sees 0 and leaves it.
		if (ItemManager.typeInappShow >= 2)
		{
			ItemManager.typeInappShow = 0;
		}
	}

	private void CheckClickClose(int typeClick)
	{
		// Codes match the uiAfterShowSale values passed to CheckShowInapp; any other value closes
		// the popup with no navigation.
		switch (typeClick)
		{
		case 1:
			dialogWin.SetActive(value: false);
			SingletonPopup<UICustomItem>.Instance.Show(isEndless: false);
			break;
		case 2:
			EndReplay();
			break;
		case 3:
			Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
			break;
		case 4:
			LoadHomeOrEvent();
			break;
		}
	}
}
