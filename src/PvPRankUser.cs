/*
 * Plain data holder for one ranked PvP user. The full constructor fills every field except rank,
 * which stays 0 until it is assigned.
 */
using UnityEngine;

public class PvPRankUser
{
    public string id;
    public string nickname;
    public string userId;
    public int pvpPoint;
    public int stars;
    public int rank;
    public PvPBadge badge;
    public PvPRankUser()
    { }
    public PvPRankUser(string id, string nickname, string userId, int pvpPoint, int stars, PvPBadge badge)
    {
        this.id = id;
        this.nickname = nickname;
        this.userId = userId;
        this.pvpPoint = pvpPoint;
        this.stars = stars;
        this.badge = badge;
    }
}
