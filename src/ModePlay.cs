/// <summary>
/// The mode logged by PlayMode; the member name is the logged value.
/// </summary>
public enum ModePlay
{
    Camgpaign,
    EndLess,
    BossMode,
    Event,
    Tourmament,
    PvP2,
    PvP4
}
