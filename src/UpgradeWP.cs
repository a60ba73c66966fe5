using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ship's limit or power panel on the Upgrade screen, with the gold and crystal texts it shows.
/// </summary>
public class UpgradeWP : MonoBehaviour
{
    public Text txtGold;
    public Text txtCrystal;

    /// <summary>
    /// The PlayerPrefs key that marks ship 1 to 10 as owned: "SpaceShip" + ship, but
    /// "SpaceShipNew9" for ship 9 (see SwipPrefShip). InAppManager keeps the same rule.
    /// </summary>
    public static string GetSpaceShipPrefs(int ship)
    {
        string text = "SpaceShip" + ship;
        if (ship == 9)
        {
            text = "SpaceShipNew" + ship;
        }
        return text;
    }

    /// <summary>
    /// Reloads both texts from the saved totals after gold or crystals were spent.
    /// </summary>
    public void UpdateTextCoin()
    {
        txtGold.text = PlayerPrefs.GetInt("Gold", 0) + string.Empty;
        txtCrystal.text = PlayerPrefs.GetInt("TotalCrystal", 0) + string.Empty;
    }
}
