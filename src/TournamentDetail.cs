/// <summary>
/// One tour as the server keeps it: how many joined, the fees paid in (the prize pool) and the top
/// players, best first.
/// </summary>
public class TournamentDetail
{
    public int players;
    public int rewards;
    public PlayerInfo[] playerInfos;
}
