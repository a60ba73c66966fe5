/// <summary>
/// Copies the player's saved progress between Unity PlayerPrefs and a SyncData object in both
/// directions, so a whole profile can be handled as one value. GetAllPlayerPrefData builds a new
/// SyncData by reading each key. SetAllPlayerPrefData writes a SyncData's fields back under the
/// same keys, so the two methods must use the same keys, index bases and array sizes for a value to
/// survive the round trip. The public static counts set array sizes and loop bounds in both
/// methods, so they are state that reads and writes share. Indexed values are stored one key per
/// element, made by appending the element's number to a prefix: from 1 for most arrays, but from 0
/// for archiverment, achievement claims and boss chests.
/// </summary>
public class SyncDataUtil
{
    /// <summary>
    /// Sizes the per-level arrays (campaign passes, high scores, boss stars) and the inner crystal
    /// drop loop, so their keys run from 1 to this value. The field is a mutable static, so
    /// changing it between a read and a write changes how many keys each side touches.
    /// </summary>
    public static int MAX_LEVEL = 120;
    /// <summary>
    /// Length of the archiverment array; at 19 its keys run from Archiverment0 to Archiverment18.
    /// </summary>
    public static int MAX_ACHIVEMENT = 19;
    /// <summary>
    /// Loop bound for the AchieveClaimed keys, 0 to 113 at this value. listAchievementClaimed is
    /// not allocated in this class, so it must already have at least this many slots in both
    /// methods.
    /// </summary>
    public static int TOTAL_ACHIEVEMENT = 114;
    public static int PIECE_UNLOCK_GUN10 = 50;
    /// <summary>
    /// Loop bound for the boss chest claim keys, 0 to 23 at this value. claimChestBoss must already
    /// have at least this many elements, or both loops throw IndexOutOfRangeException.
    /// </summary>
    public static int TOTAL_BOSS = 24;

    /// <summary>
    /// Builds a fresh SyncData from the device's PlayerPrefs. A missing key yields that read's
    /// default, so on a new install the result is mostly zeros plus the few fallbacks given below,
    /// not an error. Most arrays are allocated here. claimItemDailyQuest and its two companions,
    /// listAchievementClaimed and claimChestBoss are not; they are filled in place, so SyncData
    /// must already have created them.
    /// </summary>
    public static SyncData GetAllPlayerPrefData()
    {
        var data = new SyncData();

        // The device id comes from SavedGameManager rather than from PlayerPrefs.
        // SetAllPlayerPrefData never writes it, so applying a profile keeps the current device's
        // id.
        data.deviceId = SavedGameManager.GetDeviceId();
        data.syncCounter = UnityEngine.PlayerPrefs.GetInt("syncCounter", 0);
        data.reinstallSyncCounter = UnityEngine.PlayerPrefs.GetInt("reinstallSyncCounter", 0);
        data.gold = UnityEngine.PlayerPrefs.GetInt("Gold", 0);
        data.crystals = UnityEngine.PlayerPrefs.GetInt("TotalCrystal", 0);
        // Falls back to the level the new SyncData already holds instead of 0, so a missing key
        // keeps SyncData's own starting level.
        data.level = UnityEngine.PlayerPrefs.GetInt("Level", data.level);
        data.vipPoint = UnityEngine.PlayerPrefs.GetInt("PointVip", 0);
        data.firstTutorialPass = UnityEngine.PlayerPrefs.GetInt("firstTutorialPass", 0);

        data.passCampains = new int[MAX_LEVEL];
        // Keys are 1-based: at MAX_LEVEL 120, element 0 reads PassCampaign1 and element 119 reads
        // PassCampaign120.
        for (int i = 1; i <= data.passCampains.Length; ++i)
        {
            data.passCampains[i - 1] = UnityEngine.PlayerPrefs.GetInt("PassCampaign" + i, 0);
        }

        data.ownedShips = new int[10];
        for (int i = 1; i <= data.ownedShips.Length; ++i)
        {
            // The key for each of ships 1 to 10 comes from UpgradeWP.GetSpaceShipPrefs, so the
            // write loop must pass the same numbers to reach the same keys.
            data.ownedShips[i - 1] = UnityEngine.PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0);
        }

        data.indexSkins = new int[9];
        for (int i = 1; i <= data.indexSkins.Length; ++i)
        {
            data.indexSkins[i - 1] = UnityEngine.PlayerPrefs.GetInt("SkinActive" + i, 0);
        }

        // Unlike the other cards, this one defaults to 1 when its key is missing.
        data.superTimeCard = UnityEngine.PlayerPrefs.GetInt("CardTimeSuper", 1);
        data.damageCard = UnityEngine.PlayerPrefs.GetInt("CardDamage", 0);
        data.powerCard = UnityEngine.PlayerPrefs.GetInt("CardPower", 0);
        data.slowBulletCard = UnityEngine.PlayerPrefs.GetInt("CardSnowBullet", 0);
        data.slowEnemyCard = UnityEngine.PlayerPrefs.GetInt("CardSnowEnemy", 0);
        data.sheildTimeCard = UnityEngine.PlayerPrefs.GetInt("CardSheildTime", 0);
        data.bomdamageCard = UnityEngine.PlayerPrefs.GetInt("CardBombDamage", 0);
        data.luckyShipCard = UnityEngine.PlayerPrefs.GetInt("CardLuckyShip", 0);
        data.eventCoins = UnityEngine.PlayerPrefs.GetInt("Ccoin", 0);
        data.eventLevel = UnityEngine.PlayerPrefs.GetInt("LevelEventC", 0);
        data.seeBossLevel = UnityEngine.PlayerPrefs.GetInt("LevelBossSee", 0);

