/// <summary>
/// One tour of a day: when play starts, when the reward phase starts and when the tour ends, as
/// "HH:mm" counted from the config's date (hours pass 23 for tours that run into the next day).
/// </summary>
public class TournamentTimeInfo
{
    public string start;
    public string reward;
    public string end;

    /// <summary>
    /// The config's numTour tours: the first starts at its startTime, each plays playDur minutes
    /// then rewards for rewardDur, and the next starts waitDur after that.
    /// </summary>
    public static TournamentTimeInfo[] ParseList(TournamentConfig config)
    {
        TournamentTimeInfo[] tours = new TournamentTimeInfo[config.numTour];
        string[] first = config.startTime.Split(':');
        int start = int.Parse(first[0]) * 60 + int.Parse(first[1]);
        for (int i = 0; i < tours.Length; i++)
        {
            int reward = start + config.playDur;
            int end = reward + config.rewardDur;
            tours[i] = new TournamentTimeInfo();
            tours[i].start = ToTimeString(start);
            tours[i].reward = ToTimeString(reward);
            tours[i].end = ToTimeString(end);
            start = end + config.waitDur;
        }
        return tours;
    }

    static string ToTimeString(int minutes)
    {
        return string.Format("{0:00}:{1:00}", minutes / 60, minutes % 60);
    }
}
