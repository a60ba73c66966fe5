// Stand-in for the CrossAdPlugin SDK's CrossAdsConfig: the cross-promotion and ad pacing settings
// the game reads. The defaults are the ones the game's code falls back to (AdmobManager's fields,
// AdShowHandler's delay count, CombatPowerManager's PvP breakpoints).
public class CrossAdsConfig
{
    public int numPerShowInter = 2;
    public int startDelayInter;
    public int percentShowInapp = 50;
    public int pvp4 = 1111;
    public int adsTime = 500;
    public int percentShowInterOther;
    public int maxDelayCountToEnableShowAd = 3;
    public float interAdShowDuration;
    public float ironVideoShowPercentNew;
    public float avidlyVideoShowPercent;
    public bool offCountSaveMe;
    public float[] combatPowerPvPRanges = new float[] { 40000, 60000, 90000, 120000 };
    public float[] combatPowerPvPRangesTwoPlayers = new float[] { 40000, 60000, 90000, 120000 };
}
