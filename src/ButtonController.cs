/*
 * Handles taps on world-space sprite buttons. Each instance picks one action through methodName,
 * and OnMouseUpAsButton plays an optional sound, restores the scale and uses SendMessage to call
 * the method whose name matches that action. The actions change static state in ItemManager,
 * GameManager and Context, save choices in PlayerPrefs and spend gold or crystals through
 * GoldInapp. They also open popups, show ads and load scenes through WaitScene. The references
 * gob, gob2 and gob3 mean something different for each action, so a button works only when they
 * are wired for its chosen method. Pause, the revive actions and ResumeAds work together through
 * Time.timeScale and the DialogPauseAds popup.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// One component per clickable object. Start stores the scale that hover and click effects return
/// to, and Update polls the few actions that need checks every frame.
/// </summary>
public class ButtonController : MonoBehaviour
{

	/// <summary>
	/// OnMouseUpAsButton sends these names as method names, so each member must match a method on a
	/// component of the same GameObject letter for letter. Unity stores the chosen value as its
	/// integer position, so inserting or reordering members changes which action existing buttons
	/// run.
	/// </summary>
	public enum Method
	{
		Home,
		HomeNotAds,
		Play,
		Replay,
		NextLevel,
		Relife,
		ExitGame,
		Resume,
		Pause,
		ChoseLevel,
		Setting,
		Invite,
		LeadBoard,
		Sound,
		Music,
		ClosePopup,
		CrossAds,
		StartGame,
		ActiveLife,
		ActivePower,
		ActiveSuper,
		InApp,
		YesPopup,
		NoPopup,
		Control,
		PositionDrag,
		EndLess,
		ShopUpgrade,
		ResumeAds,
		HomeVictory,
		NextVictory,
		ReplayVictory,
		RelifeGold,
		DoubleGold,
		DailyTask,
		Achiverment,
		FreeGold,
		ActiveShied,
		ActiveBoom,
		HomeLose,
		ShowProfile,
		RelileCrystal,
		Home4PvP,
		LeaveRoom4PvP,
		LeaderBoard,
		Vip,
		Event,
		Tournament,
		Fanpage,
		Rate,
		GiftCode,
		More,
		Tutorial,
		GameTournament,
		RankingPvP
	}

	[HideInInspector]
	public int level;

	/// <summary>
	/// Selects the action a click runs; a new component starts with Home.
	/// </summary>
	public Method methodName = Method.Home;
	/// <summary>
	/// What this object means depends on the action: the panel for Pause, Resume and ClosePopup,
	/// the off marker for Sound and Music, and the message receiver for YesPopup, NoPopup and
	/// CrossAds.
	/// </summary>
	public GameObject gob;
	public SoundFollow sound;

	/// <summary>
	/// InApp passes this to DialogInapp to choose what it shows; Tutorial compares it with 81.
	/// </summary>
	public int indexShow;
	/// <summary>
	/// Marks a button used in endless mode. It decides which loading scene StartGame uses and
	/// whether a revive sets the SaveGame flag.
	/// </summary>
	public bool endless = false;
	public bool bossLevel;
	/// <summary>
	/// gob2 holds the item count label, or the object that is moved on a gold revive; gob3 is shown
	/// on a revive.
	/// </summary>
	public GameObject gob2, gob3;

	public const int goldLife = 8000;
	public const int goldPower = 2000;
	public const int goldSuper = 3000;	

	/// <summary>
	/// Zero means Start has not stored the real scale yet, so OnEnable and OnDisable leave the
	/// scale alone until then.
	/// </summary>
	private Vector3 saveScale = Vector3.zero;
	/// <summary>
	/// Set by the first crystal revive; after that, a press by a player with VIP 5 or more takes
	/// the two-crystal branch. The value lasts only as long as this component.
	/// </summary>
	private bool checkRLC = false;

	// Use this for initialization
	void Start ()
	{
		BPDebug.LogMessage (string.Empty + Application.version, false);
		saveScale = transform.localScale;
		// The crystal revive button starts hidden, so it shows only if it is enabled again after
		// Start.
		if (methodName == Method.RelileCrystal) {
			this.gameObject.SetActive (false);
		}
	}

	void OnEnable ()
	{
		// Undoes any hover enlargement that was left when the object was last hidden.
		if (saveScale != Vector3.zero) {
			transform.localScale = saveScale;
		}

		// Once a revive has been used in the level, the revive button hides itself each time it is
		// enabled; EndReplay and StartGame clear the flag.
		if (this.methodName == Method.Relife && GameManager.relifeInlevel) {
			this.gameObject.SetActive (false);
		}
	}

	void OnDisable ()
	{
		// A revive button that OnEnable hides before Start keeps its scale.
		if (saveScale != Vector3.zero) {
			transform.localScale = saveScale;
		}
	}

	void Update ()
	{
		// Only a button set to Pause reacts to the Escape key.
		if (methodName == Method.Pause) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				// A timeScale of 0 means the game is paused. If the revive popup exists, Escape
				// resumes through ResumeAds, which also revives; otherwise it closes the plain
				// pause panel.
				if (Time.timeScale == 0) {
					if (SingletonPopup<DialogPauseAds>.Instance != null) {
						ResumeAds ();
					} else {
						Resume ();
					}
				} else {
					SingletonPopup<UIPause>.Instance.PauseActive ();
				}
			}
		}
		if (methodName == Method.DoubleGold) {
			// Once x2Gold is 1, the button stops drawing and stops taking clicks; nothing here
			// enables it again.
			if (PlayerPrefs.GetInt ("x2Gold", 0) == 1) {
				gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				gameObject.GetComponent<Collider2D> ().enabled = false;
			}
		}
		if (methodName == Method.Sound) {
			// This only turns the off marker on; Sound and Music are what turn it off again.
			if (Context.soundSetting == 0) {
				gob.SetActive (true);
			}
		}
		if (methodName == Method.Music) {
			if (Context.musicSetting == 0) {
				gob.SetActive (true);
			}
		}
	}

	public void OnMouseEnter ()
	{
		// Grows each axis by 0.1, so a scale of 1 becomes 1.1; OnMouseExit and a click restore the
		// stored scale.
		transform.localScale = saveScale + new Vector3 (0.1f, 0.1f, 0.1f);
	}

	public void OnMouseExit ()
	{
		transform.localScale = saveScale;   
	}

	public void OnMouseUpAsButton ()
	{
		if (sound != null) {
			sound.PlaySound ();
		}
		transform.localScale = saveScale;
		// SendMessage calls every method with that name on the object's components, private ones
		// included, and logs an error if none exists.
		this.gameObject.SendMessage (methodName.ToString ());
	}

	public void InApp ()
	{
		SingletonPopup<DialogInapp>.Instance.Show (indexShow, true);
	}

	public void YesPopup ()
	{
		Debug.Log ("+++ YesPopup() : Void");

		// DontRequireReceiver lets the click pass silently when gob has no handler.
		gob.SendMessage ("OnClickYes", SendMessageOptions.DontRequireReceiver);
	}

	public void NoPopup ()
	{
		gob.SendMessage ("OnClickNo", SendMessageOptions.DontRequireReceiver);
	}

	public void ActiveLife ()
	{
		// The branches below either switch the item off with a refund, switch it on by using a
		// stored item, or offer a purchase.
		ImageChange img = this.GetComponent<ImageChange> ();

		// Switching off returns the item, so toggling never loses one: with numLife 1, using it
		// gives 0 and cancelling gives 1 again.
		if (ItemManager.life) {
			ItemManager.life = false;
			img.ChangeImage (0);
			ItemManager.numLife += 1;
		} else if (ItemManager.numLife > 0 || ItemManager.vip > 9) {
			ItemManager.life = true;
			img.ChangeImage (1);
			if (ItemManager.vip < 10) {
				ItemManager.numLife -= 1;
			}
		} else {
			// Buying switches the item on without changing numLife. The gold is checked again
			// inside the callback, which runs when the player confirms.
			SingletonPopup<UIDialogBuyItem>.Instance.Show (2, 5000,
				() => {
					if (Singleton<GoldInapp>.Instance.CheckGold (5000)) {
						Singleton<GoldInapp>.Instance.UpdateGold (-5000, SpendGold.ItemInGame);
						ItemManager.life = true;
						img.ChangeImage (1);
					} else {
						ShowDialog ("Not enough gold.\n Buy more?", () => {
							InApp ();
						});
					}
				});
		}
		// Runs after every branch, so the label below shows the count after this press.
		Singleton<ItemManager>.Instance.UpdateNumLife(false);
		if (ItemManager.vip > 9) {
			gob2.GetComponentInChildren<TextMesh> ().text = "Unlimit";
		} else {
			gob2.GetComponentInChildren<TextMesh> ().text = "x" + ItemManager.numLife;
		}
	}

	public void ShowDialog (string mes, System.Action YesAction, System.Action NoAction = null)
	{
		SingletonPopup<DialogConfirm>.Instance.Show (mes, YesAction, NoAction);
	}

	public void ActivePower ()
	{
		ImageChange img = this.GetComponent<ImageChange> ();

		if (ItemManager.powerUp) {
			ItemManager.powerUp = false;
			img.ChangeImage (0);
			ItemManager.numPower += 1;
		} else if (ItemManager.numPower > 0) {
			ItemManager.powerUp = true;
			img.ChangeImage (1);
			ItemManager.numPower -= 1;
		} else {
			SingletonPopup<UIDialogBuyItem>.Instance.Show (0, 1000,
				() => {
					if (Singleton<GoldInapp>.Instance.CheckGold (1000)) {
						Singleton<GoldInapp>.Instance.UpdateGold (-1000, SpendGold.ItemInGame);
						ItemManager.powerUp = true;
						img.ChangeImage (1);
					} else {
						ShowDialog ("Not enough gold.\n Buy more?", () => {
							InApp ();
						});
					}
				});

		}
		Singleton<ItemManager>.Instance.UpdateNumPower(false);
		gob2.GetComponentInChildren<TextMesh> ().text = "x" + ItemManager.numPower;
	}

	public void ActiveSuper ()
	{
		ImageChange img = this.GetComponent<ImageChange> ();

		if (ItemManager.superPower) {
			ItemManager.superPower = false;
			img.ChangeImage (0);
			ItemManager.numSuper += 1;
		} else if (ItemManager.numSuper > 0 || ItemManager.vip > 8) {
			ItemManager.superPower = true;
			img.ChangeImage (1);
			if (ItemManager.vip < 9) {
				ItemManager.numSuper -= 1;
			}
		} else {
			SingletonPopup<UIDialogBuyItem>.Instance.Show (1, goldPower,
				() => {
					if (Singleton<GoldInapp>.Instance.CheckGold (goldPower)) {
						Singleton<GoldInapp>.Instance.UpdateGold (-2000, SpendGold.ItemInGame);
						ItemManager.superPower = true;
						img.ChangeImage (1);
					} else {
						ShowDialog ("Not enough gold.\n Buy more?", () => {
							InApp ();
						});
					}
				});
		}
		Singleton<ItemManager>.Instance.UpdateNumSuper(false);
		if (ItemManager.vip > 8) {
			gob2.GetComponentInChildren<TextMesh> ().text = "Unlimit";
		} else {
			gob2.GetComponentInChildren<TextMesh> ().text = "x" + ItemManager.numSuper;
		}
	}

	/// <summary>
	/// Clears every in-level item toggle and sets the volume back to 1, since Pause sets it to 0,
	/// before loading Home.
	/// </summary>
	public void Home ()
	{
		ItemManager.isPause = false;
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		AudioListener.volume = 1;
		Singleton<WaitScene>.Instance.LoadScene ("Home");
	}

	void HomeVictory ()
	{
		// Level 0 goes to the Upgrade scene instead of Home.
		GameManager.difficultLevelCampaign = 0;
		if (GameManager.levelScene == 0) {
			Singleton<WaitScene>.Instance.LoadScene ("Upgrade");
		} else {
			ItemManager.isPause = false;
			AudioListener.volume = 1;
			if (ItemManager.statusFirstGame) {
				// The rate prompt appears only after levels 4, 7 and 10, during the first game,
				// until the player agrees once; otherwise Home loads at once.
				if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10){
					if (PlayerPrefs.GetInt ("RateGame", 0) == 0) {
						SingletonPopup<DialogConfirm>.Instance.Show (Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.popup_do_you_like_game),
							() => {
								PlayerPrefs.SetInt ("RateGame", 1);
								Application.OpenURL ("market://details?id=com.example.spaceshooter");
								Singleton<WaitScene>.Instance.LoadScene ("Home");
							},
							() => {
								Singleton<WaitScene>.Instance.LoadScene ("Home");
							});
						// Returns without loading, so Home loads only from whichever answer the
						// player picks in the dialog.
						return;
					}
				}
			}
			Singleton<WaitScene>.Instance.LoadScene ("Home");
		}
	}

	public void HomeLose ()
	{
		ItemManager.isPause = false;
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		AudioListener.volume = 1;
		Singleton<WaitScene>.Instance.LoadScene ("Home");
	}

	/// <summary>
	/// Loads Home directly through SceneManager instead of WaitScene, and also resets the campaign
	/// difficulty.
	/// </summary>
	public void HomeNotAds ()
	{
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		AudioListener.volume = 1;
		ItemManager.isPause = false;
		GameManager.difficultLevelCampaign = 0;
		// An endless boss button updates the tournament details before leaving.
		if (endless && bossLevel) {
			TournamentHandler.Instance.UpdateOnlyTournamentDetail ();
		}
		SceneManager.LoadScene ("Home");
	}

	void EndReplay ()
	{
		// Hides the grandparent panel that holds this button.
		transform.parent.parent.gameObject.SetActive (false);
		if (GameManager.Instance.bossCampaign) {
			// Clearing relifeInlevel lets the revive button show again in the new attempt.
			GameManager.relifeInlevel = false;
			Singleton<WaitScene>.Instance.LoadScene ("LoadingBoss");
		} else {
			GameManager.relifeInlevel = false;
			gob.SetActive (true);
		}
	}

	public void Replay ()
	{
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
	}

	public void NextLevel ()
	{
		GameManager.difficultLevelCampaign = 0;
		// Only advances the level counter; no scene is loaded here. At MAX_LEVEL it goes home
		// instead.
		if (GameManager.levelScene < SyncDataUtil.MAX_LEVEL) {
			GameManager.levelScene++;
		} else {
			HomeNotAds ();
		}
	}

	void NextVictory ()
	{
		GameManager.difficultLevelCampaign = 0;
		if (GameManager.levelScene == 0) {
			Singleton<WaitScene>.Instance.LoadScene ("Upgrade");
		} else {
			if (GameManager.levelScene < SyncDataUtil.MAX_LEVEL) {
				if (ItemManager.statusFirstGame) {
					// The same rate prompt as HomeVictory. Both answers advance the level before
					// loading ChoseLevel, so level 7 becomes 8 either way.
					if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10) {
						if (PlayerPrefs.GetInt ("RateGame", 0) == 0) {
							SingletonPopup<DialogConfirm>.Instance.Show (Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.popup_do_you_like_game),
								() => {
									PlayerPrefs.SetInt ("RateGame", 1);
									Application.OpenURL ("market://details?id=com.example.spaceshooter");
									GameManager.levelScene++;
									Singleton<WaitScene>.Instance.LoadScene ("ChoseLevel");
								},
								() => {
									GameManager.levelScene++;
									Singleton<WaitScene>.Instance.LoadScene ("ChoseLevel");
								});
							// Returning here keeps the level from being advanced a second time
							// below.
							return;
						}
					}
				}
				// Reached when no prompt is shown.
				GameManager.levelScene++;
				Singleton<WaitScene>.Instance.LoadScene ("ChoseLevel");
			} else {
				HomeNotAds ();
			}
		}
	}

	void ReplayVictory ()
	{
		if (GameManager.levelScene == 0) {
			Singleton<WaitScene>.Instance.LoadScene ("Upgrade");
		} else {
			if (ItemManager.statusFirstGame) {
				if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10) {
					if (PlayerPrefs.GetInt ("RateGame", 0) == 0) {
						SingletonPopup<DialogConfirm>.Instance.Show (Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.popup_do_you_like_game),
							() => {
								PlayerPrefs.SetInt ("RateGame", 1);
								Application.OpenURL ("market://details?id=com.example.spaceshooter");
								transform.parent.parent.gameObject.SetActive (false);
								gob.SetActive (true);
							},
							() => {
								transform.parent.parent.gameObject.SetActive (false);
								gob.SetActive (true);
							});
						return;
					}
				}
			}
			// Hides the panel that holds this button and shows gob, without loading a scene.
			transform.parent.parent.gameObject.SetActive (false);
			gob.SetActive (true);
		}
	}

	public void RelifeGold ()
	{
		// Checks for goldPower (2000) and spends 2000.
		if (Singleton<GoldInapp>.Instance.CheckGold (goldPower)) {
			Singleton<GoldInapp>.Instance.UpdateGold (-2000, SpendGold.Relife);
			Singleton<EventBackButton>.Instance.endGameSuccess = false;
			// Hides the parent panel and moves gob2 to a fixed spot before the revive popup opens.
			transform.parent.gameObject.SetActive (false);
			gob2.transform.localPosition = new Vector3 (-2.1f, -4.17f, 0);
			gob3.SetActive (true);
			// Outside tournaments, an endless revive sets SaveGame to 1.
			if (endless && !GameManager.Instance.isTournament) {
				PlayerPrefs.SetInt ("SaveGame", 1);
			}
			gob.SetActive (false);

			// The revive itself happens later, when ResumeAds runs from this popup.
			SingletonPopup<DialogPauseAds>.Instance.Show ();

			Dictionary<string, object> parameters = new Dictionary<string, object> ();
			parameters ["fb_content_id"] = "Relife";
			// Reports the spend as a Facebook app event, with goldPower as the value.
			FBManager.Instance.PutEventFB (Facebook.Unity.AppEventName.SpentCredits, (float)goldPower, parameters);
		
		} else {
			ShowDialog ("Not enough gold.\n Buy more?", () => {
				InApp ();
			});
		}
	}

	IEnumerator RelifeDone ()
	{
		// WaitForSeconds(0) still delays the rest of the body until a later frame.
		yield return new WaitForSeconds (0);
		transform.parent.gameObject.SetActive (false);
		gob2.transform.localPosition = new Vector3 (-2.1f, -4.17f, 0);
		gob3.SetActive (true);
		Singleton<EventBackButton>.Instance.endGameSuccess = false;
		if (endless && !GameManager.Instance.isTournament) {
			PlayerPrefs.SetInt ("SaveGame", 1);
		}
		SingletonPopup<DialogPauseAds>.Instance.Show ();
		gob.SetActive (false);
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		parameters ["fb_content_id"] = "Relife";
		// An analytics error is caught and logged after all game state has already changed.
		try {
			FBManager.Instance.PutEventFB ("TimesShowVideo", 1, parameters);
		} catch (Exception e) {
			Debug.Log (e);
		}
	}

	public void RelileCrystal ()
	{
		// Second stage, reached only after a first crystal revive and only for VIP 5 or more: it
		// costs 2 crystals and hides the button.
		if (checkRLC && ItemManager.vip > 4) {
			if (Singleton<GoldInapp>.Instance.CheckCrystal (2)) {
				Singleton<GoldInapp>.Instance.UpdateCrystal (-2, SpendCrystal.Relife);
				Singleton<EventBackButton>.Instance.endGameSuccess = false;
				this.gameObject.SetActive (false);
				if (endless && !GameManager.Instance.isTournament) {
					PlayerPrefs.SetInt ("SaveGame", 1);
				}
				gob.SetActive (false);
				SingletonPopup<DialogPauseAds>.Instance.Show ();
			} else {
				ShowDialog ("Not enough crystal.\n Buy more?", () => {
					SingletonPopup<DialogInapp>.Instance.Show (3, true);
				});
			}
			return;
		}
		// First stage, costing 1 crystal. Below VIP 5 the button hides; otherwise it stays,
		// labelled x2, for the second revive.
		if (Singleton<GoldInapp>.Instance.CheckCrystal (1)) {
			checkRLC = true;
			Singleton<GoldInapp>.Instance.UpdateCrystal (-1, SpendCrystal.Relife);
			Singleton<EventBackButton>.Instance.endGameSuccess = false;
			if (ItemManager.vip < 5) {
				this.gameObject.SetActive (false);
			} else {
				gob2.GetComponent<TextMesh> ().text = "x2";
			}
			if (endless && !GameManager.Instance.isTournament) {
				PlayerPrefs.SetInt ("SaveGame", 1);
			}
			gob.SetActive (false);

			SingletonPopup<DialogPauseAds>.Instance.Show ();

			Dictionary<string, object> parameters = new Dictionary<string, object> ();
			parameters ["fb_content_id"] = "Relife";
			FBManager.Instance.PutEventFB (Facebook.Unity.AppEventName.SpentCredits, (float)goldPower, parameters);

		} else {
			ShowDialog ("Not enough crystal.\n Buy more?", () => {
				SingletonPopup<DialogInapp>.Instance.Show (3, true);
			});
		}
	}

	/// <summary>
	/// Resets the item flags, the starting ship and the campaign difficulty before quitting;
	/// Application.Quit does nothing in the editor.
	/// </summary>
	public void ExitGame ()
	{
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.startShip = 0;
		GameManager.difficultLevelCampaign = 0;
		Application.Quit ();
	}

	public void Resume ()
	{
		// Reverses Pause: hides the panel, restarts time and sets the volume back to 1.
		gob.SetActive (false);
		Time.timeScale = 1;
		ItemManager.isPause = false;
		AudioListener.volume = 1;
	}

	public void Pause ()
	{
		// Pausing is ignored outside the Playing state.
		if (GameManager.state != GameManager.State.Playing) {
			return;
		}
		gob.SetActive (true);
		Time.timeScale = 0;
		ItemManager.isPause = true;
		AudioListener.volume = 0;
	}

	public void LeadBoard ()
	{
	}

	public void Setting ()
	{
		gob.SetActive (true);
	}

	public void ChoseLevel ()
	{
		if (bossLevel) {
			// A boss-level button first shows an interstitial from the configured provider; any
			// other ad type shows nothing.
			if (ItemManager.typeAds == ItemManager.TypeAds.UNITY) {
				Singleton<IronSourceManager>.Instance.ShowInterAd ();
			} else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB) {
				Singleton<AdmobManager>.Instance.ShowInterstitial ();
			}
		}
		Singleton<WaitScene>.Instance.LoadScene ("ChoseLevel");
	}

	public void Sound ()
	{
		// Switches between 0 (off, marker shown) and 1, and saves the value.
		if (Context.soundSetting == 0) {
			Context.soundSetting = 1;
			gob.SetActive (false);
		} else {
			Context.soundSetting = 0;
			gob.SetActive (true);
		}
		PlayerPrefs.SetInt ("Sound", Context.soundSetting);
	}

	public void Music ()
	{
		// The same toggle as Sound, saved under Music.
		if (Context.musicSetting == 0) {
			Context.musicSetting = 1;
			gob.SetActive (false);
		} else {
			Context.musicSetting = 0;
			gob.SetActive (true);
		}
		PlayerPrefs.SetInt ("Music", Context.musicSetting);
	}

	public void ClosePopup ()
	{
		gob.SetActive (false);
	}

	public void CrossAds ()
	{
		gob.SendMessage ("OnClickFloatAds", SendMessageOptions.DontRequireReceiver);
	}

	public void StartGame ()
	{
		// An endless start clears the saved-run flag and the revive flag before loading.
		if (endless) {
			DialogItemManager.check = true;
			PlayerPrefs.SetInt ("SaveGame", 0);
			GameManager.relifeInlevel = false;
			Singleton<WaitScene>.Instance.LoadScene ("LoadingEndLess");
		} else {
			DialogItemManager.check = true;
			Singleton<WaitScene>.Instance.LoadScene ("Loading");
		}
	}

	public void Control ()
	{
		// Changes the drag setting, then refreshes gob's label.
		Singleton<ItemManager>.Instance.ChangeDrag ();
		gob.GetComponent<UpdateTextValue> ().UpdateText ();
	}

	public void PositionDrag ()
	{
		Singleton<ItemManager>.Instance.ChangePositionDrag ();
		gob.GetComponent<UpdateTextValue> ().UpdateText ();
	}

	public void ShopUpgrade ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("Upgrade");
	}

	public void EndLess ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("EndLessChose");
	}

	public void ResumeAds ()
	{
		ItemManager.isPause = false;
		Time.timeScale = 1;
		// Restarts time before calling GameManager.Relife, then hides the revive popup.
		GameManager.Instance.Relife ();
		SingletonPopup<DialogPauseAds>.Instance.Hide ();

	}

	public void DoubleGold ()
	{
		if (ItemManager.typeAds == ItemManager.TypeAds.UNITY) {
			// Calling DoubleGoldDone here only builds the iterator; its body runs when the ad
			// manager runs it. It is registered before the video is shown.
			Singleton<IronSourceManager>.Instance.AddAction (DoubleGoldDone ());
			Singleton<IronSourceManager>.Instance.ShowVideoAds ();
		} else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB) {
			Singleton<AdmobManager>.Instance.AddAction (DoubleGoldDone ());
			Singleton<AdmobManager>.Instance.ShowVideo ();
		}
	}

	IEnumerator DoubleGoldDone ()
	{
		yield return new WaitForSeconds (0);
		// Adds GameManager.goldMake once more and plays the doubling effect.
		Singleton<GoldInapp>.Instance.UpdateGold (GameManager.goldMake, CollectGold.DoubleGold);
		Singleton<GoldDoubleView>.Instance.RunDouble ();
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		parameters ["fb_content_id"] = "x2 Coin";
		FBManager.Instance.PutEventFB ("TimesShowVideo", GameManager.goldMake, parameters);
	}

	public void DailyTask ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("DailyTask");
	}

	public void Achiverment ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("Achivement");
	}

	public void FreeGold ()
	{
		Debug.Log ("+++ ButtonController.FreeGold() : Void");
		if (ItemManager.typeAds == ItemManager.TypeAds.UNITY) {
			Singleton<IronSourceManager>.Instance.AddAction (FreeGoldDone ());
			Singleton<IronSourceManager>.Instance.ShowVideoAds ();
		} else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB) {
			Singleton<AdmobManager>.Instance.AddAction (FreeGoldDone ());
			Singleton<AdmobManager>.Instance.ShowVideo ();
		}
	}

	IEnumerator FreeGoldDone ()
	{
		yield return new WaitForSeconds (0);
		// A watched video grants 100 gold.
		Singleton<GoldInapp>.Instance.UpdateGold (100, CollectGold.WatchVideo);
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		parameters ["fb_content_id"] = "Free Coin";
		FBManager.Instance.PutEventFB ("TimesShowVideo", 100, parameters);
	}

	public void ActiveBoom ()
	{
		ImageChange img = this.GetComponent<ImageChange> ();

		if (ItemManager.activeBoom) {
			ItemManager.activeBoom = false;
			img.ChangeImage (0);
			ItemManager.numBoom += 1;
		} else if (ItemManager.numBoom > 0 || ItemManager.vip > 6) {
			ItemManager.activeBoom = true;
			img.ChangeImage (1);
			if (ItemManager.vip < 7) {
				ItemManager.numBoom -= 1;
			}
		} else {
			SingletonPopup<UIDialogBuyItem>.Instance.Show (3, 4000,
				() => {
					if (Singleton<GoldInapp>.Instance.CheckGold (4000)) {
						Singleton<GoldInapp>.Instance.UpdateGold (-4000, SpendGold.ItemInGame);
						img.ChangeImage (1);
						ItemManager.activeBoom = true;
					} else {
						ShowDialog ("Not enough gold.\n Buy more?", () => {
							InApp ();
						});
					}
				}
			);

		}
		Singleton<ItemManager>.Instance.UpdateNumBoom(false);
		if (ItemManager.vip > 6) {
			gob2.GetComponentInChildren<TextMesh> ().text = "Unlimit";
		} else {
			gob2.GetComponentInChildren<TextMesh> ().text = "x" + ItemManager.numBoom;
		}
	}

	public void ActiveShied()
	{
		ImageChange img = GetComponent<ImageChange>();

		if (ItemManager.activeInvi)
		{
			ItemManager.activeInvi = false;
			img.ChangeImage(0);
			ItemManager.numShield += 1;
		}
		else if(ItemManager.numShield > 0 || ItemManager.vip > 7)
		{
			ItemManager.activeInvi = true;
			img.ChangeImage(1);
			if (ItemManager.vip < 8) {
				ItemManager.numShield -= 1;
			}
		}
		else
		{
			SingletonPopup<UIDialogBuyItem>.Instance.Show(4, goldSuper,
				()=>{
					if(Singleton<GoldInapp>.Instance.CheckGold(goldSuper))
					{
						Singleton<GoldInapp>.Instance.UpdateGold(-3000, SpendGold.ItemInGame);
						ItemManager.activeInvi = true;
						img.ChangeImage(1);
					}
					else {
						ShowDialog("Not enough gold.\n Buy more?", ()=>{
							InApp();
						});
					}
				}
			);
		}
		Singleton<ItemManager>.Instance.UpdateNumShield(false);
		if (ItemManager.vip > 7) {
			gob2.GetComponentInChildren<TextMesh> ().text = "Unlimit";
		} else {
			gob2.GetComponentInChildren<TextMesh> ().text = "x" + ItemManager.numShield;
		}
	}

	public void ShowProfile ()
	{
	}

	public void Home4PvP ()
	{
		if (ItemManager.typeAds == ItemManager.TypeAds.UNITY) {
			Singleton<IronSourceManager>.Instance.ShowInterAd ();
		} else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB) {
			Singleton<AdmobManager>.Instance.ShowInterstitial ();
		}
		// The scene load is passed as the callback, so it runs only when LeaveRoom invokes it.
		PvPGameFlowHandler.Instance.LeaveRoom (() => {
			Singleton<WaitScene>.Instance.LoadScene ("Home");
		});
	}

	public void LeaveRoom4PvP ()
	{
		PvPGameFlowHandler.Instance.LeaveRoom (() => {
			Singleton<WaitScene>.Instance.LoadScene ("EndLessChose");
		});
	}

	public void LeaderBoard ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("LeaderBroad");
	}

	public void Vip ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("Vip");
	}

	public void Event ()
	{
		if (ItemManager.typeAds == ItemManager.TypeAds.UNITY) {
			Singleton<IronSourceManager>.Instance.ShowInterAd ();
		} else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB) {
			Singleton<AdmobManager>.Instance.ShowInterstitial ();
		}
		Singleton<WaitScene>.Instance.LoadScene ("Event");
	}

	public void Tournament ()
	{
		// The checks run in order: campaign progress, network, then Facebook login. Level is read
		// with a default of 1; any value up to 10 blocks entry, while 11 passes.
		if (PlayerPrefs.GetInt ("Level", 1) < 11) {
			SingletonPopup<DialogConfirm>.Instance.Show ("Please pass 10 levels in campaign mode first!");
		} else if (!IsNetworkAvailable) {
			SingletonPopup<DialogConfirm>.Instance.Show ("Check Internet \n connection!");
		} else if (!FBManager.Instance.isLogin) {
			// A player who is not logged in sees gob instead of the scene.
			gob.SetActive (true);
		} else {
			Singleton<WaitScene>.Instance.LoadScene ("Tournament");
		}
	}

	public static bool IsNetworkAvailable {
		// Reads only the device's reachability state; it does not test a real connection.
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public void GameTournament ()
	{
		if (ItemManager.typeAds == ItemManager.TypeAds.UNITY) {
			Singleton<IronSourceManager>.Instance.ShowInterAd ();
		} else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB) {
			Singleton<AdmobManager>.Instance.ShowInterstitial ();
		}
		Singleton<WaitScene>.Instance.LoadScene ("Tournament");
	}

	public void Fanpage ()
	{
		Application.OpenURL ("https://www.facebook.com/ExampleSpaceShooter/");
	}

	public void More ()
	{
		Debug.Log ("+++ More() : Void");

		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void GiftCode ()
	{
		SingletonPopup<DialogConfirm>.Instance.Show ("Comming Soon!");
	}

	public void Rate ()
	{
	}

	public void Tutorial ()
	{
		Debug.Log ("+++ ButtonController.Tutorial() : Void");

		// Url is indexed from zero while levelScene counts from one, so level 1 reads entry 0; the
		// trial level 0 has no entry.
		string link = GameManager.levelScene > 0 ? GAMESTATE.Url [GameManager.levelScene - 1] : string.Empty;
		// A button with indexShow 81 always uses entry 80, whatever the level.
		if (this.indexShow == 81) {
			link = GAMESTATE.Url [80];
		}

		// Level 0 gives an empty link, so the method ends here.
		if (link == string.Empty) {
			Debug.Log ("Link is not availale");

			return;
		}

		Application.OpenURL (link);
	}

	public void RankingPvP ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("PvPRanking");
	}
}
