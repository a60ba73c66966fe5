/// <summary>
/// The mode GameManager.GetGameMode reads from its flags.
/// </summary>
public enum GamePlayMode
{
    Campaign,
    Endless,
    BossCampaign,
    Event,
    Tournament,
    BossWorld,
    PVP
}