        // Eighteen slots hold nine skins with two entries each, flattened skin by skin.
        data.skills = new int[18];
        int index = 0;
        for (int i = 1; i <= 9; ++i)
        {
            for (int j = 1; j <= 2; j++)
            {
                // The index is (i - 1) * 2 + (j - 1), so i = 3, j = 2 gives index 5 and key
                // Skin32. The digits are joined with no separator, but with i from 1 to 9 and j
                // from 1 to 2 every key is distinct.
                data.skills[index] = UnityEngine.PlayerPrefs.GetInt("Skin" + i + j, 0);
                ++index;
            }
        }

        data.highScores = new int[MAX_LEVEL];
        for (int i = 1; i <= data.highScores.Length; ++i)
        {
            data.highScores[i - 1] = UnityEngine.PlayerPrefs.GetInt("HighScore" + i, 0);
        }

        data.litmitPowers = new int[10];
        for (int i = 1; i <= data.litmitPowers.Length; ++i)
        {
            data.litmitPowers[i - 1] = UnityEngine.PlayerPrefs.GetInt("LimitPower" + i, 0);
        }

        data.numSpaceships = new int[10];
        for (int i = 1; i <= data.numSpaceships.Length; ++i)
        {
            data.numSpaceships[i - 1] = UnityEngine.PlayerPrefs.GetInt("NumSpaceship" + i, 0);
        }

        data.powerUpSpaceships = new int[10];
        for (int i = 1; i <= data.powerUpSpaceships.Length; ++i)
        {
            data.powerUpSpaceships[i - 1] = UnityEngine.PlayerPrefs.GetInt("PowerUpShip" + i, 0);
        }

        data.x2Inapps = new int[6];
        for (int i = 1; i <= data.x2Inapps.Length; ++i)
        {
            data.x2Inapps[i - 1] = UnityEngine.PlayerPrefs.GetInt("x2Inapp" + i, 0);
        }

        data.goldInvites = new int[4];
        for (int i = 1; i <= data.goldInvites.Length; ++i)
        {
            data.goldInvites[i - 1] = UnityEngine.PlayerPrefs.GetInt("GoldInvite" + i, 0);
        }

        // A missing name falls back to NoName and missing ids fall back to the literal word empty.
        // SetAllPlayerPrefData later writes these placeholders back as ordinary values.
        data.userName = UnityEngine.PlayerPrefs.GetString("NameUser", "NoName");
        data.currentID = UnityEngine.PlayerPrefs.GetString("currentID", "empty");
        data.currentVRs = UnityEngine.PlayerPrefs.GetString("currentVRs", "empty");

        data.activeCard = UnityEngine.PlayerPrefs.GetInt("ActiveCard", 0);
        data.activeDay = UnityEngine.PlayerPrefs.GetInt("ActiveDay", 0);
        data.activeBoomItem = UnityEngine.PlayerPrefs.GetInt("ActiveItemBoom", 0);
        data.activeInviItem = UnityEngine.PlayerPrefs.GetInt("ActiveItemInvi", 0);
        data.activeLife = UnityEngine.PlayerPrefs.GetInt("ActiveLife", 0);
        data.allDayReturn = UnityEngine.PlayerPrefs.GetInt("AllDayReturn", 0);

        data.archiverment = new int[MAX_ACHIVEMENT];
        // Unlike the 1-based arrays above, archiverment uses 0-based keys: element i reads
        // Archiverment plus i, up to MAX_ACHIVEMENT - 1.
        for (int i = 0; i < data.archiverment.Length; ++i)
        {
            data.archiverment[i] = UnityEngine.PlayerPrefs.GetInt("Archiverment" + i, 0);
        }

