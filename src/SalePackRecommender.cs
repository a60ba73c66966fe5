/*
 * Chooses which sale pack to recommend by a weighted random draw. Each SalePackInfo scores its
 * pack from the player level, the DoubleGold purchase flag and which ship keys are set in
 * PlayerPrefs; a score of 0 hides the pack. SalePackRecommender holds one entry per pack, sums
 * their scores and turns each score into a whole-number percentage. It then walks the cumulative
 * ranges against a draw from 0 to 99. IsPackSaled reports whether a given pack currently scores 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalePackInfo
{
    public SalePackType packType;
    /// <summary>
    /// Recomputed by every CalculateViewScore call; CalculatePercentage uses the last computed
    /// value.
    /// </summary>
    public int viewScore;

    public SalePackInfo(SalePackType packType)
    {
        this.packType = packType;
        this.viewScore = 10;
    }
    public int CalculateViewScore(int level)
    {
        // Starts at 10 on every call; packs with no case, such as KingPack, keep it.
        viewScore = 10;
        switch (packType)
        {
            case SalePackType.TrialPack:
                // The checks run in order, so the last true one wins: level 45 gives 6 and level
                // 61 gives 4.
                if (level > 20) { viewScore = 8; }
                if (level > 40) { viewScore = 6; }
                if (level > 60) { viewScore = 4; }
                break;
            case SalePackType.DoubleGold:
                if (DoubleGoldBought()) { viewScore = 0; }
                break;
            case SalePackType.FlowShip:
                if (OwnedStrongerShip(3)) { viewScore = 0; }
                break;
            case SalePackType.LaserShip:
                if (OwnedStrongerShip(4)) { viewScore = 0; }
                break;
            case SalePackType.ArrangeShip:
                if (OwnedStrongerShip(5)) { viewScore = 0; }
                break;
            case SalePackType.ThroughShip:
                if (OwnedStrongerShip(6)) { viewScore = 0; }
                break;
            case SalePackType.PirateKing:
                if (OwnedStrongerShip(7)) { viewScore = 0; }
                break;
            case SalePackType.Terminator:
                if (OwnedStrongerShip(8)) { viewScore = 0; }
                break;
            // Each owned ship subtracts a different amount: owning ships 3 and 5 gives 10 - 1 - 4
            // = 5, and owning 4 and 6 gives 0 after the clamp.
            case SalePackType.GunPack:
                if (OwnedShip(3))
                {
                    viewScore -= 1;
                }
                if (OwnedShip(4))
                {
                    viewScore -= 2;
                }
                if (OwnedShip(5))
                {
                    viewScore -= 4;
                }
                if (OwnedShip(6))
                {
                    viewScore -= 8;
                }
                if (viewScore < 0)
                {
                    viewScore = 0;
                }
                break;
            case SalePackType.UltraPack:
                // The ship 6 check runs second, so owning ship 6 gives 0 even when a ship from 7
                // up is owned.
                if (OwnedStrongerShip(7)) { viewScore = 5; }
                if (OwnedShip(6)) { viewScore = 0; }
                break;
            case SalePackType.BreakerPack:
                if (OwnedStrongerShip(6)) { viewScore = 5; }
                if (OwnedShip(5)) { viewScore = 0; }
                break;
            case SalePackType.SuperShip:
                if (OwnedShip(7))
                {
                    viewScore -= 4;
                }
                if (OwnedShip(8))
                {
                    viewScore -= 8;
                }
                if (viewScore < 0)
                {
                    viewScore = 0;
                }
                break;
            case SalePackType.X2InappGold:
            case SalePackType.X2InappCrystal:
                // Always yields 180 / 10 = 18, so each of these two packs outweighs a pack at full
                // score.
                int gold = 10;
                int totalCoupon = (gold * 18);
                viewScore = totalCoupon / 10;
                break;
            default:
                break;
        }
        return viewScore;
    }

    public bool DoubleGoldBought()
    {
        if (PlayerPrefs.GetInt("DoubleGold", 0) == 1)
        {
            return true;
        }
        return false;
    }

    private bool OwnedStrongerShip(int shipIndex)
    {
        // True when any ship from shipIndex up to 9 has its key set.
        for (int i = 0; i < 10; i++)
        {
            if (i >= shipIndex)
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0) == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool OwnedShip(int shipIndex)
    {
        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(shipIndex), 0) == 1)
        {
            return true;
        }
        return false;
    }

    public float CalculatePercentage(int totalViewScore)
    {
        // Uses integer arithmetic: a score of 10 against a total of 152 gives 1000 / 152 = 6, so
        // the percentages can sum to less than 100.
        return (viewScore * 100) / totalViewScore;
    }
}

public class SalePackRecommender : Singleton<SalePackRecommender>
{
    public SalePackInfo[] listPacks;

    void Awake()
    {
        // Array order sets the order of the cumulative ranges, and the last entry is the fallback
        // in GetRecommendSalePack.
        listPacks = new SalePackInfo[18];
        listPacks[0] = new SalePackInfo(SalePackType.ArrangeShip);
        listPacks[1] = new SalePackInfo(SalePackType.BreakerPack);
        listPacks[2] = new SalePackInfo(SalePackType.DoubleGold);
        listPacks[3] = new SalePackInfo(SalePackType.FlowShip);
        listPacks[4] = new SalePackInfo(SalePackType.GunPack);
        listPacks[5] = new SalePackInfo(SalePackType.KingPack);
        listPacks[6] = new SalePackInfo(SalePackType.LaserShip);
        listPacks[7] = new SalePackInfo(SalePackType.MillionairePack);
        listPacks[8] = new SalePackInfo(SalePackType.OfferPack);
        listPacks[9] = new SalePackInfo(SalePackType.PirateKing);
        listPacks[10] = new SalePackInfo(SalePackType.SuperShip);
        listPacks[11] = new SalePackInfo(SalePackType.SupplyPack);
        listPacks[12] = new SalePackInfo(SalePackType.Terminator);
        listPacks[13] = new SalePackInfo(SalePackType.ThroughShip);
        listPacks[14] = new SalePackInfo(SalePackType.TrialPack);
        listPacks[15] = new SalePackInfo(SalePackType.UltraPack);
        listPacks[16] = new SalePackInfo(SalePackType.X2InappCrystal);
        listPacks[17] = new SalePackInfo(SalePackType.X2InappGold);
    }

    public bool IsPackSaled(int packIndex)
    {
        int currentLevel = PlayerPrefs.GetInt("Level", 0);
        // packIndex is cast straight to the enum, so it must be a SalePackType value, not a
        // position in listPacks; false is returned if no entry has that type.
        SalePackType type = (SalePackType)packIndex;
        for (int i = 0; i < listPacks.Length; i++)
        {
            if (listPacks[i].packType == type && listPacks[i].CalculateViewScore(currentLevel) == 0)
            {
                return true;
            }
        }
        return false;
    }

    public SalePackType GetRecommendSalePack()
    {
        int currentLevel = PlayerPrefs.GetInt("Level", 0);
        int totalViewScore = CalculateTotalViewScore(currentLevel);
        // The integer overload of Range excludes the maximum, so the draw is 0 to 99.
        int randomValue = Random.Range(0, 100);
        float from = 0;
        float to = 0;
        for (int i = 0; i < listPacks.Length; i++)
        {
            to = from + listPacks[i].CalculatePercentage(totalViewScore);
            // Both ends are included, so a draw on a boundary goes to the earlier pack.
            if (randomValue >= from && randomValue <= to)
            {
                return listPacks[i].packType;
            }
            from = to;
        }
        // Reached when truncation leaves the draw past the last range; returns X2InappGold.
        return listPacks[listPacks.Length - 1].packType;
    }

    private int CalculateTotalViewScore(int currentLevel)
    {
        int totalViewScore = 0;
        for (int i = 0; i < listPacks.Length; i++)
        {
            // Also refreshes each entry's viewScore, which CalculatePercentage then reads.
            totalViewScore += listPacks[i].CalculateViewScore(currentLevel);
        }
        return totalViewScore;
    }

    public static void SetBuyDoubleGoldState()
    {
        PlayerPrefs.SetInt("DoubleGold", 1);
    }

}
