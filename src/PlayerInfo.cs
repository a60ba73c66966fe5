/// <summary>
/// A player's result in the running tournament: the best wave reached and the match time ("mm:ss").
/// </summary>
public class PlayerInfo : UserBase
{
    public int wave;
    public string maTime;

    public PlayerInfo(string id, string nickname, int wave, string maTime) : base(id, nickname)
    {
        this.wave = wave;
        this.maTime = maTime;
    }
}
