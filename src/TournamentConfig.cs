/// <summary>
/// A day's tournament config from the server: the date ("yyyy-MM-dd") its tour times count from,
/// the entry fee, the fee and prize currency (a BonusType name), the level data, the number of
/// tours and their timer: the first start ("HH:mm") and the play, reward and wait durations in minutes.
/// </summary>
public class TournamentConfig
{
    public string date;
    public int req;
    public string bonusType;
    public byte[] level;
    public int numTour;
    public string startTime;
    public int playDur;
    public int rewardDur;
    public int waitDur;
}
