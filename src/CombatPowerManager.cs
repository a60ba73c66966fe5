/*
 * Computes a player's combat power from values stored in PlayerPrefs, then maps it to a PvP
 * bracket and to an ordering of indices. CalculateTotalCP reads each ship's unlock flag, upgrade
 * levels and owned skins, and turns them into per-ship values through CalculateShipCP. It then
 * adds the first ship's value, the highest ship value, the ten-ship average and the summed card
 * values. GetPvPRangeByCombat places that total between ascending breakpoints. GetDeviceCPRange
 * takes the bracket it returned, splits that bracket into five bands and orders its result by the
 * band the total falls in. Nothing is cached, so each public call rereads PlayerPrefs.
 */
using UnityEngine;

public class CombatPowerManager
{
    public const int MAX_SHIP = 10;
    public const int MAX_CARD = 8;

    /// <summary>
    /// Base combat power per ship index 0–9, and also the multiplier for upgrade and skin bonuses
    /// in CalculateShipCP; a locked ship ignores this table and counts DEFAULL_CP.
    /// </summary>
    public int[] unlockedShipCPs = new int[]{10000,10000,10000,20000,30000,40000,50000,60000,80000,100000};
    /// <summary>
    /// Skin bonus percentages per ship index for skin slots 1, 2 and 3; for example skins2[1] = 110
    /// adds 110% of a 10000 base, 11000, and the last ship gets no skin bonus.
    /// </summary>
    public float[] skins1 = new float[] { 30f,60f,50f,50f,40f,30f,25f,20f,15f,0f };
    public float[] skins2 = new float[] { 50f,110f,100f,100f,70f,60f,50f,40f,30f,0f };
    public float[] skins3 = new float[] { 100f,110f,100f,100f,70f,60f,50f,40f,30f,0f };

    /// <summary>
    /// PlayerPrefs keys that hold each card's level, in the order CalculateAllCardCP reads them.
    /// </summary>
    private string[] cardListPref = new string[] {
        "CardSheildTime",
        "CardTimeSuper",
        "CardDamage",
        "CardPower",
        "CardSnowBullet",
        "CardSnowEnemy",
        "CardBombDamage",
        "CardLuckyShip",
    };

    /// <summary>
    /// Combat power per card level; the stored level is used directly as the index, so it must be
    /// 0–4, and eight cards at level 4 give 64000.
    /// </summary>
    private float[] cardLevelCP = new float[]{
        0,
        2000,
        4000,
        6000,
        8000,
    };

    /// <summary>
    /// Value counted for any ship whose unlock flag is not 1.
    /// </summary>
    public const int DEFAULL_CP = 10000;

    //breakpoint A, B, C
    public float[] combatPowerPvPRanges = new float[] { 40000, 60000, 90000, 120000 };

    public int CalculateTotalCP()
    {
        float resultCP = 0;

        float[] listShipCP = CalculateAllShipCP();

        // Ship 0 can be counted up to three times here; with every ship locked and no cards the
        // total is 10000 + 10000 + 10000 + 0 = 30000.
        resultCP = listShipCP[0] //basic ammo
            + GetMaxShipCP(listShipCP) //max ship CP
            + SumAverageAllCP(listShipCP) //avereage 10 ship CP
            + TotalAllCardCP(); //Cards

        // The cast truncates toward zero rather than rounding.
        return (int)resultCP;
    }

    //PvP range
    public int GetPvPRangeByCombat(float[] CPRanges = null)
    {
        int totalCP = CalculateTotalCP();
        // A null or empty argument falls back to the instance breakpoints, which must be ascending
        // for the search below.
        if (CPRanges == null || (CPRanges != null && CPRanges.Length == 0))
        {
            CPRanges = combatPowerPvPRanges;
        }

        // Returns 0 below the first breakpoint, CPRanges.Length at or above the last, and
        // otherwise i + 1 for the pair that brackets the total; with the defaults 75000 lies in
        // [60000, 90000) at i = 1 and yields 2, while 130000 yields 4.
        for (int i = 0; i < CPRanges.Length; i++)
        {
            if (totalCP < CPRanges[0])
                return 0;

            if (totalCP >= CPRanges[CPRanges.Length - 1])
                return CPRanges.Length;

            if (totalCP >= CPRanges[i] && totalCP < CPRanges[i + 1])
                return i + 1;
        }

        return -1;
    }

