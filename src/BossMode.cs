/// <summary>
/// PvP boss difficulty. The value is the boss prefab's suffix, so it starts at 1.
/// </summary>
public enum BossMode
{
    Easy = 1,
    Medium,
    Crazy
}
