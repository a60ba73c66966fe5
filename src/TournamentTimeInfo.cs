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
    /// The config's numTour tours: the first starts at TOUR_CONFIG_START_HOURS:START_MINUTES, each
    /// plays TOUR_DURATION then rewards for TOUR_REWARD_DURATION, and the next starts
    /// NEXT_TOUR_WAIT_DURATION after that.
    /// </summary>
    public static TournamentTimeInfo[] ParseList(TournamentConfig config)
    {
        TournamentTimeInfo[] tours = new TournamentTimeInfo[config.numTour];
        int start = TourConst.TOUR_CONFIG_START_HOURS * 60 + TourConst.TOUR_CONFIG_START_MINUTES;
        for (int i = 0; i < tours.Length; i++)
        {
            int reward = start + TourConst.TOUR_CONFIG_TOUR_DURATION;
            int end = reward + TourConst.TOUR_CONFIG_TOUR_REWARD_DURATION;
            tours[i] = new TournamentTimeInfo();
            tours[i].start = ToTimeString(start);
            tours[i].reward = ToTimeString(reward);
            tours[i].end = ToTimeString(end);
            start = end + TourConst.TOUR_CONFIG_NEXT_TOUR_WAIT_DURATION;
        }
        return tours;
    }

    static string ToTimeString(int minutes)
    {
        return string.Format("{0:00}:{1:00}", minutes / 60, minutes % 60);
    }
}
