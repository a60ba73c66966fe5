/*
 * Carries one player's PvP profile and match state and converts it to and from a Photon Hashtable
 * keyed by field names. CreateData writes fourteen entries and Parse reads the same fourteen keys
 * back, so the key strings and value types in both methods must stay in step whenever a field is
 * added or renamed.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class PvPPlayerData
{
    public string userId;
    public bool isDefeat;
    public float matchTime;
    public WinReason winReason;

    public string name;
    public int pvpPoint;
    public int cp;
    public int winPercent;
    public int ownedShip;
    public int shipSkill;
    public string countryCode;

    public int wave;
    public int life;
    public int waveTime;


    /// <summary>
    /// Each value-type cast needs its key present with exactly that boxed type: a missing key, or
    /// an int stored under matchTime, makes the cast throw, while the string fields can simply come
    /// back null.
    /// </summary>
    public static PvPPlayerData Parse (Hashtable hashtable)
    {
        PvPPlayerData playerData = new PvPPlayerData();
        playerData.userId = (string)hashtable["userId"];
        playerData.isDefeat = (bool)hashtable["isDefeat"];
        playerData.matchTime = (float)hashtable["matchTime"];
        playerData.winReason = (WinReason)hashtable["winReason"];
        playerData.name = (string)hashtable["name"];
        playerData.pvpPoint = (int)hashtable["pvpPoint"];
        playerData.cp = (int)hashtable["cp"];
        playerData.winPercent = (int)hashtable["winPercent"];
        playerData.ownedShip = (int)hashtable["ownedShip"];
        playerData.shipSkill = (int)hashtable["shipSkill"];
        playerData.countryCode = (string)hashtable["countryCode"];
        playerData.wave = (int)hashtable["wave"];
        playerData.waveTime = (int)hashtable["waveTime"];
        playerData.life = (int)hashtable["life"];

        return playerData;
    }

    public static Hashtable CreateData (PvPPlayerData playerData)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("userId", playerData.userId);
        hashtable.Add("isDefeat", playerData.isDefeat);
        hashtable.Add("matchTime", playerData.matchTime);
        // winReason is stored as the enum value itself, which the (WinReason) cast in Parse
        // unboxes.
        hashtable.Add("winReason", playerData.winReason);
        hashtable.Add("name", playerData.name);
        hashtable.Add("pvpPoint", playerData.pvpPoint);
        hashtable.Add("cp", playerData.cp);
        hashtable.Add("winPercent", playerData.winPercent);
        hashtable.Add("ownedShip", playerData.ownedShip);
        hashtable.Add("shipSkill", playerData.shipSkill);
        hashtable.Add("countryCode", playerData.countryCode);
        hashtable.Add("wave", playerData.wave);
        hashtable.Add("waveTime", playerData.waveTime);
        hashtable.Add("life", playerData.life);

        return hashtable;
    }
}
