/// <summary>
/// What a top position of the tournament earns. topIndex is the 1-based position.
/// </summary>
public class RewardInfo
{
    public int rewardScore;
    public int rewardGoldOrCrystal;
    public int rewardChess;
    public int topIndex;
    public ChessType chessType;
    public BonusType rewardType;
}
