/*
 * Splits a PvP level into a badge tier and a star count from 1 to 3, and turns a tier number or
 * tier name into a PvPBadge.
 */
using UnityEngine;

public class PvPBadgeInfo {
	public PvPBadge badge;
	public int stars;
	int mBadge;
	public PvPBadgeInfo(int badge = 1, int stars = 1)
	{
		mBadge = badge;
		this.stars = stars;
		this.badge = ToPvPBadgeEnum (mBadge);
	}
	public static PvPBadgeInfo Parse (int pvpLevel)
	{
		// Level 7 gives tier 6/3+1 = 3 and stars 6%3+1 = 1, so Gold with one star.
		int badge = (pvpLevel - 1) / 3 + 1;
		int stars = (pvpLevel - 1) % 3 + 1;
		return new PvPBadgeInfo(badge, stars);
	}
	public static PvPBadge ToPvPBadgeEnum(int badge){
		switch (badge) {
		case 1:
			return PvPBadge.Bronze;
		case 2:
			return PvPBadge.Silver;
		case 3:
			return PvPBadge.Gold;
		case 4:
			return PvPBadge.Platinum;
		case 5:
			return PvPBadge.Diamond;
		// Tier numbers outside 1 to 5 fall back to Bronze.
		default:
			return PvPBadge.Bronze;
		}
	}
	public static PvPBadge ToPvPBadgeEnum(string badge){
        switch (badge)
        {
            case "Copper":
                return PvPBadge.Bronze;
		case "Silver":
			return PvPBadge.Silver;
		case "Gold":
			return PvPBadge.Gold;
		case "Platinum":
			return PvPBadge.Platinum;
		case "Diamond":
			return PvPBadge.Diamond;
		// Unknown names, null included, also fall back to Bronze.
		default:
			return PvPBadge.Bronze;
		}
	}
}
