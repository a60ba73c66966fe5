/// <summary>
/// The current boss-world turn; its id names the turn's leaderboard under "BossTurn".
/// </summary>
public class BossTurn
{
    public int id;
}
