/// <summary>
/// Two win reasons: WinOnCountdown is 0 and WinOnReachTarget is 1.
/// </summary>
public enum WinReason
{
    WinOnCountdown,
    WinOnReachTarget
}
