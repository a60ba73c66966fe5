using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Profile of a leaderboard player: the row's picture, name, level, stars and best endless wave.
/// </summary>
public class UIFriendLeaderboard : SingletonPopup<UIFriendLeaderboard>
{
    public Image imgAvatar;
    public Text txtName;
    public Text txtLevel;
    public Text txtStar;
    public Text txtEndless;
    public Button btnClose;

    void Start()
    {
        btnClose.onClick.AddListener(delegate { ClickClose(); });
    }

    void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide();
    }

    // The avatar is null while the row's picture has not loaded yet.
    public void Show(User user, Sprite avatar)
    {
        imgAvatar.sprite = avatar;
        txtName.text = user.n;
        txtLevel.text = user.c.ToString();
        txtStar.text = user.d.ToString();
        txtEndless.text = user.b.ToString();
        Show();
    }
}
