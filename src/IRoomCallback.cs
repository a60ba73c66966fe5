/// <summary>
/// What the PvP flow handler asks of the waiting room screen (the local player data and the level
/// data) and tells it (flow events, player data, bets, the synced level data).
/// </summary>
public interface IRoomCallback
{
    PvPPlayerData InitLocalPlayerData();

    void OnGameFlowEvent(PvPGameFlowEvent eventType);

    void OnReceivedSyncLevelDataEvent(string jsonLevelData);

    void OnSubOrAddBetEvent(int betAmount, BetType betType);

    void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace);

    string CreateLevelData();
}