    /// <summary>
    /// Expects range as returned by GetPvPRangeByCombat for the same CPRanges, from 0 through
    /// CPRanges.Length; a range outside that indexes CPRanges out of bounds in the middle branch.
    /// </summary>
    public int[] GetDeviceCPRange(float[] CPRanges, int range)
    {
        int totalCP = CalculateTotalCP();

        // Index blocks are ten apart and offset by one: bracket 0 uses 11–14 and bracket 2 uses
        // 31–34.
        int startIndex_ShipIndex = (range + 1) * MAX_SHIP;

        float perRange = 0;

        int partitionInRange = 5;
        float currentRangeMinCP = 30000;

        // Define device config per range
        if (range == 0)
        {
            // Bracket 0 starts at 30000, so with the defaults each band is (40000 − 30000) / 5 =
            // 2000 wide.
            partitionInRange = 5;
            currentRangeMinCP = 30000;
            perRange = (CPRanges[0] - currentRangeMinCP) / partitionInRange;
        }
        else if (range == CPRanges.Length)
        {
            // The top bracket has no upper breakpoint, so its bands are a fixed 10000 wide from
            // the last breakpoint: 120000, 130000 … 160000 with the defaults.
            partitionInRange = 5;
            currentRangeMinCP = CPRanges[range - 1];
            perRange = 10000f;
        }
        else
        {
            // A middle bracket spans its two breakpoints; bracket 2 gives (90000 − 60000) / 5 =
            // 6000 per band, starting at 60000.
            partitionInRange = 5;
            currentRangeMinCP = CPRanges[range - 1];
            perRange = (CPRanges[range] - currentRangeMinCP) / partitionInRange;
        }

        float[] partition = new float[partitionInRange];

        for (int i = 0; i < partitionInRange; i++)
        {
            // partition[k] is the lower edge of band k, min + k * width, so bracket 0 yields
            // 30000, 32000, 34000, 36000 and 38000.
            partition[i] = currentRangeMinCP + perRange * i;
        }

        if (partitionInRange == 3)
        {
            if (totalCP >= partition[0] && totalCP < partition[1])
                return new int[] { range, startIndex_ShipIndex + 1, startIndex_ShipIndex + 2 };
            else if (totalCP >= partition[1] && totalCP < partition[2])
            {
                if (Random.Range(0, 2) == 1)
                    return new int[] { startIndex_ShipIndex + 1, startIndex_ShipIndex + 2, range };
                else
                    return new int[] { startIndex_ShipIndex + 1, range, startIndex_ShipIndex + 2 };
            }
            else
                return new int[] { startIndex_ShipIndex + 2, startIndex_ShipIndex + 1, range };
        }
        else if (partitionInRange == 5)
        {
            // The band decides where range sits among the four indices: the lowest band puts it
            // first and higher bands push it later. The top band, or anything past partition[4],
            // puts it last. A total below partition[0] fails every banded test and takes the final
            // else, so there too range comes last.
            if (totalCP >= partition[0] && totalCP < partition[1])
                return new int[] { range, startIndex_ShipIndex + 1, startIndex_ShipIndex + 2, startIndex_ShipIndex + 3, startIndex_ShipIndex + 4 };
            else if (totalCP >= partition[1] && totalCP < partition[2])
            {
                // Random.Range with int bounds excludes the upper bound, so each toss is 0 or 1
                // with equal odds and picks one of two orderings.
                if (Random.Range(0, 2) == 1)
                    return new int[] { startIndex_ShipIndex + 1, range, startIndex_ShipIndex + 2, startIndex_ShipIndex + 3, startIndex_ShipIndex + 4 };
                else
                    return new int[] { startIndex_ShipIndex + 1, startIndex_ShipIndex + 2, range, startIndex_ShipIndex + 3, startIndex_ShipIndex + 4 };
            }
            else if (totalCP >= partition[2] && totalCP < partition[3])
            {
                // Two nested tosses pick one of four orderings, each with odds of 1/4.
                if (Random.Range(0, 2) == 1)
                {
                    if (Random.Range(0, 2) == 1)
                        return new int[] { startIndex_ShipIndex + 2, startIndex_ShipIndex + 1, startIndex_ShipIndex + 3,
                                           range, startIndex_ShipIndex + 4 };
                    else
                        return new int[] { startIndex_ShipIndex + 2, startIndex_ShipIndex + 1, startIndex_ShipIndex + 3,
                                           startIndex_ShipIndex + 4, range};
                }
                else
                {
                    if (Random.Range(0, 2) == 1)
                        return new int[] { startIndex_ShipIndex + 2, startIndex_ShipIndex + 3, startIndex_ShipIndex + 1,
                                           range, startIndex_ShipIndex + 4 };
                    else
                        return new int[] { startIndex_ShipIndex + 2, startIndex_ShipIndex + 3, startIndex_ShipIndex + 1,
                                           startIndex_ShipIndex + 4, range };
                }
            }
            else if (totalCP >= partition[3] && totalCP < partition[4])
            {
                if (Random.Range(0, 2) == 1)
                    return new int[] { startIndex_ShipIndex + 3, startIndex_ShipIndex + 2, startIndex_ShipIndex + 4,
                                       startIndex_ShipIndex + 1, range };
                else
                    return new int[] { startIndex_ShipIndex + 3, startIndex_ShipIndex + 4, startIndex_ShipIndex + 2,
                                       startIndex_ShipIndex + 1, range };
            }
            else
                return new int[] { startIndex_ShipIndex + 4, startIndex_ShipIndex + 3, startIndex_ShipIndex + 2,
                                   startIndex_ShipIndex + 1, range };
        }

        return new int[] { range, startIndex_ShipIndex + 1, startIndex_ShipIndex + 2 };
    }

