/*
 * Keeps the player's saved progress in PlayerPrefs and copies much of it into static fields that
 * other code reads directly. Awake preloads popups first. Start then applies a few one-time grants
 * and calls UpdateData to load the saved values into the statics. The UpdateNum helpers read with
 * get true and write back with get false. Chest and piece counts go through WriteCode and
 * ReadCode, which store an encoded binary string instead of a plain int. Update runs a free-spin
 * countdown and saves it once per second.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Firebase.Analytics;

public class ItemManager : Singleton<ItemManager>
{
	public enum TypeAds
	{
		NONE,
		ADMOB,
		IRONSOURCE,
		// Older callers' name for the IronSource ads.
		UNITY = IRONSOURCE
	}

	public bool addGold;

	public static bool powerUp;

	public static bool superPower;

	public static bool activeBoom;

	public static bool activeInvi;

	public static bool life;

	public static bool isDrag;

	public static bool isBottom;

	public static int lvBoss;

	public static int lvBossSee;

	public static bool checkDrop;

	public static bool isPause;

	public static bool isHomeKey;

	public static bool isInvi;

	public static int maxPlayer;

	public static bool loadSuccess;

	public static bool peerLoadSuccess;

	public static int combatPower;

	public static int wlPercent;

	public static bool isLoadingMulti;

	public static bool isPeerLoading;

	public static bool statusFirstGame;

	public static int startShip;

	public static int vip;

	public static int indexSkinSpaceship1;

	public static int indexSkinSpaceship2;

	public static int indexSkinSpaceship3;

	public static int indexSkinSpaceship4;

	public static int indexSkinSpaceship5;

	public static int indexSkinSpaceship7;

	public byte[] levelsData;

	public int secFreeSpin;

	public static int secDoubleGold;

	/// <summary>
	/// Seconds until the next free-spin tick; it starts at 0, so the first Update ticks at once.
	/// </summary>
	private float sec;

	public static int levelDiff;

	public static bool isLoginFBInvite;

	public int levelBullet;

	public static int shipRecommend;

	public static bool isBackSelectLV;

	public static int levelShowRecommend;

	public static int skinTryNow;

	public static int shipTryNow;

	public static bool isAnimGoldReceive;

	public static bool isInUpgrade;

	public static bool isShowDailyGift;

	public static bool isCheckRentGun;

	public static bool isSaleInappShow;

	public static bool isSubcriptionShow;

	public static bool isStarterPackShow;

	public static bool isBackBoss;

	public static int typeInappShow;

	public static bool isPassCampaign;

	public static bool isHome;

	public static bool isBestSaleShow;

	public static bool isBestSaleShowed;

	public static TypeAds typeAds;

	public static float totalDameInTurn;

	public static float totalDameBossWorld;

	public static int numPower;

	public static int numSuper;

	public static int numLife;

	public static int numBoom;

	public static int numShield;

	public static bool createOrJoinRoomWithCode;

	/// <summary>
	/// In the boss world mode, the user's active entry is removed through FirebaseManager when the
	/// app quits.
	/// </summary>
	private void OnApplicationQuit()
	{
		if (GAMESTATE.isBossWorld)
		{
			TSingleton<FirebaseManager>.Instance.DelDataUserActive(GAMESTATE.user_id);
		}
	}

	/// <summary>
	/// With get true (the default), loads the saved shield count into numShield. With false, saves
	/// numShield, writing 0 in place of a negative count.
	/// </summary>
	public void UpdateNumShield(bool get = true)
	{
		if (get)
		{
			numShield = PlayerPrefs.GetInt("NumShield");
		}
		else
		{
			PlayerPrefs.SetInt("NumShield", (numShield < 0) ? 0 : numShield);
		}
	}

	public void UpdateNumBoom(bool get = true)
	{
		if (get)
		{
			numBoom = PlayerPrefs.GetInt("NumBoom");
		}
		else
		{
			PlayerPrefs.SetInt("NumBoom", (numBoom < 0) ? 0 : numBoom);
		}
	}

	public void UpdateNumLife(bool get = true)
	{
		if (get)
		{
			numLife = PlayerPrefs.GetInt("NumLife");
		}
		else
		{
			PlayerPrefs.SetInt("NumLife", (numLife < 0) ? 0 : numLife);
		}
	}

	public void UpdateNumSuper(bool get = true)
	{
		if (get)
		{
			numSuper = PlayerPrefs.GetInt("NumSuper");
		}
		else
		{
			PlayerPrefs.SetInt("NumSuper", (numSuper < 0) ? 0 : numSuper);
		}
	}

	public void UpdateNumPower(bool get = true)
	{
		if (get)
		{
			numPower = PlayerPrefs.GetInt("NumPower");
		}
		else
		{
			PlayerPrefs.SetInt("NumPower", numPower);
		}
	}

	private void Awake()
	{
		PopupManager.Instance.Preload();
	}

	private void Start()
	{
 		PlayerPrefs.SetString("gameVersion", "5.38");

        typeAds = TypeAds.IRONSOURCE;

		totalDameBossWorld = PlayerPrefs.GetFloat("DamgeInBosWolrd");

		// Players at VIP 7 or higher get the snow bullet card once; a saved count of 1 or more is
		// left alone.
		if (PlayerPrefs.GetInt("Vip") >= 7 && PlayerPrefs.GetInt("CardSnowBullet") < 1)
		{
			PlayerPrefs.SetInt("CardSnowBullet", 1);
		}
		// Counts which of StartPack2 to StartPack6 are owned; Pass3Days is set only when all five
		// are.
		int num = 0;
		for (int i = 2; i < 7; i++)
		{
			if (PlayerPrefs.GetInt("StartPack" + i) == 1)
			{
				num++;
			}
		}
		if (num == 5)
		{
			PlayerPrefs.SetInt("Pass3Days", 1);
		}
		UpdateData();
	}

	/// <summary>
	/// Loads every static copy from PlayerPrefs. It also keeps this object alive across scene
	/// loads, keeps the screen from sleeping and turns off multi-touch.
	/// </summary>
	public void UpdateData()
	{
		lvBoss = PlayerPrefs.GetInt("LevelBoss");
		lvBossSee = PlayerPrefs.GetInt("LevelBossSee");
		Screen.sleepTimeout = -1;
		Input.multiTouchEnabled = false;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		vip = PlayerPrefs.GetInt("Vip");
		indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive1");
		indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive3");
		indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive2");
		indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive4");
		indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive5");
		indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive7");
		// Spaceships 1 to 3 are marked owned on every load.
		PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(1), 1);
		PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(2), 1);
		PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(3), 1);
		UpdateValue();
		// Both calls write the shared wlPercent, so after UpdateData it holds the 4-player rate.
		UpdateWLPercent(2);
		UpdateWLPercent(4);
		UpdateCP();
		UpdateNumBoom();
		UpdateNumLife();
		UpdateNumPower();
		UpdateNumSuper();
		UpdateNumShield();
		secFreeSpin = PlayerPrefs.GetInt("SecFreeSpin");
		// An owned StartPack also marks StartPack2 as owned.
		if (PlayerPrefs.GetInt("StartPack") == 1)
		{
			PlayerPrefs.SetInt("StartPack2", 1);
		}
	}

	/// <summary>
	/// Saves the level, then sets CollectVip1 to CollectVip10 to 1 for every level up to nVip that
	/// is still 0. For example, nVip 3 marks 1, 2 and 3, and leaves any non-zero value untouched.
	/// </summary>
	public void SetVip(int nVip)
	{
		vip = nVip;
		PlayerPrefs.SetInt("Vip", nVip);
		for (int i = 1; i < 11; i++)
		{
			if (vip >= i && PlayerPrefs.GetInt("CollectVip" + i) == 0)
			{
				PlayerPrefs.SetInt("CollectVip" + i, 1);
			}
		}
	}

	private void Update()
	{
		// sec counts down one second of real frames; each time it runs out, secFreeSpin drops by
		// one, stops at 0 and is saved.
		sec -= Time.deltaTime;
		if (sec <= 0f)
		{
			secFreeSpin--;
			sec = 1f;
			if (secFreeSpin < 0)
			{
				secFreeSpin = 0;
			}
			PlayerPrefs.SetInt("SecFreeSpin", secFreeSpin);
		}
	}

	/// <summary>
	/// Turns the saved 0/1 flags into isDrag and isBottom; a missing key reads as 0, which means
	/// false.
	/// </summary>
	public void UpdateValue()
	{
		if (PlayerPrefs.GetInt("IsTouch", 0) == 0)
		{
			isDrag = false;
		}
		else
		{
			isDrag = true;
		}
		if (PlayerPrefs.GetInt("IsBottom", 0) == 0)
		{
			isBottom = false;
		}
		else
		{
			isBottom = true;
		}
	}

	/// <summary>
	/// Writes the opposite of the current isDrag and then reloads it, so the static flag always
	/// changes through PlayerPrefs.
	/// </summary>
	public void ChangeDrag()
	{
		if (isDrag)
		{
			PlayerPrefs.SetInt("IsTouch", 0);
		}
		else
		{
			PlayerPrefs.SetInt("IsTouch", 1);
		}
		UpdateValue();
	}

	public void ChangePositionDrag()
	{
		if (isBottom)
		{
			PlayerPrefs.SetInt("IsBottom", 0);
		}
		else
		{
			PlayerPrefs.SetInt("IsBottom", 1);
		}
		UpdateValue();
	}

	public void UpdateValueBoss()
	{
		// Runs only once, for players past level 4. Boss progress is rounded down to a multiple of
		// 4: Level 10 gives 10 / 4 = 2, so LevelBoss and LevelBossSee become 8.
		if (PlayerPrefs.GetInt("Level", 0) > 4 && PlayerPrefs.GetInt("LevelBossCheck_v2", 0) == 0)
		{
			int num = PlayerPrefs.GetInt("Level", 0) / 4;
			PlayerPrefs.SetInt("LevelBoss", num * 4);
			PlayerPrefs.SetInt("LevelBossSee", num * 4);
			PlayerPrefs.SetInt("LevelBossCheck_v2", 1);
		}
		lvBoss = PlayerPrefs.GetInt("LevelBoss");
		lvBossSee = PlayerPrefs.GetInt("LevelBossSee");
	}

	/// <summary>
	/// Recalculates total combat power with a new CombatPowerManager and stores it in combatPower
	/// and in PlayerPrefs.
	/// </summary>
	public void UpdateCP()
	{
		CombatPowerManager combatPowerManager = new CombatPowerManager();
		combatPower = combatPowerManager.CalculateTotalCP();
		PlayerPrefs.SetInt("CombatPower", combatPower);
	}

	/// <summary>
	/// Win rate as a whole percent, truncated: 2 wins and 1 loss give 200 / 3 = 66. With no games
	/// played it is 0, which avoids dividing by zero.
	/// </summary>
	public void UpdateWLPercent(int maxPlayer)
	{
		int wins = PlayerPrefs.GetInt("WinMulti" + maxPlayer);
		int losses = PlayerPrefs.GetInt("LoseMulti" + maxPlayer);
		if (wins + losses == 0)
		{
			wlPercent = 0;
		}
		else
		{
			wlPercent = wins * 100 / (wins + losses);
		}
	}

	/// <summary>
	/// Same calculation as UpdateWLPercent, and it also overwrites the shared wlPercent before
	/// returning it.
	/// </summary>
	public int GetWLPercent(int maxPlayer)
	{
		int wins = PlayerPrefs.GetInt("WinMulti" + maxPlayer);
		int losses = PlayerPrefs.GetInt("LoseMulti" + maxPlayer);
		if (wins + losses == 0)
		{
			wlPercent = 0;
		}
		else
		{
			wlPercent = wins * 100 / (wins + losses);
		}
		return wlPercent;
	}

	public int GetWL(bool isWin)
	{
		int wins = PlayerPrefs.GetInt("WinMulti");
		int losses = PlayerPrefs.GetInt("LoseMulti");
		return isWin ? wins : losses;
	}

	/// <summary>
	/// Adds value to the saved count for that ship type; a negative value subtracts, with no lower
	/// limit.
	/// </summary>
	public void AddNumSpaceShip(int typeSpaceShip, int value)
	{
		int count = PlayerPrefs.GetInt("NumSpaceship" + typeSpaceShip);
		PlayerPrefs.SetInt("NumSpaceship" + typeSpaceShip, count + value);
	}

	public int GetPiece()
	{
		return ReadCode("Piece");
	}

	public int GetNormalChest()
	{
		return ReadCode("NormalChest");
	}

	public int GetEpicChest()
	{
		return ReadCode("EpicChest");
	}

	public void AddPiece(int value)
	{
		WriteCode(ReadCode("Piece") + value, "Piece");
	}

	/// <summary>
	/// Besides adding chests, reports the source to analytics; the overload without collectChest
	/// does not report.
	/// </summary>
	public void AddNormalChest(int value, CollectChest collectChest)
	{
		WriteCode(ReadCode("NormalChest") + value, "NormalChest");
		Singleton<AnalysticManager>.Instance.CollectNormalChest(collectChest);
	}

	public void AddNormalChest(int value)
	{
		WriteCode(ReadCode("NormalChest") + value, "NormalChest");
	}

	public void AddEpicChest(int value, CollectChest collectChest)
	{
		WriteCode(ReadCode("EpicChest") + value, "EpicChest");
		Singleton<AnalysticManager>.Instance.CollectEpicChest(collectChest);
	}

	public void AddEpicChest(int value)
	{
		WriteCode(ReadCode("EpicChest") + value, "EpicChest");
	}

	/// <summary>
	/// Stores piece * 32 + 5 as a base-2 string. For example, 3 becomes 101, saved as "1100101".
	/// </summary>
	public void WriteCode(int piece, string key)
	{
		int value = piece * 32 + 5;
		string value2 = Convert.ToString(value, 2);
		PlayerPrefs.SetString(key, value2);
	}

	public int ReadCode(string key)
	{
		string text = PlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(text))
		{
			text = "0";
		}
		// Throws if the saved string holds anything other than the digits 0 and 1.
		int value = Convert.ToInt32(text, 2);
		// Undoes WriteCode: 101 gives (101 - 5) / 32 = 3. An empty key reads as 0, and (0 - 5) /
		// 32 truncates to 0.
		int num = (value - 5) / 32;
		if (num < 0)
		{
			num = 0;
		}
		return num;
	}

	public void SetBestTimeEndless(int value)
	{
		PlayerPrefs.SetInt("BestTimeEndless", value);
	}

	public int GetBestTimeEndless()
	{
		return PlayerPrefs.GetInt("BestTimeEndless");
	}

	/// <summary>
	/// Starter packs are numbered from 1, the default when nothing is saved.
	/// </summary>
	public int GetCurrentStartPack()
	{
		return PlayerPrefs.GetInt("CurrentStartPack", 1);
	}

	/// <summary>
	/// Moves on to the next starter pack and resets its show counter to 0.
	/// </summary>
	public void SetCurrentStartPack()
	{
		int currentStartPack = GetCurrentStartPack();
		currentStartPack++;
		PlayerPrefs.SetInt("CurrentStartPack", currentStartPack);
		PlayerPrefs.SetInt("ShowStartPack", 0);
	}

	public int GetShowStartPack()
	{
		return PlayerPrefs.GetInt("ShowStartPack");
	}

	/// <summary>
	/// Counts showings from 0 to 4. The call that finds 4 resets the counter to 0 and moves on to
	/// the next starter pack, so each pack shows five times.
	/// </summary>
	public void SetShowStartPack()
	{
		int showStartPack = GetShowStartPack();
		if (showStartPack >= 4)
		{
			showStartPack = 0;
			SetCurrentStartPack();
		}
		else
		{
			showStartPack++;
		}
		PlayerPrefs.SetInt("ShowStartPack", showStartPack);
	}

	public void SetTimeReceiveCrystal(int value)
	{
		PlayerPrefs.SetInt("TimeReceiveCrystal", value);
	}

	public int GetTimeReceiveCrystal()
	{
		return PlayerPrefs.GetInt("TimeReceiveCrystal");
	}

	public void SetCountSaleItem(int value)
	{
		PlayerPrefs.SetInt("CountSaleItem", value);
	}

	public int GetCountSaleItem()
	{
		return PlayerPrefs.GetInt("CountSaleItem");
	}

	public void SetCurrentSaleItem(int value)
	{
		PlayerPrefs.SetInt("CurrentSaleItem", value);
	}

	public int GetCurrentSaleItem()
	{
		// Returns -1 when no sale item has been set.
		return PlayerPrefs.GetInt("CurrentSaleItem", -1);
	}
}
