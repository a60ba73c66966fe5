/// <summary>
/// Two stake currencies: Gold is 0 and Crystal is 1.
/// </summary>
public enum BetType
{
    Gold,
    Crystal
}
