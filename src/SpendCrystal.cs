/// <summary>
/// What crystals are spent on. The member name is logged as the "Chanel" of Spend_Crystal.
/// </summary>
public enum SpendCrystal
{
    BuyChest,
    Card,
    LiveOps,
    Relife,
    Rent,
    Skin,
    Tournament,
    UnlockShip
}
