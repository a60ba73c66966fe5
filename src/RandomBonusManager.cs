/*
 * Picks a random bonus ship for the player from the ships owned, weighted by a fixed table of
 * weights per ship. GetRandomShip runs four steps in a fixed order over shared fields. It builds a
 * list from the highest owned ship downward, moves the weight of unowned ships in that list onto
 * the owned ones below the top, and drops the current ship while summing the rest into
 * mTotalPercent. It then draws a value within that total. Each step reads the lists the step
 * before left behind, so the steps cannot be reordered.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomBonusManager : MonoBehaviour
{
    /// <summary>
    /// Base weight per ship, indexed by ship id minus one: ids 1 to 3 weigh 100, and each higher id
    /// adds 10, up to 170 for id 10.
    /// </summary>
    private static float[] randomShipPercentages = new float[] {
        100,100,100,110,120,130,140,150,160,170
    };

    /// <summary>
    /// Sum of the weights that RandomShip draws from; RemoveCurrentShipPercent sets it.
    /// </summary>
    private float mTotalPercent = 0;

    /// <summary>
    /// Rebuilt on each GetRandomShip call: the highest owned ship comes first, then every lower id
    /// in descending order, owned or not.
    /// </summary>
    private List<BonusShipInfo> mSortedShipList = new List<BonusShipInfo>();
    /// <summary>
    /// The ships RandomShip picks from; cleared on each call, then filled, reweighted and trimmed
    /// by the steps of GetRandomShip.
    /// </summary>
    private List<BonusShipInfo> mOwnedShipList = new List<BonusShipInfo>();
    /// <summary>
    /// One entry per ship id in order, where 1 means unlocked; GetSortedOwnedShipList reads indexes
    /// 0 to 9, so the list needs at least ten entries.
    /// </summary>
    public List<int> mUnlockedShips = new List<int>();


    /// <summary>
    /// Keeps the caller's list itself rather than a copy, so later changes to that list are seen
    /// here.
    /// </summary>
    public RandomBonusManager(List<int> unlockedShips)
    {
        mUnlockedShips = unlockedShips;
    }

    /// <summary>
    /// Example with ships 1, 2 and 4 unlocked and currentShip 1: the sorted list is 4(110), 3(100),
    /// 2(100), 1(100). Ship 3's 100 is split over ships 2 and 1, giving 150 each, and ship 4 is
    /// appended at 110. Removing ship 1 leaves 2(150) and 4(110) with mTotalPercent 260. If no
    /// range matches the draw, -1 is cast to ShipType.
    /// </summary>
    public ShipType GetRandomShip(int currentShip)
    {
        mSortedShipList = GetSortedOwnedShipList();
        mOwnedShipList.Clear();
        float totalNotOwnedShipPercent = GetTotalNotOwnedShipPercent(ref mOwnedShipList);
        RecalculateOwnedShipsPercentage(ref mOwnedShipList, totalNotOwnedShipPercent, currentShip);
        RemoveCurrentShipPercent(ref mOwnedShipList, currentShip);
        ShipType ship =  (ShipType)RandomShip();
        return ship;
    }

    private List<BonusShipInfo> GetSortedOwnedShipList()
    {
        List<BonusShipInfo> ownedShips = new List<BonusShipInfo>();
        bool shipWin = true;
        int shipCount = 10;
        // Walks from id 10 down; ships above the highest unlocked one are skipped and never enter
        // any list.
        for (int i = shipCount; i >= 1; i--)
        {
            if (shipWin == true)
            {
                if (mUnlockedShips[i - 1] == 1)
                {
                    BonusShipInfo ship = new BonusShipInfo();
                    ship.id = i;
                    ship.percentBonus = GetShipPercentConfig(i - 1);
                    ship.isOwned = true;
                    ownedShips.Add(ship);
                    // Once the top owned ship is found, every lower id is added whether it is
                    // owned or not.
                    shipWin = false;
                }
            }
            else
            {
                BonusShipInfo ship = new BonusShipInfo();
                ship.id = i;
                ship.percentBonus = GetShipPercentConfig(i - 1);
                ship.isOwned = mUnlockedShips[i - 1] == 1;
                ownedShips.Add(ship);

            }
        }
        return ownedShips;
    }

    private float GetShipPercentConfig(int shipIndex)
    {
        return randomShipPercentages[shipIndex];
    }

    private float GetTotalNotOwnedShipPercent(ref List<BonusShipInfo> ownedShipList)
    {
        float totalPercent = 0;
        for (int i = 1, total = mSortedShipList.Count; i <= total; i++)
        {
            if (mSortedShipList[i - 1].isOwned == false)
            {
                totalPercent += mSortedShipList[i - 1].percentBonus;
            }
            else
            {
                // Position 1 holds the highest owned ship; it is left out here and appended after
                // reweighting, so it keeps only its base weight.
                if (i != 1)
                {
                    ownedShipList.Add(mSortedShipList[i - 1]);
                }
            }
        }

        return totalPercent;
    }

    private void RecalculateOwnedShipsPercentage(ref List<BonusShipInfo> ownedShipList, float totalNotOwnedShipPercent, int currentShip)
    {
        for (int i = 0; i < ownedShipList.Count; i++)
        {
            // Each owned ship below the top gets an equal share of the unowned weight; when there
            // are no such ships the loop does nothing and that weight is not carried over.
            ownedShipList[i].percentBonus = ownedShipList[i].percentBonus + (totalNotOwnedShipPercent / ownedShipList.Count);
        }
        // Appending the top owned ship last puts its cumulative range at the end for RandomShip.
        ownedShipList.Add(mSortedShipList[0]);
    }

    private void RemoveCurrentShipPercent(ref List<BonusShipInfo> ownedShipList, int currentShip)
    {
        int removeShipIndex = -1;
        mTotalPercent = 0;
        for (int i = 0; i < ownedShipList.Count; i++)
        {
            if (ownedShipList[i].id == currentShip)
            {
                removeShipIndex = i;
            }
            else
            {
                // mTotalPercent is reset at the start of each call, so it holds only this call's sum.
                mTotalPercent += ownedShipList[i].percentBonus;
            }
        }

        if (removeShipIndex != -1)
        {
            // If currentShip is not in the list, nothing is removed and every entry counts toward
            // the total.
            ownedShipList.RemoveAt(removeShipIndex);
        }
    }

    /// <summary>
    /// Sums the weights of the entries before index, so index 0 gives 0.
    /// </summary>
    private float GetTotalPercentFromStartToIndex(int index)
    {
        float total = 0;
        if (index != 0)
        {
            for (int i = 0; i < index; i++)
            {
                total += mOwnedShipList[i].percentBonus;
            }
        }
        return total;
    }

    private int RandomShip()
    {
        int randomValueShip = -1;
        // The float overload of Range includes both ends, so the draw lies in [1, mTotalPercent -
        // 1].
        float randomValue = UnityEngine.Random.Range(1f, mTotalPercent - 1);
        // Ranges include both ends, so a value on a shared boundary matches two entries; the later
        // one wins because the loop keeps overwriting.
        for (int i = 1; i <= mOwnedShipList.Count; i++)
        {
            if (randomValue >= GetTotalPercentFromStartToIndex(i - 1) && randomValue <= GetTotalPercentFromStartToIndex(i))
            {
                randomValueShip = mOwnedShipList[i - 1].id;
            }
        }

        return randomValueShip;
    }
}
