/// <summary>
/// A tournament's prize currency; the member name is matched against the config's bonusType.
/// </summary>
public enum BonusType
{
    Gold,
    Crystal
}
