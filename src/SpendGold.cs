/// <summary>
/// What gold is spent on. The member name is logged as the "Chanel" of Spend_Gold.
/// </summary>
public enum SpendGold
{
    Card,
    ItemInGame,
    Relife,
    Spin,
    Tournament,
    UnlockShip,
    Upgrade
}
