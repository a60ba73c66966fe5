/// <summary>
/// Receives the sync events PvPPlayerEventHandler reads from the players' property changes. A
/// player's own changes come back too, so each receiver must tolerate its own events.
/// </summary>
public interface IPvPEventInterface
{
    void OnOpponentLoadGameCompleted();

    void OnOpponentWin(PhotonPlayer player, PvPPlayerData winPlayerData);

    void OnOpponentDeath(PvPPlayerData playerData);

    void OnOpponentDataChange(DataIn dataIn);

    void OnReplayRequestEvent();

    void OnStartCountDown(PvPPlayerData playerData);

    void OnStopCountDown();
}
