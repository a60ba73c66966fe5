/*
 * Runs an in-game shop where gold buys consumable items and spaceships, with each count shown on a
 * TextMesh label as "X" followed by the amount. Start hooks one handler to each button's
 * OnClickButton event and fills the labels once. Every handler follows the same order: check the
 * balance with GoldInapp.CheckGold, subtract the price through UpdateGold with a negative amount,
 * raise the stored count, then redraw all labels. Power, super, life, bomb and shield counts live
 * in ItemManager's static fields and are passed on through its UpdateNum methods. Spaceship counts
 * live only in the PlayerPrefs keys NumSpaceship2 to NumSpaceship7.
 */
using UnityEngine;

public class ItemController : MonoBehaviour {
    /// <summary>
    /// Count labels; each pairs with the button and price constant of the matching name.
    /// </summary>
    public TextMesh power;
    public TextMesh super;
    public TextMesh heath;
    public TextMesh boom;
    public TextMesh shied;
    public TextMesh spaceShip2;
    public TextMesh spaceShip3;
    public TextMesh spaceShip4;
    public TextMesh spaceShip5;
    public TextMesh spaceShip6;
    public TextMesh spaceShip7;

    public EventClickButton btnPower;
    public EventClickButton btnSuper;
    public EventClickButton btnHeath;
    public EventClickButton btnBoom;
    public EventClickButton btnShied;
    public EventClickButton btnSpaceship2;
    public EventClickButton btnSpaceship3;
    public EventClickButton btnSpaceship4;
    public EventClickButton btnSpaceship5;
    public EventClickButton btnSpaceship6;
    public EventClickButton btnSpaceship7;


    /// <summary>
    /// Gold price for one unit; handlers pass the negated value to UpdateGold, so the 1000 for
    /// power becomes a change of -1000.
    /// </summary>
    const int goldPower = 1000;
    const int goldSuper = 2000;
    const int goldHeath = 5000;
    const int goldBoom = 4000;
    const int goldShied = 3000;
    const int goldSpaceship2 = 500;
    const int goldSpaceship3 = 1000;
    const int goldSpaceship4 = 1500;
    const int goldSpaceship5 = 2000;
    const int goldSpaceship6 = 3000;
    const int goldSpaceship7 = 4000;
    // Use this for initialization
    void Start () {
        // Every button reference must be assigned in the scene, because a missing one throws here
        // and stops Start before the remaining subscriptions and the first label update.
        btnPower.OnClickButton += HandClickPower;
        btnSuper.OnClickButton += HandClickSuper;
        btnHeath.OnClickButton += HandClickHeath;
        btnBoom.OnClickButton += HandClickBoom;
        btnShied.OnClickButton += HandClickShied;
        btnSpaceship2.OnClickButton += HandClickSpaceship2;
        btnSpaceship3.OnClickButton += HandClickSpaceship3;
        btnSpaceship4.OnClickButton += HandClickSpaceship4;
        btnSpaceship5.OnClickButton += HandClickSpaceship5;
        btnSpaceship6.OnClickButton += HandClickSpaceship6;
        btnSpaceship7.OnClickButton += HandClickSpaceship7;

        UpdateTextItem();
    }

    /// <summary>
    /// Redraws all eleven labels from their stores; spaceship labels read PlayerPrefs with a
    /// default of 0, so a ship never bought shows X0.
    /// </summary>
    void UpdateTextItem()
    {
        power.text = "X" + ItemManager.numPower;
        super.text = "X" + ItemManager.numSuper;
        heath.text = "X" + ItemManager.numLife;
        boom.text = "X" + ItemManager.numBoom;
        shied.text = "X" + ItemManager.numShield;
        spaceShip2.text = "X" + PlayerPrefs.GetInt("NumSpaceship2", 0);
        spaceShip3.text = "X" + PlayerPrefs.GetInt("NumSpaceship3", 0);
        spaceShip4.text = "X" + PlayerPrefs.GetInt("NumSpaceship4", 0);
        spaceShip5.text = "X" + PlayerPrefs.GetInt("NumSpaceship5", 0);
        spaceShip6.text = "X" + PlayerPrefs.GetInt("NumSpaceship6", 0);
        spaceShip7.text = "X" + PlayerPrefs.GetInt("NumSpaceship7", 0);
    }
    void HandClickPower()
    {
        // Gold is charged and the count raised only when CheckGold approves the price; otherwise
        // the click has no effect.
        if (GoldInapp.Instance.CheckGold(goldPower))
        {
            GoldInapp.Instance.UpdateGold(-goldPower, SpendGold.ItemInGame);
            ItemManager.numPower++;
            ItemManager.Instance.UpdateNumPower(false);
            UpdateTextItem();
        }
    }

    void HandClickSuper()
    {
        if (GoldInapp.Instance.CheckGold(goldSuper))
        {
            GoldInapp.Instance.UpdateGold(-goldSuper, SpendGold.ItemInGame);
            ItemManager.numSuper++;
            ItemManager.Instance.UpdateNumSuper(false);
            UpdateTextItem();
        }
    }

    void HandClickHeath()
    {
        if (GoldInapp.Instance.CheckGold(goldHeath))
        {
            GoldInapp.Instance.UpdateGold(-goldHeath, SpendGold.ItemInGame);
            // numLife is the count behind the heath label, and at 5000 gold it is the highest
            // price in this shop.
            ItemManager.numLife ++;
            ItemManager.Instance.UpdateNumLife(false);
            UpdateTextItem();
        }
    }

    void HandClickBoom()
    {
        if (GoldInapp.Instance.CheckGold(goldBoom))
        {
            GoldInapp.Instance.UpdateGold(-goldBoom, SpendGold.ItemInGame);
            ItemManager.numBoom ++;
            ItemManager.Instance.UpdateNumBoom(false);
            UpdateTextItem();
        }
    }

    void HandClickShied()
    {
        if (GoldInapp.Instance.CheckGold(goldShied))
        {
            GoldInapp.Instance.UpdateGold(-goldShied, SpendGold.ItemInGame);
            ItemManager.numShield ++;
            ItemManager.Instance.UpdateNumShield(false);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship2()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship2))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship2, SpendGold.ItemInGame);
            // Reads, increments and writes back the saved count; for example a stored 3 becomes 4
            // after one purchase costing 500 gold.
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship3()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship3))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship3, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship4()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship4))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship4, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship5()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship5))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship5, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship6()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship6))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship6, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship7()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship7))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship7, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
            UpdateTextItem();
        }
    }
}
