using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ship's limit or power panel on the Upgrade screen, with the gold and crystal texts it shows.
/// Its button buys the ship's next limit or power step at the price and level gate
/// IconPickUpgrade keeps for it (gold, or pieces for ship 10).
/// </summary>
public class UpgradeWP : MonoBehaviour
{
    public Text txtGold;
    public Text txtCrystal;
    /// <summary>
    /// The ship (1 to 10) and which of its steps the panel buys: power when true, else limit.
    /// </summary>
    public int ship;
    public bool power;
    /// <summary>
    /// The next step's price (empty at the last step) and the steps bought, e.g. "2/7".
    /// </summary>
    public Text txtCost;
    public Text txtStep;

    void Start()
    {
        UpdateTextCoin();
    }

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
    /// Reloads both texts from the saved totals after gold or crystals were spent, and the
    /// panel's price and steps.
    /// </summary>
    public void UpdateTextCoin()
    {
        txtGold.text = PlayerPrefs.GetInt("Gold", 0) + string.Empty;
        txtCrystal.text = PlayerPrefs.GetInt("TotalCrystal", 0) + string.Empty;
        int step = PlayerPrefs.GetInt(Key(), 0);
        int[] cost = IconPickUpgrade.Instance.GetCost(ship, power);
        txtCost.text = step < cost.Length ? cost[step] + string.Empty : string.Empty;
        txtStep.text = step + "/" + cost.Length;
    }

    /// <summary>
    /// "PowerUpShip" or "LimitPower" + ship: the steps bought, as PlayerController reads them.
    /// </summary>
    string Key()
    {
        return (power ? "PowerUpShip" : "LimitPower") + ship;
    }

    /// <summary>
    /// Buys the next step of an owned ship: the player Level must be above the step's gate and
    /// the price is paid in gold (pieces for ship 10). Nothing happens past the last step.
    /// </summary>
    public void ClickUpgrade()
    {
        if (IconPickUpgrade.Instance.CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        int step = PlayerPrefs.GetInt(Key(), 0);
        int[] cost = IconPickUpgrade.Instance.GetCost(ship, power);
        int[] condition = IconPickUpgrade.Instance.GetCondition(ship, power);
        if (PlayerPrefs.GetInt(GetSpaceShipPrefs(ship), 0) == 0 || step >= cost.Length)
        {
            return;
        }
        if (PlayerPrefs.GetInt("Level", 1) <= condition[step])
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, condition[step]));
            return;
        }
        if (ship == 10)
        {
            // Pieces come from chests; there is no shop for them.
            if (Singleton<ItemManager>.Instance.GetPiece() < cost[step])
            {
                return;
            }
            Singleton<ItemManager>.Instance.AddPiece(-cost[step]);
        }
        else if (Singleton<GoldInapp>.Instance.CheckGold(cost[step]))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-cost[step], SpendGold.Upgrade);
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                () => SingletonPopup<DialogInapp>.Instance.Show(0, true));
            return;
        }
        PlayerPrefs.SetInt(Key(), step + 1);
        if (power)
        {
            Singleton<AnalysticManager>.Instance.UpdateShipPower((ShipType)ship, step + 1);
        }
        else
        {
            Singleton<AnalysticManager>.Instance.UpdateShipLimit((ShipType)ship, step + 1);
        }
        AchivermentManager.timesUpgradeSpaceship++;
        Singleton<AchivermentManager>.Instance.UpdateData();
        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 16);
        IconPickUpgrade.Instance.SetLayoutUpgrade(ship - 1);
        IconPickUpgrade.Instance.UpdateCP();
        IconPickUpgrade.Instance.ShowFxUpgrade();
    }
}
