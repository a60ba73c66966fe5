/*
 * Pause popup whose resume button clears ItemManager.isPause, restores Time.timeScale to 1, calls
 * GameManager.Relife and hides the popup.
 */
using CrossAdPlugin;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class DialogPauseAds : SingletonPopup<DialogPauseAds>
{
    public Button btnResume;

    void Start()
    {
        btnResume.onClick.AddListener(() => { ClickResume(); });
    }

    public void Show()
    {
        Show(true, false, false);
    }

    public void ClickResume()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.isPause = false;
        Time.timeScale = 1;
        GameManager.Instance.Relife();
        Hide();
    }
}
