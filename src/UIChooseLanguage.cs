/*
 * Language picker popup: it marks the current language with a select image and labels each entry
 * from LocalizationManager. A pick moves the marker, passes the new language to
 * UISetting.ChangeLanguage and rechecks the start pack sale on the home screen.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIChooseLanguage : SingletonPopup<UIChooseLanguage>
{
    public Button btnClose;
    public System.Collections.Generic.List<GameObject> listImgSelect;
    public System.Collections.Generic.List<Text> listName;
    /// <summary>
    /// Upper bound for the scan in DisableSelect, which stops at the first active marker;
    /// listImgSelect must hold this many entries unless an active one is found earlier.
    /// </summary>
    int maxLanguage = 11;

    void Start()
    {
        btnClose.onClick.AddListener(delegate {
            ClickClose();
        });

        // Start runs once, so this highlight reflects the language at first opening; later picks
        // keep it in step through ClickLanguage.
        listImgSelect[LocalizationManager.Instance.GetLanguage()].SetActive(true);
        for (int i = 0; i < listName.Count; i++)
        {
            listName[i].text = LocalizationManager.Instance.languageName[i];
        }
    }

    public void Show()
    {
        this.Show(true);
    }

    void ClickClose()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        Hide();
    }

    public void ClickLanguage(int indexLanguage)
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        DisableSelect();
        // indexLanguage is one-based, so button 1 maps to marker 0 and LanguageSetting value 0.
        listImgSelect[indexLanguage - 1].SetActive(true);
        SingletonPopup<UISetting>.Instance.ChangeLanguage((LanguageSetting)(indexLanguage - 1));
		HomeController.Instance.CheckStartpackSale();
    }

    void DisableSelect()
    {
        for (int i = 0; i < maxLanguage; i++)
        {
            if(listImgSelect[i].activeInHierarchy)
            {
                listImgSelect[i].SetActive(false);
                break;
            }
        }
    }
}
