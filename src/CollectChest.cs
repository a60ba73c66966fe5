/// <summary>
/// Where a chest comes from. The member name is logged as the "Where" of the chest events.
/// </summary>
public enum CollectChest
{
    Buy,
    DailyGift,
    DailyQuest,
    DailyVipReward,
    Endless,
    IAP,
    InviteFB,
    Tournament
}
