/// <summary>
/// A DialogInapp tab, passed as its index.
/// </summary>
public enum InappType
{
    Gold = 0
}
