/*
 * Flags tampered save data. Start runs CheckHack, which first looks for a stored marker. Without
 * the marker, it checks the star total, level, high wave and PvP rank points against limits; any
 * failure sets the static isHacker flag and writes the marker. CheckTournamentResult does the same
 * for a reported wave above 250. Once the marker is written, every later CheckHack flags the
 * player without running the other checks.
 */
using UnityEngine;

public class HackChecker : MonoBehaviour
{
	public static bool isHacker;
	public static HackChecker instance = null;
	private void Awake()
	{
		HackChecker.instance = this;
	}
	private void Start()
	{
		this.CheckHack();
	}
	public bool CheckTournamentResult(int wave)
	{
		bool result;
		if (wave > 250)
		{
			HackChecker.isHacker = true;
			this.WriteDataHacker();
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}
	private bool ReadDataHack()
	{
		bool result = false;
		// Only the exact string that WriteDataHacker stores counts as flagged.
		string @string = PlayerPrefs.GetString("GIANLAN1");
		if (@string == "gianlan")
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}
	public void WriteDataHacker()
	{
		PlayerPrefs.SetString("GIANLAN1", "gianlan");
	}
	public void CheckHack()
	{
		if (this.ReadDataHack())
		{
			HackChecker.isHacker = true;
		}
		else
		{
			int stars = this.CountStar();
			// Up to three stars for each level up to MAX_LEVEL; a negative total also counts as
			// tampering.
			if (stars > SyncDataUtil.MAX_LEVEL * 3 || stars < 0)
			{
				HackChecker.isHacker = true;
				this.WriteDataHacker();
			}
			else
			{
				int level = PlayerPrefs.GetInt("Level");
				if (level < 0 || level > SyncDataUtil.MAX_LEVEL)
				{
					HackChecker.isHacker = true;
					this.WriteDataHacker();
				}
				else
				{
					int highWave = PlayerPrefs.GetInt("HighWave");
					if (highWave < 0 || highWave > 400)
					{
						HackChecker.isHacker = true;
						this.WriteDataHacker();
					}
					else
					{
						PvPRankUser pvPRankUser = new PvPRankUser();
						pvPRankUser.pvpPoint = PlayerPrefs.GetInt("RankPoint", 0);
						int levelPvP = RoomManager.GetLevelPvP(pvPRankUser.pvpPoint);
						// Rank levels come in groups of three per badge. Level 4 gives badge
						// (3/3)+1 = 2 and stars (3%3)+1 = 1.
						int badge = (levelPvP - 1) / 3 + 1;
						pvPRankUser.badge = (PvPBadge)badge;
						// Below PointDatas[1] the player has no stars, whatever level GetLevelPvP
						// returns.
						if (pvPRankUser.pvpPoint < RoomManager.PointDatas[1])
						{
							pvPRankUser.stars = 0;
						}
						else
						{
							pvPRankUser.stars = (levelPvP - 1) % 3 + 1;
						}
						// Point totals above what the derived badge allows, or one-star ranks with
						// very high points, are treated as impossible combinations.
						if (pvPRankUser.pvpPoint > 200000 || (pvPRankUser.pvpPoint > 100000 && pvPRankUser.stars == 1) || (pvPRankUser.pvpPoint > RoomManager.PointDatas[15] && pvPRankUser.stars == 1) || (pvPRankUser.badge == PvPBadge.Bronze && pvPRankUser.pvpPoint > RoomManager.PointDatas[3]) || (pvPRankUser.badge == PvPBadge.Silver && pvPRankUser.pvpPoint > RoomManager.PointDatas[6]) || (pvPRankUser.badge == PvPBadge.Gold && pvPRankUser.pvpPoint > RoomManager.PointDatas[9]) || (pvPRankUser.badge == PvPBadge.Platinum && pvPRankUser.pvpPoint > RoomManager.PointDatas[12]))
						{
							HackChecker.isHacker = true;
							this.WriteDataHacker();
						}
					}
				}
			}
		}
	}
	private int CountStar()
	{
		int num = 0;
		// Sums PassCampaign1 through PassCampaign at MAX_LEVEL; a missing key adds 0.
		for (int i = 1; i <= SyncDataUtil.MAX_LEVEL; i++)
		{
			num += PlayerPrefs.GetInt("PassCampaign" + i, 0);
		}
		return num;
	}
}
