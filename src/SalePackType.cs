/// <summary>
/// A sale pack by its index in DialogSaleItem's pack list, in SalePackRecommender's order.
/// </summary>
public enum SalePackType
{
    ArrangeShip,
    BreakerPack,
    DoubleGold,
    FlowShip,
    GunPack,
    KingPack,
    LaserShip,
    MillionairePack,
    OfferPack,
    PirateKing,
    SuperShip,
    SupplyPack,
    Terminator,
    ThroughShip,
    TrialPack,
    UltraPack,
    X2InappCrystal,
    X2InappGold
}
