using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message dialog. The yes button shows only when a yes action is given. The no button always
/// shows and closes the dialog, so a message with only a no action runs it when confirmed.
/// </summary>
public class DialogConfirm : SingletonPopup<DialogConfirm>
{
    public Text txtContent;
    public Button btnYes, btnNo;
    Action YesAction;
    Action NoAction;

    void Start()
    {
        btnYes.onClick.AddListener(ClickYes);
        btnNo.onClick.AddListener(ClickNo);
    }

    public void Show(string msg, Action yes = null, Action no = null)
    {
        YesAction = yes;
        NoAction = no;
        txtContent.text = msg;
        btnYes.gameObject.SetActive(yes != null);
        Show();
    }

    // The chosen action runs after the dialog hides, so it may show the dialog again.
    void ClickYes()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide(YesAction);
    }

    void ClickNo()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide(() =>
        {
            if (NoAction != null)
            {
                NoAction();
            }
        });
    }
}
