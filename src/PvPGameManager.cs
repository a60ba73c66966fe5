/*
 * Runs the PvP match scene on top of GameManager. At Start it reports loading complete, publishes
 * the local player's starting ship and skill, and sets the state to StartGame. It reacts to flow
 * events from PvPGameFlowHandler by starting endless waves, showing 2- or 4-player win and lose
 * screens, switching scenes, or showing popups that leave the room. It also overrides the ranking
 * and result checks and keeps the HUD slots, countdown, leader marker and stored gold or crystals
 * up to date.
 */
using UnityEngine;
using CrossAdPlugin;

public class PvPGameManager : GameManager {
    /// <summary>
    /// Static and written in Start without a null check, so it must be assigned before this scene
    /// starts.
    /// </summary>
    public static PvPPlayerData playerData;
    public PVPPlayerInGame[] playerInGames;
    /// <summary>
    /// Set only by the StartGame event. Until then, SetData leaves present players' nicknames alone
    /// and shows no disconnected label for empty slots.
    /// </summary>
    bool isGameStarted = false;
    int maxPlayer;
    public TextMesh countDown;
    Coroutine mICountDown;

	[Header ("PVP 4 Player Only")]
	public Transform leaderPlayerLayout;
	public Transform[] leaderPlayerLayoutPositions;

	public override void Awake () {
		base.Awake ();
	}

	public override void Start () {
		// The number of HUD slots decides between 2-player and 4-player screens and scenes. Any
		// other count matches neither branch.
		maxPlayer = playerInGames.Length;
		TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent (PvPSyncDataCode.LoadGamePlayCompleted, null);

        // The local player starts on ship 1 with the skill RoomManager gives for index 0. This is
        // set before GameDataChange publishes the data.
        playerData.ownedShip = 1;
        playerData.shipSkill = RoomManager.GetSkillSpaceShip(0);

        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent (PvPSyncDataCode.GameDataChange, playerData);
		
		GameManager.state = GameManager.State.StartGame;
	}

