using UnityEngine;

/// <summary>
/// Suggests a stronger ship for a campaign level: the strongest ship the level calls for, when the
/// player neither owns it (or a stronger one) nor starts the level with it. NoThing otherwise.
/// </summary>
public class ShipRecommender : TSingleton<ShipRecommender>
{
    /// <summary>
    /// One entry per ship (index = ship - 1): a level above the value calls for that ship, the same
    /// gates as the Upgrade screen's unlock badges. Each harder mode calls for one ship more.
    /// </summary>
    private int[] levelShip = new int[] { 0, 0, 0, 4, 12, 20, 28, 35, 42, 50 };

    /// <summary>
    /// After a win the suggestion is for the next level, after a loss for the same one.
    /// </summary>
    public ShipType GetRecommendShip(int level, GameMode mode, int startShip, bool isWin)
    {
        if (isWin)
        {
            return GetRecommendShipOnStart(level + 1, mode, startShip);
        }
        return GetRecommendShipOnStart(level, mode, startShip);
    }

    /// <summary>
    /// startShip is ItemManager.startShip: s stands for ship s + 1, and 0 for none.
    /// </summary>
    public ShipType GetRecommendShipOnStart(int level, GameMode mode, int startShip)
    {
        int ship = 0;
        for (int i = 0; i < levelShip.Length; i++)
        {
            if (level > levelShip[i])
            {
                ship = i + 1;
            }
        }
        if (ship > 0)
        {
            ship += (int)mode;
            if (ship > levelShip.Length)
            {
                ship = levelShip.Length;
            }
        }

        if (startShip + 1 >= ship)
        {
            return ShipType.NoThing;
        }
        for (int i = ship; i <= levelShip.Length; i++)
        {
            if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0) == 1)
            {
                return ShipType.NoThing;
            }
        }
        return (ShipType)ship;
    }
}
