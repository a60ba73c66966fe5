using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-level offer: its video button's ButtonController (DoubleGold) plays a video that adds the
/// level's gold once more, doubling it; the offer closes with either button.
/// </summary>
public class UIDoubleGold : MonoBehaviour
{
    public Button btnVideo;
    public Button btnClose;

    void Start()
    {
        btnVideo.onClick.AddListener(ClickClose);
        btnClose.onClick.AddListener(ClickClose);
    }

    /// <summary>
    /// A player who bought x2 gold already has the level's gold doubled, so nothing is offered.
    /// </summary>
    public void Show()
    {
        if (PlayerPrefs.GetInt("x2Gold", 0) == 1)
        {
            return;
        }
        gameObject.SetActive(true);
    }

    void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        gameObject.SetActive(false);
    }
}
