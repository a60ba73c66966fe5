/*
 * Drives the level-selection screen, switching between the campaign, endless and boss tabs. Start
 * wires every button and shows the saved endless records. It may then jump to a tab or open the
 * next campaign level, based on static flags set elsewhere, and it clears the flag it acts on. It
 * also asks SavedGameManager to check for saved data after a reinstall. If the player accepts that
 * restore in OnCheckSyncCallback, data is reloaded and the app quits. The tournament entry is
 * gated on campaign progress, network and login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIChooseLevel : MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recently awakened screen, assigned in Awake.
    /// </summary>
    public static UIChooseLevel instance;
    public Sprite sprSelect;
    public Sprite sprUnselect;

    public Button btnCampaign;
    public Button btnEndless;
    public Button btnBoss;

    public GameObject groupCampaign;
    public GameObject groupEndless;
    public GameObject groupBoss;

    public Button btnTournament;
	public Text txtDataWave;
	public Text txtTimeEndless;
    public Button btnPlayEndless;
    public Button btnHelpEndless;

    public string[] listNameBoss;

    public List<LevelItem> listLevel;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        CrossAdPlugin.CrossAdsManager.Instance.HideFloatAds();
        Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_MENU2, true);
        btnCampaign.onClick.AddListener(() =>
		{
			ClickCampaign();
		});

		btnEndless.onClick.AddListener(() =>
		{
			ClickEndless();
		});

        btnBoss.onClick.AddListener(() =>
		{
			ClickBoss();
		});

		btnTournament.onClick.AddListener(() =>
		{
			ClickTournament();
		});

		btnPlayEndless.onClick.AddListener(() =>
		{
			ClickPlayEndless();
		});

		btnHelpEndless.onClick.AddListener(() =>
		{
			ClickHelpEndless();
		});

        // Campaign is the default tab, so only its button gets the selected sprite here; the
        // groups themselves keep their scene state until a tab is clicked.
        btnCampaign.GetComponent<Image>().sprite = sprSelect;

        if (txtDataWave != null)
        {
            // Highest wave reached, read from the "HighWave" key; shows 0 if it was never saved.
            txtDataWave.text = PlayerPrefs.GetInt("HighWave", 0).ToString();
        }

        if (txtTimeEndless != null)
        {
            int time = Singleton<ItemManager>.Instance.GetBestTimeEndless();
            // Splits the best time in seconds into parts; for example 3725 gives hour 1, minus 2,
            // second 5, shown as 01:02:05. Minutes and seconds get a leading zero only when below
            // 10, the hour always gets one.
            int hour = time / 3600;
            int minus = (time - hour * 3600) / 60;
            int second = time - hour * 3600 - minus * 60;
            if (minus < 10)
            {
                if (second < 10)
                {
                    txtTimeEndless.text = string.Format("0{0}:0{1}:0{2}", hour, minus, second);
                }
                else
                {
                    txtTimeEndless.text = string.Format("0{0}:0{1}:{2}", hour, minus, second);
                }
            } else
            {
                if (second < 10)
                {
                    txtTimeEndless.text = string.Format("0{0}:{1}:0{2}", hour, minus, second);
                }
                else
                {
                    txtTimeEndless.text = string.Format("0{0}:{1}:{2}", hour, minus, second);
                }
            }
        }

		// Only the first set flag in this order is acted on and cleared; any later flags stay set
		// for a later visit.
		if (DailyQuestManager.isGoEndless)
		{
			ClickEndless();
			DailyQuestManager.isGoEndless = false;
		} else if (DailyQuestManager.isGoBoss)
		{
			ClickBoss();
			DailyQuestManager.isGoBoss = false;
		} else if (ItemManager.isBackBoss)
		{
			ClickBoss();
			ItemManager.isBackBoss = false;
		}
		else if (ItemManager.isPassCampaign)
		{
			// After a passed campaign level, the next level is opened after a short wait instead
			// of switching tabs.
			StartCoroutine(WaitShowNextLv());
			ItemManager.isPassCampaign = false;
		}

		// Checks for saved data to restore after a reinstall; the result arrives in
		// OnCheckSyncCallback.
		TSingleton<SavedGameManager>.Instance.SyncOnReinstall(new SysnFacebookDataEvent(OnCheckSyncCallback));

    }

	private IEnumerator WaitShowNextLv()
	{
		yield return new WaitForSeconds(0.5f);
		// The saved "Level" value is 1-based with default 1, so level 1 maps to listLevel[0] and
		// level 5 to listLevel[4].
		int levelRequire = PlayerPrefs.GetInt("Level", 1);
		listLevel[levelRequire - 1].ClickLevel();
	}

    /// <summary>
    /// When success is false nothing is shown and callback is never invoked. Otherwise
    /// SavedGamePopup lets the player choose. Declining reports false. Restoring reports true,
    /// reloads item and achievement data, and ends the app.
    /// </summary>
    public void OnCheckSyncCallback(SyncData data, bool success, Action<bool> callback)
    {
        if (success)
        {
            SingletonPopup<SavedGamePopup>.Instance.Show();
            SingletonPopup<SavedGamePopup>.Instance.SetData(data, (restore) =>
            {
                if (restore)
                {
                    if (callback != null)
                    {
                        callback(true);
                    }
                    Singleton<ItemManager>.Instance.UpdateData();
                    Singleton<AchivermentManager>.Instance.LoadData();
                    string msg = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_restart_game_update);
                    // Confirming runs the ship check and quits. The delayed call below ends the
                    // app anyway if the dialog is left open, after the delay given to
                    // Util.IDelayForSecond.
                    SingletonPopup<DialogConfirm>.Instance.Show (msg , null,  () =>
                    {
						SwipPrefShip swipPrefShip = new SwipPrefShip();
                        swipPrefShip.CheckSwipShip();
                        Application.Quit();
                    });
					StartCoroutine(Util.IDelayForSecond(5, () =>
					{
						Application.Quit();
					}));
                }
                else
                {
                    if (callback != null)
                    {
                        callback(false);
                    }
                }
            });
        }
    }

    void ClickTournament()
    {
		ItemManager.isLoginFBInvite = false;

        // Requires a saved "Level" of at least 11; a player at level 10 gets the message about
        // passing 10 campaign levels. Checks run in order, so a low level is reported before
        // network or login.
        if (PlayerPrefs.GetInt("Level", 1) < 11)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 10));
            return;
        }

        if (!ButtonController.IsNetworkAvailable)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue("msg_check_internet"));
            return;
        }

        if (!SingletonGame<FBManager>.Instance.isLogin)
        {
            // Without a login the popup is shown and the method returns, so the player has to tap
            // Tournament again after logging in.
            SingletonPopup<PopupLoginFB>.Instance.Show();
            return;
        }

        Singleton<WaitScene>.Instance.LoadScene("Tournament");
    }

    void ClickCampaign()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Exactly one group is active and only its button shows sprSelect; the three tab methods
        // keep groups and sprites in step.
        groupBoss.SetActive(false);
        groupCampaign.SetActive(true);
        groupEndless.SetActive(false);
        btnCampaign.GetComponent<Image>().sprite = sprSelect;
        btnEndless.GetComponent<Image>().sprite = sprUnselect;
        btnBoss.GetComponent<Image>().sprite = sprUnselect;
    }

    void ClickEndless()
    {
		// Clears the recommended ship when entering endless mode; ClickBoss does the same,
		// ClickCampaign does not.
		ItemManager.shipRecommend = 0;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        groupBoss.SetActive(false);
        groupCampaign.SetActive(false);
        groupEndless.SetActive(true);
        btnCampaign.GetComponent<Image>().sprite = sprUnselect;
        btnEndless.GetComponent<Image>().sprite = sprSelect;
        btnBoss.GetComponent<Image>().sprite = sprUnselect;
    }

    void ClickBoss()
    {
		ItemManager.shipRecommend = 0;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        groupBoss.SetActive(true);
        groupCampaign.SetActive(false);
        groupEndless.SetActive(false);
        btnCampaign.GetComponent<Image>().sprite = sprUnselect;
        btnEndless.GetComponent<Image>().sprite = sprUnselect;
        btnBoss.GetComponent<Image>().sprite = sprSelect;
    }

    void ClickPlayEndless()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// Endless play goes through the item customisation popup rather than loading a scene here.
		SingletonPopup<UICustomItem>.Instance.Show(true);
    }

    void ClickHelpEndless()
    {
		Debug.Log ("+++ UIChooseLevel.ClickHelpEndless() : Void");
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

		string url = GAMESTATE.Url[GameManager.levelScene - 1];
		url = GAMESTATE.Url[80];

        // An empty entry means there is no help page, so nothing is opened.
        if (url == string.Empty)
        {
			return;
        }
        Application.OpenURL(url);
    }

    /// <summary>
    /// Starts the Facebook login directly, without the click sound or the popup that PopupLoginFB
    /// shows.
    /// </summary>
    public void ClickLogin()
    {
        SingletonGame<FBManager>.Instance.OnLoginClick();
    }

}
