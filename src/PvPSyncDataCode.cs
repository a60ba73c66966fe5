/// <summary>
/// The code of a PvP sync event, sent as a byte. 0 is no code, so the members start at 1.
/// </summary>
public enum PvPSyncDataCode : byte
{
    LevelData = 1,
    RequestReplay,
    LoadGamePlayCompleted,
    WinOnCountDownTimeOut,
    WinOnReachTargetFirst,
    Death,
    StartCountDown,
    StopCountDown,
    RoomDataChange,
    GameDataChange,
    DumpGameDataChange,
    ResetState,
    LoadRoomCompleted
}
