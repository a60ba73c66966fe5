/// <summary>
/// A PvP rank badge. Badges are 1-based; the member name is saved with the rank.
/// </summary>
public enum PvPBadge
{
    None,
    Bronze = 1,
    Silver,
    Gold,
    Platinum,
    Diamond
}
