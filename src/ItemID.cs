/// <summary>
/// Item ids for UIRewardAll.ShowItem.
/// </summary>
public enum ItemID
{
    chess_cuper = 24,
    chess_golden = 25
}
