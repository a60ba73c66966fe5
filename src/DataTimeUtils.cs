using System;
using UnityEngine;

public static class DataTimeUtils
{
    static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Milliseconds since 1970-01-01; the date is taken as UTC.
    /// </summary>
    public static long DateTimeToMillis(DateTime date)
    {
        return (long)(date - EPOCH).TotalMilliseconds;
    }

    public static long CurrentTimeMilliseconds
    {
        get { return DateTimeToMillis(DateTime.UtcNow); }
    }

    /// <summary>
    /// The date stored under key as a DateTime binary; a missing key gives DateTime.MinValue.
    /// </summary>
    public static DateTime GetDate(string key)
    {
        return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key, "0")));
    }

    public static void SetDate(string key, DateTime date)
    {
        PlayerPrefs.SetString(key, date.ToBinary().ToString());
    }
}
