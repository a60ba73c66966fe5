/*
 * Popup that asks for a player name. It shows a localized error when the name is empty or shorter
 * than four characters. Otherwise it saves the name under the "NameUser" preference and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInputName : SingletonPopup<UIInputName> {

    public Button btnOk;
    public InputField inputName;
    public Text txtError;
    private void Start()
    {
        btnOk.onClick.AddListener(ClickOk);
    }

    void ClickOk()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
        if (CheckInputName(inputName.text))
        {
            PlayerPrefs.SetString("NameUser", inputName.text);
            Hide();
        }
    }

    bool CheckInputName(string strName)
    {
        if (string.IsNullOrEmpty(strName))
        {
            txtError.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_your_name_must_enter_first);
            return false;
        }
        // Checks inputName.text rather than strName. From ClickOk the two are the same string.
        if (inputName.text.Length < 4)
        {
            txtError.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_name_have_at_least_4);
            return false;
        }
        // Clears any earlier error once the name is accepted.
        txtError.text = string.Empty;
        return true;
    }

    public void Show()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_START);
        base.Show();
    }
}