        // From here the one-argument GetInt is used. It returns 0 for a missing key, the same
        // result as the explicit 0 defaults above.
        data.begin = UnityEngine.PlayerPrefs.GetInt("Begin");
        data.clickFour = UnityEngine.PlayerPrefs.GetInt("ClickFour");
        data.clickOne = UnityEngine.PlayerPrefs.GetInt("ClickOne");
        data.clickThree = UnityEngine.PlayerPrefs.GetInt("ClickThree");
        data.clickTwo = UnityEngine.PlayerPrefs.GetInt("ClickTwo");
        data.combatPower = UnityEngine.PlayerPrefs.GetInt("CombatPower");
        data.coutBoosterUse = UnityEngine.PlayerPrefs.GetInt("coutBoosterUse");
        data.coutChickenKill = UnityEngine.PlayerPrefs.GetInt("coutChickenKill");
        data.coutMake = UnityEngine.PlayerPrefs.GetInt("CoutMake");
        // The crystal drop loop below also builds this key, for i = 1 and j = 4. As a result,
        // crystalDrop14 and crystalDrops[3] are filled from the same stored value.
        data.crystalDrop14 = UnityEngine.PlayerPrefs.GetInt("CrystalDrop14");
        data.day = UnityEngine.PlayerPrefs.GetInt("Day");
        data.dayReturn = UnityEngine.PlayerPrefs.GetInt("DayReturn");
        data.DTBoss = UnityEngine.PlayerPrefs.GetInt("DTBoss");
        data.DTCampaign = UnityEngine.PlayerPrefs.GetInt("DTCampaign");
        data.DTEndless = UnityEngine.PlayerPrefs.GetInt("DTEndless");
        data.DTPVP = UnityEngine.PlayerPrefs.GetInt("DTPVP");
        data.firstLoginFB = UnityEngine.PlayerPrefs.GetInt("FirstLoginFB");
        // Reads Gold a second time. Both reads fall back to 0 and nothing is written in between,
        // so data.gold ends with the same value as after the first read.
        data.gold = UnityEngine.PlayerPrefs.GetInt("Gold");
        data.highWave = UnityEngine.PlayerPrefs.GetInt("HighWave");
        data.isBottom = UnityEngine.PlayerPrefs.GetInt("IsBottom");
        data.isTouch = UnityEngine.PlayerPrefs.GetInt("IsTouch");
        data.itemSale = UnityEngine.PlayerPrefs.GetInt("ItemSale");
        data.levelBoss = UnityEngine.PlayerPrefs.GetInt("LevelBoss");
        data.levelBossCheck = UnityEngine.PlayerPrefs.GetInt("LevelBossCheck");
        data.LoseMulti2Player = UnityEngine.PlayerPrefs.GetInt("LoseMulti2");
        data.LoseMulti4Player = UnityEngine.PlayerPrefs.GetInt("LoseMulti4");
        data.maxWavePassEndless = UnityEngine.PlayerPrefs.GetInt("maxWavePassEndless");
        data.music = UnityEngine.PlayerPrefs.GetInt("Music");
        data.newGame = UnityEngine.PlayerPrefs.GetInt("NewGame");
        data.numBoom = UnityEngine.PlayerPrefs.GetInt("NumBoom");
        data.numLife = UnityEngine.PlayerPrefs.GetInt("NumLife");
        data.numPower = UnityEngine.PlayerPrefs.GetInt("NumPower");
        data.numShield = UnityEngine.PlayerPrefs.GetInt("NumShield");
        data.numSpin = UnityEngine.PlayerPrefs.GetInt("NumSpin");
        data.numSuper = UnityEngine.PlayerPrefs.GetInt("NumSuper");
        data.rateGame = UnityEngine.PlayerPrefs.GetInt("RateGame");
        data.removeAdsNew = UnityEngine.PlayerPrefs.GetInt("RemoveAdsNew");
        data.saveGame = UnityEngine.PlayerPrefs.GetInt("SaveGame");
        data.saveLife = UnityEngine.PlayerPrefs.GetInt("SaveLife");
        data.saveNumOfWave = UnityEngine.PlayerPrefs.GetInt("SaveNumOfWave");
        data.savePower = UnityEngine.PlayerPrefs.GetInt("SavePower");
        data.saveScore = UnityEngine.PlayerPrefs.GetInt("SaveScore");
        data.saveTime = UnityEngine.PlayerPrefs.GetInt("SaveTime");
        data.saveTypeShip = UnityEngine.PlayerPrefs.GetInt("SaveTypeShip");
        data.saveWave = UnityEngine.PlayerPrefs.GetInt("SaveWave");
        data.secFreeSpin = UnityEngine.PlayerPrefs.GetInt("SecFreeSpin");
        data.sound = UnityEngine.PlayerPrefs.GetInt("Sound");

        data.startPacks = new int[6];
        for (int i = 1; i <= data.startPacks.Length; ++i)
        {
            data.startPacks[i - 1] = UnityEngine.PlayerPrefs.GetInt("StartPack" + i, 0);
        }

        data.sumStar = UnityEngine.PlayerPrefs.GetInt("SumStar");
        // The key ends in a space, and SetAllPlayerPrefData writes the same spaced key, so this
        // pair round-trips; the key without the space would be a separate entry.
        data.timeSale = UnityEngine.PlayerPrefs.GetInt("TimeSale ");
        data.timesKillboss = UnityEngine.PlayerPrefs.GetInt("timesKillboss");
        data.timesPassWaveCampaign = UnityEngine.PlayerPrefs.GetInt("timesPassWaveCampaign");
        data.timesPlayEndless = UnityEngine.PlayerPrefs.GetInt("timesPlayEndless");
        data.timesPlayPVP = UnityEngine.PlayerPrefs.GetInt("timesPlayPVP");
        data.timesRollLuckySpin = UnityEngine.PlayerPrefs.GetInt("timesRollLuckySpin");
        data.timesUpgradeSpaceship = UnityEngine.PlayerPrefs.GetInt("timesUpgradeSpaceship");
        data.timesVictoryCampaign = UnityEngine.PlayerPrefs.GetInt("timesVictoryCampaign");
        data.unityGraphicsQuality = UnityEngine.PlayerPrefs.GetInt("UnityGraphicsQuality");
        data.winMulti2Player = UnityEngine.PlayerPrefs.GetInt("WinMulti2");
        data.winMulti4Player = UnityEngine.PlayerPrefs.GetInt("WinMulti4");
        data.x2Crystal = UnityEngine.PlayerPrefs.GetInt("x2Crystal");
        data.x2Gold = UnityEngine.PlayerPrefs.GetInt("x2Gold");
        data.year = UnityEngine.PlayerPrefs.GetInt("Year");
        data.checkEvent = UnityEngine.PlayerPrefs.GetInt("CheckEvent");
        data.language = UnityEngine.PlayerPrefs.GetInt("Language");
        data.vip = UnityEngine.PlayerPrefs.GetInt("Vip");

