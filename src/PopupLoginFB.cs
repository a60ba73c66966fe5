/*
 * Popup that asks the player to log in. The login button plays the click sound, hands off to
 * FBManager.OnLoginClick and hides the popup. The close button only plays the sound and hides it.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PopupLoginFB : SingletonPopup<PopupLoginFB>
{
    public Button btnLogin;
    public Button btnClose;

    private void Start()
    {
        btnLogin.onClick.AddListener(() =>
        {
            ClickLogin();
        });

        btnClose.onClick.AddListener(() =>
        {
            ClickClose();
        });

    }


    public void Show()
    {
        Show(active: true);
    }

    void ClickLogin()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonGame<FBManager>.Instance.OnLoginClick();
        Hide();
    }

    void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
}