	public override bool IsLoseSoFarCompareWithLeader (PvPPlayerData player, PvPPlayerData leader) {
		// Lagging counts as losing only when both players have played over 60 s and the leader is
		// 10 or more waves ahead. Waves 15 vs 5 at 70 s each give true; at 50 s they give false.
		if (leader.wave - player.wave >= 10
            && player.matchTime > 60f && leader.matchTime > 60f)
        return true;
		return false;
	}
    public override bool IsValidOpponentWinResult(PvPPlayerData winPlayer, PvPPlayerData localPlayer)
    {
        // Rejects early win claims. A countdown win needs at least one player past 60 s. A
        // reach-target win needs at least one past 300 s and the winner at wave 48 or more. Other
        // reasons are accepted.
        switch (winPlayer.winReason)
        {
            case WinReason.WinOnCountdown:
                if (winPlayer.matchTime < 60f && localPlayer.matchTime < 60f)
                    return false;
                break;
            case WinReason.WinOnReachTarget:
                if ((winPlayer.matchTime < 300f && localPlayer.matchTime < 300f) || winPlayer.wave < 48)
                    return false;
                break;
        }
        return true;
    }
    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
        string message = string.Empty;
        BPDebug.LogMessage("OnGameFlowEvent: " + eventType.ToString(), false);
        switch (eventType)
        {
            case PvPGameFlowEvent.Disconnected:
            case PvPGameFlowEvent.MatchEndedWhileInBackground:
                {
                    // Both events hide the local Player object if one exists, then show a popup
                    // whose closing action leaves the room.
                    Player ship = FindObjectOfType<Player>();
                    if (ship != null)
                        ship.gameObject.SetActive(false);
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_disconnected), null, () =>
                    {
                        LeaveRoomAndGoPvPHome();
                    });
                    break;
                }
            case PvPGameFlowEvent.StartGameFailed:
                {
                    message = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_start_game_failed);
                    SingletonPopup<DialogConfirm>.Instance.Show(message, null, () =>
                    {
                        LeaveRoomAndGoPvPHome();
                    });
                    break;
                }
            case PvPGameFlowEvent.StartGame:
                {
                    // With the flag set first, HUD updates from here on show names and
                    // disconnected labels.
                    isGameStarted = true;
		            SingletonGame<LevelManager>.Instance.StartEndless ();
                }break;
            case PvPGameFlowEvent.LoseGame:
            {
				if (maxPlayer == 2)
					GameManager.Instance.ShowLoseMulti ();
				if (maxPlayer == 4)
					GameManager.Instance.ShowLosePvP4Player ();
            }
            break;
            case PvPGameFlowEvent.WinGame:
	            {
					if (maxPlayer == 2)
						GameManager.Instance.ShowWinMulti ();
					if (maxPlayer == 4)
						GameManager.Instance.ShowWinPvP4Player ();
	            }
	        break;
			case PvPGameFlowEvent.LoadingWaitingRoom:
				{
					if (maxPlayer == 2)
						Singleton<WaitScene>.Instance.LoadScene ("FindMatchMulti");
					if (maxPlayer == 4)
						Singleton<WaitScene>.Instance.LoadScene ("RoomPvP");
				}
				break;
            case PvPGameFlowEvent.WaitOptLoadingTimeOut:
                {
                    PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
                    // && binds tighter than ||, so this reads as (gold bet and enough gold) or
                    // (crystal bet and enough crystals). With enough currency the popup also
                    // offers another quick match.
                    if ((config.betType == BetType.Gold && Singleton<GoldInapp>.Instance.CheckGold(config.bet)
                        || config.betType == BetType.Crystal && Singleton<GoldInapp>.Instance.CheckCrystal(config.bet)))
                    {
                        message = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_wait_one_player_timeout_find);
                        SingletonPopup<DialogConfirm>.Instance.Show(message, () =>
                        {
                            TSingleton<PvPGameFlowHandler>.Instance.QuickPlayOther();
                        },
                        () =>
                        {
                            LeaveRoomAndGoPvPHome();
                        });
                    } else {
                        message = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_wait_one_player_timeout);
                        SingletonPopup<DialogConfirm>.Instance.Show(message, null,
                        () =>
                        {
                            LeaveRoomAndGoPvPHome();
                        });
                    }
                    break;
                }
            case PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom:
                {
                    message = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.pvp_one_player_left_room);
                    SingletonPopup<DialogConfirm>.Instance.Show(message, null,
                    () =>
                    {
                        LeaveRoomAndGoPvPHome();
                    });
                    break;
                }
            case PvPGameFlowEvent.LoadGamePlayFaildCauseTimeOut:
                {
                    message = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_load_game_timeout);
                    SingletonPopup<DialogConfirm>.Instance.Show(message, null,
                    () =>
                    {
                        LeaveRoomAndGoPvPHome();
                    });
                    break;
                }
		}
	}
    private void LeaveRoomAndGoPvPHome()
    {
        // The "EndLessChose" scene loads only inside the callback, after leaving the room
        // completes.
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
        {
            Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
        });
    }
    public override void OnCountDownTickEvent(string remainTimeInSeconds)
    {
        countDown.text = remainTimeInSeconds;
    }

	public override void OnSomePlayerDataChangeEvent (PvPPlayerData[] listPlayerDatas, DataIn dataPlace) {
		// Walks by HUD slot index, so listPlayerDatas needs at least as many entries as
		// playerInGames. A null entry marks that slot as disconnected once the game has started.
		for (int i = 0; i < playerInGames.Length; i++) {
			if (listPlayerDatas[i] != null) {
				playerInGames[i].SetData(listPlayerDatas[i], isGameStarted);
			}
			else {
				playerInGames[i].SetData(null, isGameStarted);
			}
		}
	}

    public override void OnSubOrAddBetEvent(int betAmount, BetType type) {
        BPDebug.LogMessage("OnSubOrAddBetEvent: betAmount =" + betAmount + "BetType = " + type.ToString(), false);
        // Adds betAmount to the stored total, so a negative amount deducts: -100 on 500 gold
        // leaves 400.
        if (type == BetType.Crystal)
            PlayerPrefs.SetInt("TotalCrystal", PlayerPrefs.GetInt("TotalCrystal", 0) + betAmount);
        else
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + betAmount);
    }
    public override bool IsFirstHigherSecondResult(PvPPlayerData first, PvPPlayerData second) {      
        // Ranks by higher wave, then higher waveTime, then shorter matchTime. At wave 12 with
        // waveTime 30 each, matchTime 200 beats 250, and fully equal results give false both ways.
        return first.wave > second.wave || (first.wave == second.wave && first.waveTime > second.waveTime)
                   || (first.wave == second.wave && first.waveTime == second.waveTime && first.matchTime < second.matchTime);
    }

	public override void OnChangeLeaderEvent(int positionIndex){
		if (leaderPlayerLayout != null) {
			// positionIndex must be a valid index into leaderPlayerLayoutPositions. Without an
			// assigned layout nothing moves.
			leaderPlayerLayout.position = leaderPlayerLayoutPositions [positionIndex].position;
		}

	}


}
