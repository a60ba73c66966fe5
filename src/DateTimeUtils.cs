using System;
using System.Globalization;

public static class DateTimeUtils
{
    /// <summary>
    /// The date (e.g. "2017-10-28") at the time of day "HH:mm" or "HH:mm:ss". Hours may pass 23:
    /// "26:30" is 02:30 on the next day.
    /// </summary>
    public static DateTime ConvertToFullDateTime(string date, string time)
    {
        DateTime result = DateTime.Parse(date, CultureInfo.InvariantCulture).Date;
        string[] parts = time.Split(':');
        result = result.AddHours(int.Parse(parts[0]));
        if (parts.Length > 1)
        {
            result = result.AddMinutes(int.Parse(parts[1]));
        }
        if (parts.Length > 2)
        {
            result = result.AddSeconds(int.Parse(parts[2]));
        }
        return result;
    }

    /// <summary>
    /// Hours, minutes and seconds from now until target; all 0 once target has passed. Hours are
    /// not capped at 23.
    /// </summary>
    public static int[] CalculateRemainTime(DateTime now, DateTime target)
    {
        TimeSpan remain = target - now;
        if (remain < TimeSpan.Zero)
        {
            remain = TimeSpan.Zero;
        }
        return new int[] { (int)remain.TotalHours, remain.Minutes, remain.Seconds };
    }
}
