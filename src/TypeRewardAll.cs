/// <summary>
/// The reward UIRewardAll.ShowOnlyAnim shows. Values are 1-based: value N uses sprItem[N - 1].
/// </summary>
public enum TypeRewardAll
{
    GOLD = 1,
    CRYSTAL
}
