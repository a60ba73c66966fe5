/*
 * Runs the level-select screen, which has three tabs: campaign, boss and endless. Start opens the
 * tab chosen by the static indexBeginShow, shows the endless high wave and hooks up the tab
 * buttons after a delay. Both the boss tab and the endless start require Level 4 or more. Starting
 * endless checks the SaveGame flag and offers to continue a saved run before loading the endless
 * loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ChoselevelManager : MonoBehaviour
{
    public GameObject groupBoss;
    public GameObject groupCampaign;
    public EventClickButton btnBoss;
    public EventClickButton btnCampaign;

    public GameObject groupEndless;
    public EventClickButton btnEndless;

    public EventClickButton startEndless;
    /// <summary>
    /// Static, so other scenes can set which tab opens next: 0 for campaign, 1 for endless and
    /// anything else for boss.
    /// </summary>
    public static int indexBeginShow = 0;
    public TextMesh highWaveEndless;
    public Text txtHighWaveEndless;

    // Use this for initialization
    void Start()
    {
        #region change
        // The handlers are called directly here, so the click sound also plays when the screen
        // opens.
        if (indexBeginShow == 0)
        {
            HandleEventManagerOnClickCampaign();
        }
        else if (indexBeginShow == 1)
        {
            HandleEventManagerOnClickEndless();
        }
        else
        {
            // Below Level 4 this only shows the popup and leaves the groups as the scene set them.
            HandleEventManagerOnClickBoss();
        }

        // highWaveEndless is optional, while txtHighWaveEndless is always written.
        if (highWaveEndless != null)
            highWaveEndless.text = PlayerPrefs.GetInt("HighWave", 0) + "";
        txtHighWaveEndless.text = PlayerPrefs.GetInt("HighWave", 0).ToString();
        #endregion

        StartCoroutine(ActiveClick());
    }

    /// <summary>
    /// The button handlers are hooked up only after 2 seconds, so early taps are ignored. Start
    /// runs this coroutine.
    /// </summary>
    IEnumerator ActiveClick()
    {
        yield return new WaitForSeconds(2f);

        btnBoss.OnClickButton += HandleEventManagerOnClickBoss;
        btnCampaign.OnClickButton += HandleEventManagerOnClickCampaign;
        btnEndless.OnClickButton += HandleEventManagerOnClickEndless;
        startEndless.OnClickButton += HandleEventManagerOnClickOffline;
    }

    public void HandleEventManagerOnClickBoss()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // A Level below 4 blocks the tab; the message is given 3 as its count.
        if (PlayerPrefs.GetInt("Level") < 4)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 3));
            return;
        }

        // Exactly one group is shown and its button is switched to image 1, with the others set to
        // 0; the other tab handlers follow the same pattern.
        groupBoss.SetActive(true);
        groupCampaign.SetActive(false);
        groupEndless.SetActive(false);

        btnBoss.gameObject.GetComponent<ImageChange>().ChangeImage(1);
        btnCampaign.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        btnEndless.gameObject.GetComponent<ImageChange>().ChangeImage(0);
    }

    public void HandleEventManagerOnClickCampaign()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        groupBoss.SetActive(false);
        groupCampaign.SetActive(true);
        groupEndless.SetActive(false);

        btnBoss.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        btnCampaign.gameObject.GetComponent<ImageChange>().ChangeImage(1);
        btnEndless.gameObject.GetComponent<ImageChange>().ChangeImage(0);
    }

    public void HandleEventManagerOnClickEndless()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        groupBoss.SetActive(false);
        groupCampaign.SetActive(false);
        groupEndless.SetActive(true);

        btnBoss.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        btnCampaign.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        btnEndless.gameObject.GetComponent<ImageChange>().ChangeImage(1);
    }

    void HandleEventManagerOnClickOffline()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (PlayerPrefs.GetInt("Level") < 4)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first,3));
            return;
        }

        // A SaveGame value of 1 marks a saved endless run; the dialog's first callback keeps the
        // run and the second discards it.
        if (PlayerPrefs.GetInt("SaveGame", 0) == 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("msg_you_want_continue"), () =>
            {
                PlayerPrefs.SetInt("SaveGame", 1);

                Singleton<WaitScene>.Instance.LoadScene("LoadingEndLess");
            }, () =>
            {
                Debug.Log("Nooooooo");
                // Discarding the save sets the item dialog flag and clears the in-level relife
                // flag before loading a fresh run.
                DialogItemManager.check = true;
                PlayerPrefs.SetInt("SaveGame", 0);

                GameManager.relifeInlevel = false;
                Singleton<WaitScene>.Instance.LoadScene("LoadingEndLess");
            });
        }
        else
        {
            DialogItemManager.check = true;
            PlayerPrefs.SetInt("SaveGame", 0);
            GameManager.relifeInlevel = false;
            // Only the no-save path also zeroes difficultLevelCampaign.
            GameManager.difficultLevelCampaign = 0;
            Singleton<WaitScene>.Instance.LoadScene("LoadingEndLess");
        }
    }
}
