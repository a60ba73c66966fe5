/// <summary>
/// Where crystals come from. The member name is logged as the "Chanel" of Earn_Crystal.
/// </summary>
public enum CollectCrystal
{
    Achievement,
    BossMode,
    Chest,
    DailyGift,
    DailyQuest,
    Event,
    GiftCode,
    IAP,
    InviteFriends,
    PvP,
    Tourament,
    VIPdailyReward,
    VIPreward
}
