using System.Collections.Generic;

/// <summary>
/// What the tournament screens show: the totals, the entry fee and its currency, the level data,
/// and the top players with the reward of each position.
/// </summary>
public class UITourInfo
{
    public int totalUsers;
    public int totalRewards;
    public int requiredQuality;
    public BonusType bonusType;
    public byte[] levelDatas;
    public List<PlayerInfo> players;
    public List<RewardInfo> playerRewardInfos;

    public UITourInfo(int totalUsers, int totalRewards, int requiredQuality, BonusType bonusType, byte[] levelDatas, List<PlayerInfo> players, List<RewardInfo> playerRewardInfos)
    {
        this.totalUsers = totalUsers;
        this.totalRewards = totalRewards;
        this.requiredQuality = requiredQuality;
        this.bonusType = bonusType;
        this.levelDatas = levelDatas;
        this.players = players;
        this.playerRewardInfos = playerRewardInfos;
    }
}
