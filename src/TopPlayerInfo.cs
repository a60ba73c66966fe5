/// <summary>
/// A player on the all-time tournament leaderboard: the score added up from every claimed reward.
/// </summary>
public class TopPlayerInfo : UserBase
{
    public int score;

    public TopPlayerInfo(string id, string nickname) : base(id, nickname)
    {
    }
}
