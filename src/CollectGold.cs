/// <summary>
/// Where gold comes from. The member name is logged as the "Chanel" of Earn_Gold.
/// </summary>
public enum CollectGold
{
    Campaign,
    Chest,
    DailyGift,
    DailyQuest,
    DoubleGold,
    Event,
    GilfCode,
    IAP,
    InviteFriends,
    LoginFB,
    PvP,
    Spin,
    Tournament,
    VIPdailyreward,
    VIPreward,
    WatchVideo
}
