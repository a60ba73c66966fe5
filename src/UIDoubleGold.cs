using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-level offer: watching a video adds the level's gold once more, doubling it.
/// </summary>
public class UIDoubleGold : MonoBehaviour
{
    public Button btnVideo;
    public Button btnClose;

    void Start()
    {
        btnVideo.onClick.AddListener(ClickVideo);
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

    void ClickVideo()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // The ad manager runs the reward once the video has been watched.
        if (ItemManager.typeAds == ItemManager.TypeAds.IRONSOURCE)
        {
            Singleton<IronSourceManager>.Instance.AddAction(DoubleGoldDone());
            Singleton<IronSourceManager>.Instance.ShowVideoAds();
        }
        else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
        {
            Singleton<AdmobManager>.Instance.AddAction(DoubleGoldDone());
            Singleton<AdmobManager>.Instance.ShowVideo();
        }
    }

    void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        gameObject.SetActive(false);
    }

    IEnumerator DoubleGoldDone()
    {
        yield return new WaitForSeconds(0f);
        Singleton<AnalysticManager>.Instance.VideoWatching("DoubleGold");
        Singleton<GoldInapp>.Instance.UpdateGold(GameManager.goldMake, CollectGold.DoubleGold);
        Singleton<GoldDoubleView>.Instance.RunDouble();
        gameObject.SetActive(false);
    }
}