        data.collectVips = new int[10];
        for (int i = 1; i <= data.collectVips.Length; ++i)
        {
            data.collectVips[i - 1] = UnityEngine.PlayerPrefs.GetInt("CollectVip" + i, 0);
        }

        data.rankPoint = UnityEngine.PlayerPrefs.GetInt("RankPoint");
        data.wave = UnityEngine.PlayerPrefs.GetInt("wave");
        data.claim = UnityEngine.PlayerPrefs.GetInt("claim");
        data.tscore = UnityEngine.PlayerPrefs.GetInt("tscore");
        data.mbscore = UnityEngine.PlayerPrefs.GetInt("mbscore");
        data.playerOnTop = UnityEngine.PlayerPrefs.GetInt("playerOnTop");
        data.checkAdShowFirstOpen = UnityEngine.PlayerPrefs.GetInt("checkAdShowFirstOpen");
        data.highWaveTournament = UnityEngine.PlayerPrefs.GetInt("HighWaveTournament");
        data.loseMulti4Pvp = UnityEngine.PlayerPrefs.GetInt("LoseMulti4Pvp");
        data.winMulti4PvP = UnityEngine.PlayerPrefs.GetInt("WinMulti4PvP");
        data.levelBossCheck_v2 = UnityEngine.PlayerPrefs.GetInt("LevelBossCheck_v2");
        data.rankPvP = UnityEngine.PlayerPrefs.GetInt("RankPvP");
        data.claimVideo = UnityEngine.PlayerPrefs.GetInt("ClaimVideo");
        data.checkFree = UnityEngine.PlayerPrefs.GetInt("CheckFree");
        data.isCountSpin = UnityEngine.PlayerPrefs.GetInt("IsCountSpin");
        data.highScoreKey = UnityEngine.PlayerPrefs.GetInt("highScoreKey");
        data.coutSpinS8 = UnityEngine.PlayerPrefs.GetInt("CoutSpinS8");
        data.checkupdate_v2 = UnityEngine.PlayerPrefs.GetInt("checkupdate_v2");
        // Boss stars use 1-based keys StarBoss1 to StarBoss120, sized by MAX_LEVEL rather than by
        // TOTAL_BOSS.
        data.starBoss = new int[MAX_LEVEL];
        for (int i = 1; i <= data.starBoss.Length; ++i)
        {
            data.starBoss[i - 1] = UnityEngine.PlayerPrefs.GetInt("StarBoss" + i, 0);
        }

        // Three blocks of MAX_LEVEL values are stored in one flat array at index (i - 1) *
        // MAX_LEVEL + (j - 1). For example, i = 2, j = 5 lands at 120 + 4 = 124 with key
        // CrystalDrop25. Because i is a single digit placed first, no two keys built in this loop
        // are the same.
        data.crystalDrops = new int[3 * MAX_LEVEL];
        int tempIndex = 0;
        for (int i = 1; i <= 3; ++i)
        {
            for (int j = 1; j <= MAX_LEVEL; ++j)
            {
                data.crystalDrops[tempIndex] = UnityEngine.PlayerPrefs.GetInt("CrystalDrop" + i + j, 0);
                ++tempIndex;
            }
        }

