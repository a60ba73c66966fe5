/// <summary>
/// Steps of a PvP match that PvPGameFlowHandler dispatches to both the game and room callbacks:
/// connection, start, loading, results, replay and timeouts.
/// </summary>
public enum PvPGameFlowEvent
{
    Disconnected,
    MatchEndedWhileInBackground,
    StartGameFailed,
    StartGame,
    LoseGame,
    WinGame,
    LoadingWaitingRoom,
    WaitOptLoadingTimeOut,
    WaitOptReplayTimeOut,
    ReplayFailedSomePlayerLeavedRoom,
    LoadGamePlayFaildCauseTimeOut,
    AllPlayerJoinedRoomDone,
    StartLoadingGameScene,
    JoinRoomFailed
}
