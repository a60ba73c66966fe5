/*
 * Settings popup for sound, music, control mode, control position, language and cloud save. Start
 * reads the saved sound and music values, matches the button sprites, and enables the position
 * button only when ItemManager.isDrag is true. Each toggle then saves its new value through
 * SoundManager or ItemManager and refreshes the labels. UIChooseLanguage also calls
 * ChangeLanguage, so a language picked there updates this popup's flag, name and texts.
 */
using Localization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISetting : SingletonPopup<UISetting>
{
    public Button btnSound, btnMusic, btnControl, btnPosition, btnLanguage, btnClose, btnSaveData;
    public Text txtControl, txtPosition;
    public Sprite sprEnable, sprDisable;
    public Text txtLanguage;
    public Image imgLanguage;    
    public List<Sprite> listSprLanguage;

    /// <summary>
    /// These images are cached from the sound and music buttons in Start; soundSetting and
    /// musicSetting mirror the saved values, with 0 meaning off.
    /// </summary>
    Image imgSound, imgMusic;
    int soundSetting, musicSetting;

    void Start()
    {
        btnSound.onClick.AddListener(() => {
            ClickSound();
        });

        btnMusic.onClick.AddListener(() => {
            ClickMusic();
        });

        btnControl.onClick.AddListener(() => {
            ClickControl();
        });

        btnPosition.onClick.AddListener(() => {
            ClickPosition();
        });

        btnLanguage.onClick.AddListener(() => {
            ClickLanguage();
        });

        btnSaveData.onClick.AddListener(() => {
            OnClickSaveCloud();
        });

        btnClose.onClick.AddListener(() => {
            ClickClose();
        });

        imgSound = btnSound.GetComponent<Image>();
        imgMusic = btnMusic.GetComponent<Image>();

        ItemManager.Instance.UpdateValue();
        soundSetting = SoundManager.Instance.GetSoundPref();
        musicSetting = SoundManager.Instance.GetMusicPref();

        // Any nonzero value shows the enabled sprite.
        if (soundSetting == 0)
        {
            imgSound.sprite = sprDisable;
        }
        else
        {
            imgSound.sprite = sprEnable;
        }

        if (musicSetting == 0)
        {
            imgMusic.sprite = sprDisable;
        }
        else
        {
            imgMusic.sprite = sprEnable;
        }

        // Position applies only when isDrag is true, so the button is disabled otherwise;
        // ClickControl repeats this after each toggle.
        if (ItemManager.isDrag == false)
        {
            btnPosition.interactable = false;
        }
        else
        {
            btnPosition.interactable = true;
        }
        UpdateText();

        // Applies the stored language so the flag image and name match it on first opening.
        ChangeLanguage((LanguageSetting)LocalizationManager.Instance.GetLanguage());
    }

    public void Show()
    {
        base.Show();
    }

    void ClickClose()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }

    void ClickControl()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.Instance.ChangeDrag();
        if (ItemManager.isDrag == false)
        {
            btnPosition.interactable = false;
        }
        else
        {
            btnPosition.interactable = true;
        }
        UpdateText();
    }

    void ClickPosition()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.Instance.ChangePositionDrag();
        UpdateText();
    }

    void ClickSound()
    {
        // Flips between 0 and 1 and saves the value before the click sound plays.
        if (soundSetting == 0)
        {
            soundSetting = 1;
            imgSound.sprite = sprEnable;
        }
        else
        {
            soundSetting = 0;
            imgSound.sprite = sprDisable;
        }
        SoundManager.Instance.SetSoundPref(soundSetting);

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
    }

    void ClickMusic()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // Only 0 and 1 are flipped; any other stored value is saved back unchanged.
        if (musicSetting == 0) //Open music
        {
            musicSetting = 1;
            imgMusic.sprite = sprEnable;
        }
        else if (musicSetting == 1) //close music
        {
            musicSetting = 0;
            imgMusic.sprite = sprDisable;
        }

        SoundManager.Instance.SetMusicPref(musicSetting);
    }

    void ClickLanguage()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIChooseLanguage>.Instance.Show();
    }

    public void ChangeLanguage(LanguageSetting indexLanguage)
    {
        // indexLanguage must be a valid index into both listSprLanguage and languageName.
        imgLanguage.sprite = listSprLanguage[(int)indexLanguage];
        txtLanguage.text = LocalizationManager.Instance.languageName[(int)indexLanguage];

        LocalizationManager.Instance.ChangeLaguage(indexLanguage);

        // Runs after the language switch so the control texts come out in the new language.
        UpdateText();
    }

    public void OnClickSaveCloud()
    {
        SingletonPopup<DialogConfirm>.Instance.Show(
            LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_confirm_save_cloud),
            () =>
            {
                var accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
                // Without a Facebook access token the sync is sent with an empty user ID.
                string fbUserID = accessToken != null ? accessToken.UserId : string.Empty;
                SavedGameManager.Instance.SendFirebaseSyncData(fbUserID);
                // The success message is shown once this popup hides; no result from
                // SendFirebaseSyncData is checked here.
                Hide(() =>
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_success));
                });
            },
            null);
    }

    /// <summary>
    /// Fills the control and position labels from ItemManager. isDrag false gives the drag label
    /// with center; isDrag true gives the touch label with bottom or center, depending on isBottom.
    /// </summary>
    public void UpdateText()
    {
        if (ItemManager.isDrag == false)
        {
            txtControl.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.setting_drag);
            txtPosition.text = (LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.setting_center));
        }
        else
        {
            txtControl.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.setting_touch);
            if (ItemManager.isBottom == true)
            {
                txtPosition.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.setting_bottom);
            }
            else
            {
                txtPosition.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.setting_center);
            }
        }
    }
}
