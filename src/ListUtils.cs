/*
 * Ranks tournament results: more waves first, and for equal waves the shorter match time.
 */
using System.Collections.Generic;

public static class ListUtils
{
    /// <summary>
    /// Best first: the higher wave, and for the same wave the shorter match time ("mm:ss").
    /// </summary>
    public static PlayerInfo[] SortTopUser(PlayerInfo[] players)
    {
        // Sorts a copy, so the caller's array keeps its order.
        List<PlayerInfo> result = new List<PlayerInfo>(players);
        result.Sort((a, b) =>
        {
            if (a.wave != b.wave)
            {
                return b.wave.CompareTo(a.wave);
            }
            return ToSeconds(a.maTime).CompareTo(ToSeconds(b.maTime));
        });
        return result.ToArray();
    }

    /// <summary>
    /// Reads "12:05" as 12 * 60 + 5 = 725; any part that fails to parse counts as 0, and null or
    /// empty gives 0.
    /// </summary>
    static int ToSeconds(string time)
    {
        int seconds = 0;
        if (!string.IsNullOrEmpty(time))
        {
            foreach (string part in time.Split(':'))
            {
                int value = 0;
                int.TryParse(part, out value);
                seconds = seconds * 60 + value;
            }
        }
        return seconds;
    }
}
