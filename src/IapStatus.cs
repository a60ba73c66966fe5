/// <summary>
/// What a purchase is for; InAppManager grants the item by it.
/// </summary>
public enum IapStatus
{
    BuyItem,
    SaleItem,
    StartPack,
    BestSale,
    UnLock,
    Subscription,
    Event,
    Card
}
