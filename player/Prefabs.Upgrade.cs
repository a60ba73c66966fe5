// Part of the prefab table (Prefabs.cs): the rent and LiveOps popups, each with a name and look
// per offer id (1-based, one per ship) and its buy buttons.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    static UIRentGun RentGun()
    {
        UIRentGun rent = Popup<UIRentGun>();
        rent._full_rentpack = Enumerable.Range(1, 10).Select(i => new Full_RentPack { _name = "Ship " + i, _avatar = Resources.Load<Sprite>("rentShip" + i) }).ToArray();
        Scenes.Child<Button>(rent, "btnRent1h").onClick.AddPersistentListener(rent, "Rent1h");
        Scenes.Child<Button>(rent, "btnRent1d").onClick.AddPersistentListener(rent, "Rent1d");
        return rent;
    }

    static UILiveOps LiveOps()
    {
        UILiveOps liveOps = Popup<UILiveOps>();
        liveOps.listLiveOps = Enumerable.Range(1, 10).Select(i => new FullLiveOps { _name = "Ship " + i, _avatar = Resources.Load<Sprite>("liveOps" + i) }).ToArray();
        Scenes.Child<Button>(liveOps, "btnBuy").onClick.AddPersistentListener(liveOps, "BuyLiveOps");
        return liveOps;
    }

    /// <summary>The last wave of the ship trial (level 0): a boss as strong as level 1's.</summary>
    static void TrialBoss(GameObject go)
    {
        BossWave(go, 150f, true);
    }
}
