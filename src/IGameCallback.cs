/// <summary>
/// What the PvP flow handler asks of the match screen (result rules) and tells it (flow events,
/// player data, bets, countdown and leader changes).
/// </summary>
public interface IGameCallback
{
    bool IsLoseSoFarCompareWithLeader(PvPPlayerData localPlayer, PvPPlayerData leader);

    bool IsValidOpponentWinResult(PvPPlayerData winPlayer, PvPPlayerData localPlayer);

    bool IsFirstHigherSecondResult(PvPPlayerData first, PvPPlayerData second);

    void OnCountDownTickEvent(string remainTimeInSeconds);

    void OnGameFlowEvent(PvPGameFlowEvent eventType);

    void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace);

    void OnSubOrAddBetEvent(int betAmount, BetType betType);

    void OnChangeLeaderEvent(int positionIndex);
}
