/*
 * A pause popup that freezes play and offers resume, return to menu, and sound and music toggles.
 * PauseActive acts only while GameManager.state is Playing. It sets Time.timeScale to 0, sets
 * ItemManager.isPause, mutes the AudioListener and shows the popup; ClickResume undoes those three
 * and hides it. Start wires the buttons and caches the stored sound and music prefs, which the
 * toggles flip and write back to SoundManager. ClickMenu clears run flags, reloads skin indices
 * and loads a scene, while enabling and disabling the popup start and cancel a delayed full-screen
 * ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class UIPause : SingletonPopup<UIPause>
{
    public bool endless;
	public bool bossLevel;
	public Button btnResume, btnMenu;
	public Button btnSound, btnMusic;
	public Sprite sprEnable, sprDisable;
	private Image imgSound, imgMusic;
	/// <summary>
	/// Local copies of SoundManager's prefs, read once in Start. Start treats 0 as off and any
	/// other value as on.
	/// </summary>
	private int soundSetting, musicSetting;
	void Start ()
	{
		btnResume.onClick.AddListener (() => {
			ClickResume ();
		});
		btnMenu.onClick.AddListener (() => {
			ClickMenu ();
		});
		btnSound.onClick.AddListener (() => {
			ClickSound ();
		});
		btnMusic.onClick.AddListener (() => {
			ClickMusic (); 
		});
		imgSound = btnSound.GetComponent<Image> ();
		imgMusic = btnMusic.GetComponent<Image> ();
		soundSetting = SoundManager.Instance.GetSoundPref ();
		musicSetting = SoundManager.Instance.GetMusicPref ();
		// A nonzero value shows the enabled sprite, so a stored 2 would show as on.
		if (soundSetting == 0) {
			imgSound.sprite = sprDisable;
		} else {
			imgSound.sprite = sprEnable;
		}
		if (musicSetting == 0) {
			imgMusic.sprite = sprDisable;
		} else {
			imgMusic.sprite = sprEnable;
		}
	}

	public void Show(){
		base.Show(popupAnimation:true);
    }

	public void PauseActive ()
	{
		// Pausing from any state other than Playing returns early, so time, audio and the pause
		// flag stay untouched.
		if (GameManager.state != GameManager.State.Playing) {
			return;
		}
		// Time.timeScale is global and stays 0 until something sets it back, which is why every
		// exit path below restores it to 1.
		Time.timeScale = 0;
		ItemManager.isPause = true;
		AudioListener.volume = 0;
        Show();
    }

	public void ClickResume (){
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
		Time.timeScale = 1;
		ItemManager.isPause = false;
		AudioListener.volume = 1;
        Hide();
    }

	void ClickMenu ()
	{
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		AudioListener.volume = 1;
		ItemManager.isPause = false;
		GameManager.difficultLevelCampaign = 0;
		// The scale is restored before the scene load because a scale of 0 would carry into the
		// next scene and freeze it.
		Time.timeScale = 1;
		// Each skin index is reloaded from keys such as "SkinActive1", defaulting to 0, so in-run
		// values are replaced by the saved ones.
		ItemManager.indexSkinSpaceship1 = PlayerPrefs.GetInt ("SkinActive" + 1, 0);
		ItemManager.indexSkinSpaceship2 = PlayerPrefs.GetInt ("SkinActive" + 2, 0);
		ItemManager.indexSkinSpaceship3 = PlayerPrefs.GetInt ("SkinActive" + 3, 0);
		ItemManager.indexSkinSpaceship4 = PlayerPrefs.GetInt ("SkinActive" + 4, 0);
		ItemManager.indexSkinSpaceship5 = PlayerPrefs.GetInt ("SkinActive" + 5, 0);
		ItemManager.indexSkinSpaceship7 = PlayerPrefs.GetInt ("SkinActive" + 7, 0);
		// Both inspector flags must be set for the tournament detail to update.
		if(endless && bossLevel){
			TournamentHandler.Instance.UpdateOnlyTournamentDetail();
		}
        Hide();
        if (GameManager.Instance.isBossWorld) {
			SceneManager.LoadScene ("BossWorldLoopy");
		} else {
			SceneManager.LoadScene ("Home");
		}
	}

    void ClickSound ()
	{
		// Any nonzero value becomes 0, so a stored 2 turns off on the first click.
		if (soundSetting == 0) {
			soundSetting = 1;
			imgSound.sprite = sprEnable;
		} else {
			soundSetting = 0;
			imgSound.sprite = sprDisable;
		}
		SoundManager.Instance.SetSoundPref (soundSetting);
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
	}

    void ClickMusic ()
	{
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
		// Only 0 and 1 are flipped. Any other value is left unchanged, but it is still written
		// back below.
		if (musicSetting == 0) {
			musicSetting = 1;
			imgMusic.sprite = sprEnable;
		} else if (musicSetting == 1) {
			musicSetting = 0;
			imgMusic.sprite = sprDisable;
		}
		SoundManager.Instance.SetMusicPref (musicSetting);
	}

    void ClickQuit ()
	{
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.startShip = 0;
		GameManager.difficultLevelCampaign = 0;
		Application.Quit ();
	}
    public void OnEnable() {
        Debug.Log("+++ UIPause.OnEnable() : Void");
        // OnEnable runs on every activation of the popup, so each pause requests the ad, and
        // OnDisable cancels it when the popup closes.
        AdVedioCallBack.Instance.ShowDelayFullScreen("11");
    }

    public void OnDisable() {
        Debug.Log("+++ UIPause.OnDisable() : Void");
        AdVedioCallBack.Instance.CancelPauseAd();
    }
}