    //Ship's CP
    float[] CalculateAllShipCP()
    {
        float[] CPs = new float[MAX_SHIP];

        // Only a nonzero stored value counts as owned when CalculateShipCP checks these.
        int[] skinShip1s = GetOwnedSkins(1);
        int[] skinShip2s = GetOwnedSkins(2);
        int[] skinShip3s = GetOwnedSkins(3);

        int countShipIndex = 0;

        for (int i = 1; i <= MAX_SHIP; ++i)
        {
            countShipIndex = i - 1;
            // Ship pref keys are numbered from 1 while the arrays are 0-based, hence
            // countShipIndex = i - 1.
            int unlocked = PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0);

            if (unlocked == 1)
                CPs[countShipIndex] = CalculateShipCP(countShipIndex, skinShip1s[countShipIndex], skinShip2s[countShipIndex], skinShip3s[countShipIndex]);
            else
                CPs[countShipIndex] = DEFAULL_CP;
        }

        return CPs;
    }

    float CalculateShipCP(int shipIndex, int ownedSkin1Index = 0, int ownedSkin2Index = 0, int ownedSkin3Index = 0)
    {
        float CP = unlockedShipCPs[shipIndex];

        //ship's upgrade
        int maxUpgrade = GetMaxUpgrade(shipIndex);
        // Each upgrade level adds 10% of the base. Ship 3 (base 20000) with 13 levels gains 26000,
        // and owning its first skin adds another 50%, 10000, for 56000 in all.
        CP += unlockedShipCPs[shipIndex] * maxUpgrade * 0.1f;

        //ship's skin
        if (ownedSkin1Index != 0)
            CP += unlockedShipCPs[shipIndex] * skins1[shipIndex] / 100f;

        if (ownedSkin2Index != 0)
            CP += unlockedShipCPs[shipIndex] * skins2[shipIndex] / 100f;

        if (ownedSkin3Index != 0)
            CP += unlockedShipCPs[shipIndex] * skins3[shipIndex] / 100f;

        return CP;
    }

    int GetMaxUpgrade(int shipIndex)
    {
        // Pref keys use the 1-based ship number.
        int powerLevel = PlayerPrefs.GetInt(string.Format("PowerUpShip{0}", shipIndex + 1), 0);
        int limitLevel = PlayerPrefs.GetInt(string.Format("LimitPower{0}", shipIndex + 1), 0);

        //max powerLevel = MAX_SHIP = 10;
        //max limitLevel = 3
        if (powerLevel > MAX_SHIP) powerLevel = MAX_SHIP;
        // The caps keep the count at most 13 (10 power + 3 limit), so upgrades add at most 130% of
        // the base; negative stored values are not clamped.
        if (limitLevel > 3) limitLevel = 3;

        return powerLevel + limitLevel;
    }

    int[] GetOwnedSkins(int skin)
    {
        int[] skins = new int[MAX_SHIP];

        for (int i = 1; i <= MAX_SHIP; ++i)
        {
            // The key is the ship number followed by the skin slot, so ship 3, slot 2 reads
            // "Skin32".
            skins[i - 1] = PlayerPrefs.GetInt("Skin" + i + skin, 0);
        }

        return skins;
    }

    float GetMaxShipCP(float[] listShipCP)
    {
        // Starting at 0 means an empty list yields 0.
        float maxCP = 0;

        for (int i = 0; i < listShipCP.Length; ++i)
        {
            if (maxCP < listShipCP[i])
                maxCP = listShipCP[i];
        }

        return maxCP;
    }

    float SumAverageAllCP(float[] listShipCPs)
    {
        float total = 0;

        for (int i = 0; i < listShipCPs.Length; ++i)
        {
            total += listShipCPs[i];
        }

        // Divides by MAX_SHIP rather than the array length; the two agree because
        // CalculateAllShipCP builds arrays of MAX_SHIP entries.
        return total / MAX_SHIP;
    }

    //Card's CP
    float[] CalculateAllCardCP()
    {
        float[] cardCPs = new float[MAX_CARD];

        for (int i = 0; i < cardCPs.Length; i++)
        {
            int levelIndex = PlayerPrefs.GetInt(cardListPref[i], 0);
            // An unset level reads as 0, giving that card 0 CP.
            cardCPs[i] = cardLevelCP[levelIndex];
        }
        
        return cardCPs;
    }

    float TotalAllCardCP()
    {
        float[] listCP = CalculateAllCardCP();
        float totalCardCP = 0f;

        for (int i = 0; i < listCP.Length; i++)
        {
            totalCardCP += listCP[i];
        }

        return totalCardCP;
    }
}
