using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Lobby boss-world button: after the wait between turns and the login check it counts the turn,
/// fetches the world boss and opens the boss world; its board button shows the players' damage totals.
/// </summary>
public class ButtonBossWorld : MonoBehaviour
{
    public Button btnLeaderBoard;

    void Start()
    {
        btnLeaderBoard.onClick.AddListener(ShowLeaderBoard);
    }

    void OnMouseUpAsButton()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // UiWinBossWorld sets the next turn 30 minutes after a turn ends; until then the tap only
        // says how many minutes are left.
        TimeSpan left = DataTimeUtils.GetDate("IntervalTime") - UnbiasedTime.Instance.Now();
        if (left > TimeSpan.Zero)
        {
            int minutes = (int)left.TotalMinutes + 1;
            DialogConfirm.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_boss_world_wait, minutes, null), null, null);
            return;
        }

        // The boss world writes the player's rows under the Facebook id, so a login comes first.
        if (!FB.IsLoggedIn)
        {
            SingletonPopup<PopupLoginFB>.Instance.Show();
            return;
        }

        // UiWinBossWorld appends TimePlayBossWorld to the user id, so each turn keeps its own row.
        PlayerPrefs.SetInt("TotalTurnPlayBossMode", PlayerPrefs.GetInt("TotalTurnPlayBossMode", 0) + 1);
        PlayerPrefs.SetInt("TimePlayBossWorld", PlayerPrefs.GetInt("TimePlayBossWorld", 0) + 1);
        FirebaseManager.Instance.GetDataBossMode(OnSuccessBossMode, OnFailed);
    }

    private void OnSuccessBossMode(BossWorld _BossWorld)
    {
        GAMESTATE.bossWorld = _BossWorld;
        WaitScene.Instance.LoadScene("BossWorldLoopy");
    }

    private void OnFailed(string _message)
    {
        GAMESTATE.isBossWorld = false;
        WaitScene.Instance.LoadScene("BossWorldLoopy");
    }

    void ShowLeaderBoard()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // The fetch adds to GAMESTATE.usLB, so it starts empty each time the board opens.
        GAMESTATE.usLB.Clear();
        FirebaseManager.Instance.GetLeadBoardBossWorld(result =>
        {
            if (result)
            {
                SingletonPopup<UiLeadeboardEndLess>.Instance.Show();
            }
        });
    }
}
