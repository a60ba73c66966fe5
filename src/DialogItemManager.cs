/*
 * Item picker dialog. On enable it shows the player's count of each item, with high VIP levels
 * showing Unlimit instead, and resets the ship choice to 0. On disable, unless the static check
 * flag is true, it resets every item image and adds one to the stored count for the chosen ship.
 * For each item still flagged active, it also clears the flag, adds one back to that item's count
 * and calls the matching ItemManager update.
 */
using UnityEngine;
using Localization;

public class DialogItemManager : MonoBehaviour
{
    public SpriteRenderer life, powerUp, superPower, boom, shied;
    public ImageChange spaceShip;

    /// <summary>
    /// The field is static and public so other code can set it. When it is true at disable,
    /// OnDisable returns before any reset or count change, and OnEnable clears it again.
    /// </summary>
    public static bool check;
    bool checkShow;

    private void OnEnable()
    {
        check = false;
        checkShow = true;
        UpdateValueItem();
    }

    private void UpdateValueItem()
    {
        // Each item has its own threshold: vip above 6 shows boom as Unlimit, above 7 shield,
        // above 8 super power and above 9 life. Power-up always shows its count.
        if (ItemManager.vip > 6)
        {
            boom.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            boom.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numBoom.ToString();
        }

        if (ItemManager.vip > 7)
        {
            shied.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            shied.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numShield.ToString();
        }

        if (ItemManager.vip > 8)
        {
            superPower.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            superPower.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numSuper.ToString();
        }

        if (ItemManager.vip > 9)
        {
            life.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            life.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numLife.ToString();
        }

        powerUp.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numPower.ToString();

        spaceShip.ChangeImage(0);
        spaceShip.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        ItemManager.startShip = 0;
    }

    private void OnDisable()
    {
        checkShow = false;

        if (check)
        {
            return;
        }

        life.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        powerUp.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        superPower.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        boom.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        shied.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        spaceShip.ChangeImage(0);
        spaceShip.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);

        // The key is NumSpaceship followed by 1 + startShip, so a startShip of 0 adds one to
        // NumSpaceship1. startShip is then reset to 0.
        PlayerPrefs.SetInt("NumSpaceship" + (1 + ItemManager.startShip), PlayerPrefs.GetInt("NumSpaceship" + (1 + ItemManager.startShip)) + 1);
        ItemManager.startShip = 0;

        // Each active item has its flag cleared and its count raised by one before its UpdateNum
        // call with false, so that call sees the new count.
        if (ItemManager.life)
        {
            ItemManager.life = false;
            ItemManager.numLife = ItemManager.numLife + 1;
            Singleton<ItemManager>.Instance.UpdateNumLife(false);
        }

        if (ItemManager.powerUp)
        {
            ItemManager.powerUp = false;
            ItemManager.numPower = ItemManager.numPower + 1;
            Singleton<ItemManager>.Instance.UpdateNumPower(false);
        }

        if (ItemManager.superPower)
        {
            ItemManager.superPower = false;
            ItemManager.numSuper = ItemManager.numSuper + 1;
            Singleton<ItemManager>.Instance.UpdateNumSuper(false);
        }

        if (ItemManager.activeBoom)
        {
            ItemManager.activeBoom = false;
            ItemManager.numBoom = ItemManager.numBoom + 1;
            Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        }

        if (ItemManager.activeInvi)
        {
            ItemManager.activeInvi = false;
            ItemManager.numShield = ItemManager.numShield + 1;
            Singleton<ItemManager>.Instance.UpdateNumShield(false);
        }
    }
}