        // The three daily quest arrays are not created here. The loop is bounded by
        // claimItemDailyQuest's length, so progressItemDailyQuest and idItemDailyQuest need at
        // least as many elements. Each key is a GAMESTATE prefix followed by a 1-based number.
        for (int i = 1; i <= data.claimItemDailyQuest.Length; ++i)
        {
            data.claimItemDailyQuest[i - 1] = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString(), 0);
            data.progressItemDailyQuest[i - 1] = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + i.ToString(), 0);
            data.idItemDailyQuest[i - 1] = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_ID + i.ToString(), 0);
        }

        // Only daily quest claim flags 1, 3 and 5 are read, each stored under the claim prefix
        // followed by that digit.
        data.claimDailyQuest1 = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 0);
        data.claimDailyQuest3 = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 0);
        data.claimDailyQuest5 = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 0);
        data.timeJoinTournament = UnityEngine.PlayerPrefs.GetInt("timeJoinTournament", 0);
        data.timeJoinEvent = UnityEngine.PlayerPrefs.GetInt("timeJoinEvent", 0);
        data.timeWinPVPConsecutive = UnityEngine.PlayerPrefs.GetInt("timeWinPVPConsecutive", 0);
        // Fills listAchievementClaimed in place using 0-based keys, AchieveClaimed0 to
        // AchieveClaimed113.
        for (int i = 0; i < TOTAL_ACHIEVEMENT; ++i)
        {
            data.listAchievementClaimed[i] = UnityEngine.PlayerPrefs.GetInt("AchieveClaimed" + i.ToString(), 0);
        }
        data.firstSwipShip = UnityEngine.PlayerPrefs.GetInt("FirstSwipShip", 0);
        for (int i = 0; i < TOTAL_BOSS; ++i)
        {
            // Boss chest claims use 0-based suffixes after the GAMESTATE prefix, one per boss up
            // to TOTAL_BOSS - 1.
            data.claimChestBoss[i] = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.CLAIM_CHEST_BOSS + i.ToString(), 0);
        }

        // Chest and piece data are kept as strings and passed through as they are; the
        // one-argument GetString supplies Unity's default when the key is missing.
        data.epicChest = UnityEngine.PlayerPrefs.GetString(GAMESTATE.EPIC_CHEST);
        data.normalChest = UnityEngine.PlayerPrefs.GetString(GAMESTATE.NORMAL_CHEST);
        data.piece = UnityEngine.PlayerPrefs.GetString(GAMESTATE.PIECE);
        data.bestTimeEndless = UnityEngine.PlayerPrefs.GetInt("BestTimeEndless", 0);
        // Defaults to 1 rather than 0 when the key is absent.
        data.gun10StateEndless = UnityEngine.PlayerPrefs.GetInt(GAMESTATE.STATE_GUN10_ENDLESS, 1);
        data.goldSubscription = UnityEngine.PlayerPrefs.GetInt("Golden_Subscription",0);
        data.totalDayInGoldSubscription = UnityEngine.PlayerPrefs.GetInt("TotalDayInGoldSubscription",0);
        // The timestamp key is the name of a SubscriptionState member. Renaming that member
        // changes the key, and values saved under the old name are no longer found.
        data.timeGetGoldSubscription = UnityEngine.PlayerPrefs.GetString(SubscriptionState.GoldenSubscription.ToString());
        data.crystalSubscription = UnityEngine.PlayerPrefs.GetInt("Crystal_Subcription",0);
        data.totalDayInCrystalSubscription = UnityEngine.PlayerPrefs.GetInt("TotalDayInCrystalSubscription",0);
        data.timeGetCrystalSubscription = UnityEngine.PlayerPrefs.GetString(SubscriptionState.CrystalSubcription.ToString());
        data.legendarySubscription = UnityEngine.PlayerPrefs.GetInt("Legendary_Subscription",0);
        data.totalDayInLegendarySubscription = UnityEngine.PlayerPrefs.GetInt("TotalDayInLegendarySubscription",0);
        data.timeGetLegendarySubscription = UnityEngine.PlayerPrefs.GetString(SubscriptionState.LegendarySubscription.ToString());

        return data;
    }

    /// <summary>
    /// Writes each field of data back under the key GetAllPlayerPrefData reads it from, so a
    /// SyncData taken from one device can be applied on another. Nothing here calls
    /// PlayerPrefs.Save, so when the values reach storage depends on Unity or on a caller. deviceId
    /// is not written. Every array must be non-null. A null array throws part way through, and any
    /// keys written before it stay changed.
    /// </summary>
    public static void SetAllPlayerPrefData(SyncData data)
    {
        UnityEngine.PlayerPrefs.SetInt("syncCounter", data.syncCounter);
        UnityEngine.PlayerPrefs.SetInt("reinstallSyncCounter", data.reinstallSyncCounter);
        UnityEngine.PlayerPrefs.SetInt("Gold", data.gold);
        UnityEngine.PlayerPrefs.SetInt("TotalCrystal", data.crystals);
        UnityEngine.PlayerPrefs.SetInt("Level", data.level);
        UnityEngine.PlayerPrefs.SetInt("firstTutorialPass", data.firstTutorialPass);
        UnityEngine.PlayerPrefs.SetInt("PointVip", data.vipPoint);

        // Loops bounded by the incoming array's length write only as many keys as data holds. A
        // shorter array leaves higher-numbered keys with their old values. A longer one writes
        // keys beyond what GetAllPlayerPrefData reads back.
        for (int i = 1; i <= data.passCampains.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("PassCampaign" + i, data.passCampains[i - 1]);
        }

        for (int i = 1; i <= data.ownedShips.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(i), data.ownedShips[i - 1]);
        }

        for (int i = 1; i <= data.indexSkins.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("SkinActive" + i, data.indexSkins[i - 1]);
        }

        UnityEngine.PlayerPrefs.SetInt("CardTimeSuper", data.superTimeCard);
        UnityEngine.PlayerPrefs.SetInt("CardDamage", data.damageCard);
        UnityEngine.PlayerPrefs.SetInt("CardPower", data.powerCard);
        UnityEngine.PlayerPrefs.SetInt("CardSnowBullet", data.slowBulletCard);
        UnityEngine.PlayerPrefs.SetInt("CardSnowEnemy", data.slowEnemyCard);

        UnityEngine.PlayerPrefs.SetInt("CardSheildTime", data.sheildTimeCard);
        UnityEngine.PlayerPrefs.SetInt("CardBombDamage", data.bomdamageCard);
        UnityEngine.PlayerPrefs.SetInt("CardLuckyShip", data.luckyShipCard);
        UnityEngine.PlayerPrefs.SetInt("Ccoin", data.eventCoins);
        UnityEngine.PlayerPrefs.SetInt("LevelEventC", data.eventLevel);
        UnityEngine.PlayerPrefs.SetInt("LevelBossSee", data.seeBossLevel);

        // This loop, like the crystal drop and achievement loops, uses fixed bounds. skills
        // therefore needs at least 18 elements, or indexing it throws IndexOutOfRangeException
        // after some Skin keys are already written.
        int index = 0;
        for (int i = 1; i <= 9; ++i)
        {
            for (int j = 1; j <= 2; j++)
            {
                UnityEngine.PlayerPrefs.SetInt("Skin" + i + j, data.skills[index]);
                ++index;
            }
        }

        for (int i = 1; i <= data.highScores.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("HighScore" + i, data.highScores[i - 1]);
        }

        for (int i = 1; i <= data.litmitPowers.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("LimitPower" + i, data.litmitPowers[i - 1]);
        }

        for (int i = 1; i <= data.numSpaceships.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("NumSpaceship" + i, data.numSpaceships[i - 1]);
        }

        for (int i = 1; i <= data.powerUpSpaceships.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("PowerUpShip" + i, data.powerUpSpaceships[i - 1]);
        }

        for (int i = 1; i <= data.x2Inapps.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("x2Inapp" + i, data.x2Inapps[i - 1]);
        }

        for (int i = 1; i <= data.goldInvites.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("GoldInvite" + i, data.goldInvites[i - 1]);
        }

        // The NoName and empty placeholders from a fresh read are stored here like any other text.
        UnityEngine.PlayerPrefs.SetString("NameUser", data.userName);
        UnityEngine.PlayerPrefs.SetString("currentID", data.currentID);
        UnityEngine.PlayerPrefs.SetString("currentVRs", data.currentVRs);

        UnityEngine.PlayerPrefs.SetInt("ActiveCard", data.activeCard);
        UnityEngine.PlayerPrefs.SetInt("ActiveDay", data.activeDay);
        UnityEngine.PlayerPrefs.SetInt("ActiveItemBoom", data.activeBoomItem);
        UnityEngine.PlayerPrefs.SetInt("ActiveItemInvi", data.activeInviItem);
        UnityEngine.PlayerPrefs.SetInt("ActiveLife", data.activeLife);
        UnityEngine.PlayerPrefs.SetInt("AllDayReturn", data.allDayReturn);

        // Uses 0-based keys, matching the read loop, so element 0 goes to Archiverment0.
        for (int i = 0; i < data.archiverment.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("Archiverment" + i, data.archiverment[i]);
        }

        UnityEngine.PlayerPrefs.SetInt("Begin", data.begin);
        UnityEngine.PlayerPrefs.SetInt("ClickFour", data.clickFour);
        UnityEngine.PlayerPrefs.SetInt("ClickOne", data.clickOne);
        UnityEngine.PlayerPrefs.SetInt("ClickThree", data.clickThree);
        UnityEngine.PlayerPrefs.SetInt("ClickTwo", data.clickTwo);
        UnityEngine.PlayerPrefs.SetInt("CombatPower", data.combatPower);
        UnityEngine.PlayerPrefs.SetInt("coutBoosterUse", data.coutBoosterUse);
        UnityEngine.PlayerPrefs.SetInt("coutChickenKill", data.coutChickenKill);
        UnityEngine.PlayerPrefs.SetInt("CoutMake", data.coutMake);
        // The crystal drop loop below writes this same key again, for i = 1 and j = 4, with
        // crystalDrops[3]. That loop runs later, so its value is the one left stored.
        UnityEngine.PlayerPrefs.SetInt("CrystalDrop14", data.crystalDrop14);
        UnityEngine.PlayerPrefs.SetInt("Day", data.day);
        UnityEngine.PlayerPrefs.SetInt("DayReturn", data.dayReturn);
        UnityEngine.PlayerPrefs.SetInt("DTBoss", data.DTBoss);
        UnityEngine.PlayerPrefs.SetInt("DTCampaign", data.DTCampaign);
        UnityEngine.PlayerPrefs.SetInt("DTEndless", data.DTEndless);
        UnityEngine.PlayerPrefs.SetInt("DTPVP", data.DTPVP);
        UnityEngine.PlayerPrefs.SetInt("FirstLoginFB", data.firstLoginFB);
        UnityEngine.PlayerPrefs.SetInt("HighWave", data.highWave);
        UnityEngine.PlayerPrefs.SetInt("IsBottom", data.isBottom);
        UnityEngine.PlayerPrefs.SetInt("IsTouch", data.isTouch);
        UnityEngine.PlayerPrefs.SetInt("ItemSale", data.itemSale);
        UnityEngine.PlayerPrefs.SetInt("LevelBoss", data.levelBoss);
        UnityEngine.PlayerPrefs.SetInt("LevelBossCheck", data.levelBossCheck);
        UnityEngine.PlayerPrefs.SetInt("LoseMulti2", data.LoseMulti2Player);
        UnityEngine.PlayerPrefs.SetInt("LoseMulti4", data.LoseMulti4Player);
        UnityEngine.PlayerPrefs.SetInt("maxWavePassEndless", data.maxWavePassEndless);
        UnityEngine.PlayerPrefs.SetInt("Music", data.music);
        UnityEngine.PlayerPrefs.SetInt("NewGame", data.newGame);
        UnityEngine.PlayerPrefs.SetInt("NumBoom", data.numBoom);
        UnityEngine.PlayerPrefs.SetInt("NumLife", data.numLife);
        UnityEngine.PlayerPrefs.SetInt("NumPower", data.numPower);
        UnityEngine.PlayerPrefs.SetInt("NumShield", data.numShield);
        UnityEngine.PlayerPrefs.SetInt("NumSpin", data.numSpin);
        UnityEngine.PlayerPrefs.SetInt("NumSuper", data.numSuper);
        UnityEngine.PlayerPrefs.SetInt("RateGame", data.rateGame);
        UnityEngine.PlayerPrefs.SetInt("RemoveAdsNew", data.removeAdsNew);
        UnityEngine.PlayerPrefs.SetInt("SaveGame", data.saveGame);
        UnityEngine.PlayerPrefs.SetInt("SaveLife", data.saveLife);
        UnityEngine.PlayerPrefs.SetInt("SaveNumOfWave", data.saveNumOfWave);
        UnityEngine.PlayerPrefs.SetInt("SavePower", data.savePower);
        UnityEngine.PlayerPrefs.SetInt("SaveScore", data.saveScore);
        UnityEngine.PlayerPrefs.SetInt("SaveTime", data.saveTime);
        UnityEngine.PlayerPrefs.SetInt("SaveTypeShip", data.saveTypeShip);
        UnityEngine.PlayerPrefs.SetInt("SaveWave", data.saveWave);
        UnityEngine.PlayerPrefs.SetInt("SecFreeSpin", data.secFreeSpin);
        UnityEngine.PlayerPrefs.SetInt("Sound", data.sound);

        for (int i = 1; i <= data.startPacks.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("StartPack" + i, data.startPacks[i - 1]);
        }

        UnityEngine.PlayerPrefs.SetInt("SumStar", data.sumStar);
        // Keeps the trailing space so the write lands on the same key GetAllPlayerPrefData reads.
        UnityEngine.PlayerPrefs.SetInt("TimeSale ", data.timeSale);
        UnityEngine.PlayerPrefs.SetInt("timesKillboss", data.timesKillboss);
        UnityEngine.PlayerPrefs.SetInt("timesPassWaveCampaign", data.timesPassWaveCampaign);
        UnityEngine.PlayerPrefs.SetInt("timesPlayEndless", data.timesPlayEndless);
        UnityEngine.PlayerPrefs.SetInt("timesPlayPVP", data.timesPlayPVP);
        UnityEngine.PlayerPrefs.SetInt("timesRollLuckySpin", data.timesRollLuckySpin);
        UnityEngine.PlayerPrefs.SetInt("timesUpgradeSpaceship", data.timesUpgradeSpaceship);
        UnityEngine.PlayerPrefs.SetInt("timesVictoryCampaign", data.timesVictoryCampaign);
        UnityEngine.PlayerPrefs.SetInt("UnityGraphicsQuality", data.unityGraphicsQuality);
        UnityEngine.PlayerPrefs.SetInt("WinMulti2", data.winMulti2Player);
        UnityEngine.PlayerPrefs.SetInt("WinMulti4", data.winMulti4Player);
        UnityEngine.PlayerPrefs.SetInt("x2Crystal", data.x2Crystal);
        UnityEngine.PlayerPrefs.SetInt("x2Gold", data.x2Gold);
        UnityEngine.PlayerPrefs.SetInt("Year", data.year);
        UnityEngine.PlayerPrefs.SetInt("CheckEvent", data.checkEvent);
        UnityEngine.PlayerPrefs.SetInt("Language", data.language);
        UnityEngine.PlayerPrefs.SetInt("Vip", data.vip);
        UnityEngine.PlayerPrefs.SetInt("RankPoint", data.rankPoint);
        UnityEngine.PlayerPrefs.SetInt("wave", data.wave);
        UnityEngine.PlayerPrefs.SetInt("claim", data.claim); 
        UnityEngine.PlayerPrefs.SetInt("tscore", data.tscore);
        UnityEngine.PlayerPrefs.SetInt("mbscore", data.mbscore);
        UnityEngine.PlayerPrefs.SetInt("playerOnTop", data.playerOnTop);
        UnityEngine.PlayerPrefs.SetInt("checkAdShowFirstOpen", data.checkAdShowFirstOpen);
        UnityEngine.PlayerPrefs.SetInt("HighWaveTournament", data.highWaveTournament);
        UnityEngine.PlayerPrefs.SetInt("LoseMulti4Pvp", data.loseMulti4Pvp);
        UnityEngine.PlayerPrefs.SetInt("WinMulti4PvP", data.winMulti4PvP);
        UnityEngine.PlayerPrefs.SetInt("LevelBossCheck_v2", data.levelBossCheck_v2);
        UnityEngine.PlayerPrefs.SetInt("RankPvP", data.rankPvP);
        UnityEngine.PlayerPrefs.SetInt("ClaimVideo", data.claimVideo);
        UnityEngine.PlayerPrefs.SetInt("CheckFree", data.checkFree);
        UnityEngine.PlayerPrefs.SetInt("IsCountSpin", data.isCountSpin);
        UnityEngine.PlayerPrefs.SetInt("CoutSpinS8", data.coutSpinS8);
        UnityEngine.PlayerPrefs.SetInt("highScoreKey", data.highScoreKey);
        UnityEngine.PlayerPrefs.SetInt("checkupdate_v2", data.checkupdate_v2);
        // Runs after the scalar block here, not in its read-side position. Each key is written
        // once, so the order does not change the result.
        for (int i = 1; i <= data.collectVips.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("CollectVip" + i, data.collectVips[i - 1]);
        }

        for (int i = 1; i <= data.starBoss.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("StarBoss" + i, data.starBoss[i - 1]);
        }

        // Uses the same flattening as the read. crystalDrops needs at least 3 * MAX_LEVEL
        // elements, 360 at the default, and element (i - 1) * MAX_LEVEL + (j - 1) goes to
        // CrystalDrop plus i plus j.
        int tempIndex = 0;
        for (int i = 1; i <= 3; ++i)
        {
            for (int j = 1; j <= MAX_LEVEL; ++j)
            {
                UnityEngine.PlayerPrefs.SetInt("CrystalDrop" + i + j, data.crystalDrops[tempIndex]);
                ++tempIndex;
            }
        }

        // Bounded by claimItemDailyQuest's length, so the progress and id arrays must be at least
        // as long, or the loop throws after some quest keys are set.
        for (int i = 1; i <= data.claimItemDailyQuest.Length; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString(), data.claimItemDailyQuest[i - 1]);
            UnityEngine.PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + i.ToString(), data.progressItemDailyQuest[i - 1]);
            UnityEngine.PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_ID + i.ToString(), data.idItemDailyQuest[i - 1]);
        }

        UnityEngine.PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), data.claimDailyQuest1);
        UnityEngine.PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), data.claimDailyQuest3);
        UnityEngine.PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), data.claimDailyQuest5);
        UnityEngine.PlayerPrefs.SetInt("timeJoinTournament", data.timeJoinTournament);
        UnityEngine.PlayerPrefs.SetInt("timeJoinEvent", data.timeJoinEvent);
        UnityEngine.PlayerPrefs.SetInt("timeWinPVPConsecutive", data.timeWinPVPConsecutive);

        // Fixed bound of TOTAL_ACHIEVEMENT. If listAchievementClaimed has fewer than 114 elements,
        // this loop throws after the earlier keys are already set.
        for (int i = 0; i < TOTAL_ACHIEVEMENT; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt("AchieveClaimed" + i.ToString(), data.listAchievementClaimed[i]);
        }
        UnityEngine.PlayerPrefs.SetInt("FirstSwipShip", data.firstSwipShip);

        // Same 0-based boss suffixes as the read; claimChestBoss needs at least TOTAL_BOSS
        // elements.
        for (int i = 0; i < TOTAL_BOSS; ++i)
        {
            UnityEngine.PlayerPrefs.SetInt(GAMESTATE.CLAIM_CHEST_BOSS + i.ToString(), data.claimChestBoss[i]);
        }

        UnityEngine.PlayerPrefs.SetString(GAMESTATE.EPIC_CHEST, data.epicChest);
        UnityEngine.PlayerPrefs.SetString(GAMESTATE.NORMAL_CHEST, data.normalChest);
        UnityEngine.PlayerPrefs.SetString(GAMESTATE.PIECE, data.piece);
        UnityEngine.PlayerPrefs.SetInt("BestTimeEndless", data.bestTimeEndless);
        UnityEngine.PlayerPrefs.SetInt(GAMESTATE.STATE_GUN10_ENDLESS, data.gun10StateEndless);
        
        UnityEngine.PlayerPrefs.SetInt("Golden_Subscription",data.goldSubscription);
        UnityEngine.PlayerPrefs.SetInt("TotalDayInGoldSubscription",data.totalDayInGoldSubscription);
        // Each timestamp key is the enum member's name, exactly as in the read, so the two sides
        // stay paired only while the member names stay unchanged.
        UnityEngine.PlayerPrefs.SetString(SubscriptionState.GoldenSubscription.ToString(), data.timeGetGoldSubscription);
        UnityEngine.PlayerPrefs.SetInt("Crystal_Subcription",data.crystalSubscription);
        UnityEngine.PlayerPrefs.SetInt("TotalDayInCrystalSubscription",data.totalDayInCrystalSubscription);
        UnityEngine.PlayerPrefs.SetString(SubscriptionState.CrystalSubcription.ToString(), data.timeGetCrystalSubscription);
        UnityEngine.PlayerPrefs.SetInt("Legendary_Subscription",data.legendarySubscription);
        UnityEngine.PlayerPrefs.SetInt("TotalDayInLegendarySubscription",data.totalDayInLegendarySubscription);
        UnityEngine.PlayerPrefs.SetString(SubscriptionState.LegendarySubscription.ToString(), data.timeGetLegendarySubscription);
    }
}
