/// <summary>
/// The "ItemSale" values that double a purchase instead of cutting its price: 11 doubles the gold
/// packs (x2Inapp1-6), 13 the crystal packs (x2Crystal).
/// </summary>
public enum ItemSaleList
{
    ONLY_2X_CHEST = 11,
    ONLY_2X_CRYSTAL = 13
}
