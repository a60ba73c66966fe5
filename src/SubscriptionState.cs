/// <summary>
/// A subscription tier, cast from UiSubscription's pack id (1 to 3). The member name is also the
/// key of the tier's timestamp.
/// </summary>
public enum SubscriptionState
{
    None,
    GoldenSubscription,
    CrystalSubcription,
    LegendarySubscription
}
