using System;

/// <summary>
/// The time the tournament runs on. AsynInternetTime syncs with the reference clock (UnbiasedTime,
/// the machine's clock here); Now is the device clock corrected by the difference found then.
/// </summary>
public class AsynDateTime
{
    static readonly AsynDateTime instance = new AsynDateTime();
    static TimeSpan offset = TimeSpan.Zero;

    public static AsynDateTime Instance
    {
        get { return instance; }
    }

    public static DateTime Now
    {
        get { return DateTime.Now + offset; }
    }

    public void AsynInternetTime()
    {
        offset = UnbiasedTime.Instance.Now() - DateTime.Now;
    }
}
