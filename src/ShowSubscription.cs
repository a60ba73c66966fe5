/// <summary>
/// The subscription offered. Values after NONE start at 1, one per listSubs sprite.
/// </summary>
public enum ShowSubscription
{
    NONE,
    GoldenSubscription,
    CrystalSubcription,
    LegendarySubscription
}
