/*
 * Holds one player's whole save as plain public fields, the object SavedGameManager writes to
 * Firebase with JsonWriter.Serialize and reads back with JsonReader.Deserialize, under a device id
 * or a Facebook id key. SyncDataUtil.GetAllPlayerPrefData fills one from local PlayerPrefs before
 * a send, and SetAllPlayerPrefData copies a loaded one back once the player accepts it. Besides
 * game state, two counters limit how often the same remote save may be restored.
 */
using UnityEngine;

public class SyncData  {
    //add file data save
    public string deviceId;
    /// <summary>
    /// Count of devices that took this save through Facebook login: SysnOnFacebookLogin offers the
    /// save only while this is below MAX_DEVICE_PER_FB_ACCOUNT (3), so a stored value of 3 gives
    /// the callback success false, and it is raised by one on the loaded copy just before that copy
    /// is applied.
    /// </summary>
    public int syncCounter;
    /// <summary>
    /// Count of restores after reinstall: SyncOnReinstall offers the save only while this is below
    /// MAX_REINSTALL_PERMISS (1000), and raises it by one on the loaded copy just before
    /// SetAllPlayerPrefData applies it.
    /// </summary>
    public int reinstallSyncCounter;
    public int level;
    public int gold;
    public int crystals;
    public int firstTutorialPass;
    public int eventCoins;
    public int eventLevel;
    public int seeBossLevel;
    /// <summary>
    /// Sized to SyncDataUtil.MAX_LEVEL by the constructor, as are starBoss and passCampains.
    /// </summary>
    public int[] highScores;
    public int[] litmitPowers;
    public int[] numSpaceships;
    public int[] powerUpSpaceships;
    public int[] x2Inapps;
    public int[] skills;
    public int[] ownedShips;
    public int[] indexSkins;
    public int vipPoint;
    public int[] passCampains;
    public int superTimeCard;
    public int damageCard;
    public int powerCard;
    public int slowBulletCard;
    public int slowEnemyCard;
    public int sheildTimeCard;
    public int bomdamageCard;
    public int luckyShipCard;
    /// <summary>
    /// The constructor sets no string field, so userName and every other string stays null until it
    /// is assigned.
    /// </summary>
    public string userName;
    public string currentID;
    public string currentVRs;
    public int activeCard;
    public int activeDay;
    public int activeBoomItem;
    public int activeInviItem;
    public int activeLife;
    public int allDayReturn;
    public int[] archiverment;
    public int begin;
    public int clickFour;
    public int clickOne;
    public int clickThree;
    public int clickTwo;
    public int combatPower;
    public int coutBoosterUse;
    public int coutChickenKill;
    public int coutMake;
    public int crystalDrop14;
    public int day;
    public int dayReturn;
    public int DTBoss;
    public int DTCampaign;
    public int DTEndless;
    public int DTPVP;
    public int firstLoginFB;
    public int[] goldInvites;
    public int highWave;
    public int isBottom;
    public int isTouch;
    public int itemSale;
    public int levelBoss;
    public int levelBossCheck;
    public int LoseMulti2Player;
    public int LoseMulti4Player;
    public int maxWavePassEndless;
    public int music;
    public int newGame;
    public int numBoom;
    public int numLife;
    public int numPower;
    public int numShield;
    public int numSpin;
    public int numSuper;
    public int rateGame;
    public int removeAdsNew;
    public int saveGame;
    public int saveLife;
    public int saveNumOfWave;
    public int savePower;
    public int saveScore;
    public int saveTime;
    public int saveTypeShip;
    public int saveWave;
    public int secFreeSpin;
    public int sound;
    public int[] starBoss;
    public int[] startPacks;
    public int sumStar;
    public int timeSale;
    public int timesKillboss;
    public int timesPassWaveCampaign;
    public int timesPlayEndless;
    public int timesPlayPVP;
    public int timesRollLuckySpin;
    public int timesUpgradeSpaceship;
    public int timesVictoryCampaign;
    public int unityGraphicsQuality;
    public int winMulti2Player;
    public int winMulti4Player;
    public int x2Crystal;
    public int x2Gold;
    public int year;
    public int checkEvent;
    public int language;
    public int vip;
    public int[] collectVips;
    public int[] crystalDrops;
    public int checkupdate_v2;
    public int rankPoint;
    public int wave;
    public int claim;
    public int tscore;
    public int mbscore;
    public int playerOnTop;
    public int checkAdShowFirstOpen;
    public int highWaveTournament;
    public int loseMulti4Pvp;
    public int winMulti4PvP;
    public int levelBossCheck_v2;
    public int rankPvP;
    public int claimVideo;
    public int checkFree;
    public int isCountSpin;
    public int highScoreKey;
    public int coutSpinS8;
    public int claimDailyQuest1;
    public int claimDailyQuest3;
    public int claimDailyQuest5;
    public int[] claimItemDailyQuest;
    public int[] progressItemDailyQuest;
    public int[] idItemDailyQuest;
    public int[] listAchievementClaimed;
    public int timeJoinTournament;
    public int timeJoinEvent;
    public int timeWinPVPConsecutive;
    public int firstSwipShip;
    public int[] claimChestBoss;
    public string normalChest;
    public string epicChest;
    public int  bestTimeEndless;
    public int   gun10StateEndless;
    public string   piece;
    public int goldSubscription;
    public int totalDayInGoldSubscription;
    public string timeGetGoldSubscription;
    public int crystalSubscription;
    public int totalDayInCrystalSubscription;
    public string timeGetCrystalSubscription;
    public int legendarySubscription;
    public int totalDayInLegendarySubscription;
    public string timeGetLegendarySubscription;

    /// <summary>
    /// Creates every array at a fixed length with all entries zero, so an object made here and not
    /// yet filled already has arrays of the expected size; scalar fields keep their C# defaults of
    /// zero.
    /// </summary>
    public SyncData()
    {
        highScores = new int[SyncDataUtil.MAX_LEVEL];
        litmitPowers = new int[10];
        numSpaceships = new int[10];
        powerUpSpaceships = new int[10];
        x2Inapps = new int[6];
        skills = new int[18];
        ownedShips = new int[10];
        indexSkins = new int[9];
        goldInvites = new int[4];
        startPacks = new int[6];
        starBoss = new int[SyncDataUtil.MAX_LEVEL];
        collectVips = new int[10];
        // Three entries for each level: three times the length of highScores.
        crystalDrops = new int[3 * SyncDataUtil.MAX_LEVEL];
        passCampains = new int[SyncDataUtil.MAX_LEVEL];
        // Sized by MAX_ACHIVEMENT, while listAchievementClaimed below uses TOTAL_ACHIEVEMENT, so
        // the two arrays need not have the same length.
        archiverment = new int[SyncDataUtil.MAX_ACHIVEMENT];
        claimItemDailyQuest = new int[6];
        progressItemDailyQuest = new int[6];
        idItemDailyQuest = new int[6];
        listAchievementClaimed = new int[SyncDataUtil.TOTAL_ACHIEVEMENT];
        // One entry per boss, sized by SyncDataUtil.TOTAL_BOSS.
        claimChestBoss = new int[SyncDataUtil.TOTAL_BOSS];
    }
} 
