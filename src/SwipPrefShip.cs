using UnityEngine;

/// <summary>
/// Ship 9's ownership moved from the key "SpaceShip9" to the one UpgradeWP.GetSpaceShipPrefs(9)
/// gives ("SpaceShipNew9"). Once per save, flagged by "FirstSwipShip" (synced with the cloud save),
/// an ownership still under the old key is moved to the new one.
/// </summary>
public class SwipPrefShip
{
    public void CheckSwipShip()
    {
        if (PlayerPrefs.GetInt("FirstSwipShip", 0) == 1)
        {
            return;
        }
        if (PlayerPrefs.GetInt("SpaceShip9", 0) == 1)
        {
            PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(9), 1);
            PlayerPrefs.SetInt("SpaceShip9", 0);
        }
        PlayerPrefs.SetInt("FirstSwipShip", 1);
    }
}
