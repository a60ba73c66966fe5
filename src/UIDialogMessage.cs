/*
 * Message popup that shows text with an OK button. When GAMESTATE.Mes.type is nonzero it also
 * shows a button that opens GAMESTATE.Mes.Url.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialogMessage : SingletonPopup<UIDialogMessage>
{
    public Button btnOk, btnGoPage;
    public Text txtContent;

    void Start()
    {
        // Start runs once, so this visibility is fixed by the message present at first activation.
        if(GAMESTATE.Mes.type != 0)
        btnGoPage.gameObject.SetActive(true);

        btnOk.onClick.AddListener(delegate {
            ClickOK();
        });

        btnGoPage.onClick.AddListener(delegate {
            ClickGoPage();
        });
    }

    public void Show(string content)
    {
        txtContent.text = content;
        this.Show();
    }

    public void ClickOK()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }

    public void ClickGoPage()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Application.OpenURL(GAMESTATE.Mes.Url);
        // After the page opens, the message button on Giftcontrol is hidden while this popup stays
        // open.
        Singleton<Giftcontrol>.Instance.btnMessage.gameObject.SetActive(false);
    }

}
