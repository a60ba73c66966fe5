using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide state shared between scenes: clip names, PlayerPrefs keys, the Facebook user and the
/// lists and records that FBManager and FirebaseManager fill for the leaderboards, events and gifts.
/// </summary>
public class GAMESTATE : MonoBehaviour
{
	// Clip names, matched by SoundManager against its clips' names.
	public static string SOUND_CLICK = "click";

	public static string SOUND_CLICK_GETCOINDAILY = "click_getcoindaily";

	public static string SOUND_COIN = "coin";

	public static string SOUND_BOMB = "bomb";

	public static string SOUND_BULLET10 = "bullet10";

	public static string SOUND_TRANSFORM10 = "transform10";

	public static string SOUND_ENEMY_DIE = "enemy_die";

	public static string SOUND_EXPLOSE1 = "explose1";

	public static string SOUND_SPIN = "spin";

	public static string SOUND_DAILY_START = "daily_start";

	public static string SOUND_DAILY_SUCCESS = "daily_success";

	public static string SOUND_DAILYTASK_START = "dailytask_start";

	public static string SOUND_DAILYTASK_SUCCESS = "dailytask_success";

	public static string MUSIC_MENU1 = "menu1";

	public static string MUSIC_MENU2 = "menu2";

	public static string MUSIC_GAMEPLAY1 = "gameplay1";

	public static string MUSIC_GAMEPLAY2 = "gameplay2";

	public static string MUSIC_BOSS_WORLD = "boss_world";

	public static string MUSIC_VICTORY2 = "victory2";

	public static string MUSIC_DEFEAT = "defeat";

	// PlayerPrefs keys; the quest and chest keys get an index appended.
	public static string PREF_CLAIM_ITEM_QUEST = "ClaimItemQuest";

	public static string PREF_ITEM_QUEST_PROGRESS = "ItemQuestProgress";

	public static string PREF_ITEM_QUEST_ID = "ItemQuestId";

	public static string PREF_CLAIM_DAILY_QUEST = "ClaimDailyQuest";

	public static string CLAIM_CHEST_BOSS = "ClaimChestBoss";

	public static string STATE_GUN10_ENDLESS = "StateGun10Endless";

	/// <summary>
	/// The keys ItemManager reads and writes the chest and piece counts under.
	/// </summary>
	public static string EPIC_CHEST = "EpicChest";

	public static string NORMAL_CHEST = "NormalChest";

	public static string PIECE = "Piece";

	public static bool isPvP;

	public static bool isBossWorld;

	public static bool GetEvent;

	public static int _has_rentpack;

	public static int hasLiveOps;

	public static int IsGift;

	public static int IsMessage;

	/// <summary>
	/// 0 no award, 1 award found, 2 already claimed, 3 error.
	/// </summary>
	public static int CheckClamGive;

	public static int lastLoseLevel;

	public static string user_id = string.Empty;

	public static string user_firts_name = string.Empty;

	public static string user_last_name = string.Empty;

	public static Texture2D avatar;

	public static List<Friends> fr = new List<Friends>();

	public static List<User> USall = new List<User>();

	public static List<User> USfr = new List<User>();

	public static List<User> UScontry = new List<User>();

	/// <summary>
	/// The player's own leaderboard entry; k stays empty until the player is found in a top list.
	/// </summary>
	public static User Us = new User(string.Empty, 0, 0, 0, 0, string.Empty, 0, 0, 0, 0, "unknown", 0, 0, 1110000000, 0);

	public static List<UserEndless> ENDLESS = new List<UserEndless>();

	public static List<EventGame> EV = new List<EventGame>();

	public static List<UserDataLeadBoard> usLB = new List<UserDataLeadBoard>();

	public static Award award = new Award();

	public static AwardEvent awardevent = new AwardEvent();

	public static Message Mes = new Message();

	public static DataBestSale dataBestSale;

	public static DateTime timeStartBestSale;

	public static BossWorld bossWorld = new BossWorld();

	public static BossTurn BOSSWORLD = new BossTurn();

	public static string PathWay = string.Empty;

	/// <summary>
	/// Help link per campaign level, read at level - 1; the endless help reads entry 80. An empty
	/// entry means no help page.
	/// </summary>
	public static string[] Url = new string[]
	{
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", "",
		"", "", "", "", "", "", "", "", "", ""
	};

	/// <summary>
	/// The friends whose level is this level, or null when there are none.
	/// </summary>
	public List<Friends> GetFriendByLevel(int level)
	{
		List<Friends> list = new List<Friends>();
		for (int i = 0; i < fr.Count; i++)
		{
			if (fr[i].level == level)
			{
				list.Add(fr[i]);
			}
		}
		if (list.Count == 0)
		{
			return null;
		}
		return list;
	}

	/// <summary>
	/// Sorts the top users by score, highest first; on equal scores the one with the larger
	/// timeSpan (the earlier best score) goes first. The player's own entry becomes Us.
	/// </summary>
	public void HandhleTopUser(ref List<User> users)
	{
		for (int i = 0; i < users.Count - 1; i++)
		{
			for (int j = i + 1; j < users.Count; j++)
			{
				if (users[i].a < users[j].a || (users[i].a == users[j].a && users[i].timeSpan < users[j].timeSpan))
				{
					User temp = users[i];
					users[i] = users[j];
					users[j] = temp;
				}
			}
		}
		for (int i = 0; i < users.Count; i++)
		{
			if (users[i].k == user_id)
			{
				Us = users[i];
			}
		}
	}
}
