/// <summary>
/// The member name goes into the PvP result event names, e.g. "PVP2_Win".
/// </summary>
public enum TypePvP
{
    PVP2,
    PVP4
}
