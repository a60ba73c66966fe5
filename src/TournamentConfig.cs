/// <summary>
/// A day's tournament config from the server: the date ("yyyy-MM-dd") its tour times count from,
/// the entry fee, the fee and prize currency (a BonusType name), the level data and the number of
/// tours.
/// </summary>
public class TournamentConfig
{
    public string date;
    public int req;
    public string bonusType;
    public byte[] level;
    public int numTour;
}
