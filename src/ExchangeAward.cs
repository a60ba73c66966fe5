/*
 * Lets the player exchange an event currency balance (currentAcoin) for one of ten reward packs.
 * review sets the slot's sprite and collider from the balance and from whether the pack is already
 * taken. A click marks the pack as taken and grants the reward for `task`. exchange then subtracts
 * the cost, saves the result to PlayerPrefs "Dcoin", passes it to manager.reload and shows a done
 * dialog. currentAcoin is set from outside.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeAward : MonoBehaviour
{
    public Text AcoinExchange;
    public int acoinexchange;
    public int currentAcoin;
    public Sprite white;
    public Sprite black;
   public Image image;
    /// <summary>
    /// Disabling this collider is what stops OnMouseUpAsButton from firing.
    /// </summary>
    Collider2D clickCollider;
   public Manager manager;
    public int task;

    // Use this for initialization
    void Start()
    {

        image = gameObject.GetComponent<Image>();
        clickCollider = gameObject.GetComponent<Collider2D>();
        AcoinExchange.text = acoinexchange.ToString();

    }

    /// <summary>
    /// OnEnable runs before Start and again on every re-enable, so the cached components and cost
    /// label are ready whenever review is called.
    /// </summary>
    void OnEnable()
    {
        image = gameObject.GetComponent<Image>();
        clickCollider = gameObject.GetComponent<Collider2D>();
        AcoinExchange.text = acoinexchange.ToString();
    }

    public void exchange()
    {
        Debug.Log(currentAcoin);
        Debug.Log(acoinexchange);
        // No floor is applied here. The click relies on review having disabled the collider when
        // the balance is below the cost, and currentAcoin itself is left unchanged.
        int newAcoin = currentAcoin - acoinexchange;
        PlayerPrefs.SetInt("Dcoin", newAcoin);

        Debug.Log(newAcoin);
        manager.reload(newAcoin);


        DialogConfirm.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_done), null, null);
    }

    public void review()
    {
        // The taken flag is keyed by cost, so a cost of 50 uses "PackEventD50", and slots with
        // equal costs share one flag.
        if (PlayerPrefs.GetInt("PackEventD" + acoinexchange, 0) == 0)
        {
            if (currentAcoin < acoinexchange)
            {
                image.sprite = black;
                clickCollider.enabled = false;
            }
            else
            {
                image.sprite = white;
                clickCollider.enabled = true;
            }
        }
        else
        {
            image.sprite = black;
            clickCollider.enabled = false;
        }
    }

    public void OnMouseUpAsButton()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        #region apply

        // The flag is written before the switch. A task outside 1 to 10 still marks the pack taken
        // but skips exchange, so nothing is deducted.
        PlayerPrefs.SetInt("PackEventD" + acoinexchange, 1);

        switch (task)
        {
            case 1:
                GoldInapp.Instance.UpdateGold(1000, CollectGold.Event);
                // Pre-increment plus assignment adds exactly one.
                ItemManager.numPower = ++ItemManager.numPower;

                ItemManager.Instance.UpdateNumPower(false);
                exchange();
                break;
            case 2:
                GoldInapp.Instance.UpdateCrystal(2, CollectCrystal.Event);

                ItemManager.numBoom = ItemManager.numBoom + 2;
                ItemManager.Instance.UpdateNumBoom(false);
                exchange();
                break;
            case 3:
                GoldInapp.Instance.UpdateGold(4000, CollectGold.Event);
                ItemManager.numShield = ItemManager.numShield + 3;
                ItemManager.Instance.UpdateNumShield(false);
                exchange();

                break;
            case 4:
                GoldInapp.Instance.UpdateCrystal(5, CollectCrystal.Event);
                ItemManager.numLife = ItemManager.numLife + 5;
                ItemManager.Instance.UpdateNumLife(false);

                exchange();

                break;
            case 5:
                GoldInapp.Instance.UpdateGold(10000, CollectGold.Event);
                GoldInapp.Instance.UpdateCrystal(10, CollectCrystal.Event);
                exchange();

                break;
            case 6:
                // Card values are only raised to a minimum: a stored 2 or more is left as it is.
                if (PlayerPrefs.GetInt("CardSheildTime",0) < 2)
                {
                    PlayerPrefs.SetInt("CardSheildTime",2);
                }
                exchange();
                break;

            case 7:
                GoldInapp.Instance.UpdateCrystal(30, CollectCrystal.Event);
                ItemManager.numBoom = ItemManager.numBoom + 10;
                ItemManager.Instance.UpdateNumBoom(false);
                exchange();
                break;

            case 8:
                GoldInapp.Instance.UpdateGold(50000, CollectGold.Event);
                GoldInapp.Instance.UpdateCrystal(50, CollectCrystal.Event);
                exchange();
                break;

            case 9:
                // Likewise, this only raises CardBombDamage to 4 and never lowers it.
                if (PlayerPrefs.GetInt("CardBombDamage",0)<4)
                {
                    PlayerPrefs.SetInt("CardBombDamage",4);
                }
                GoldInapp.Instance.UpdateCrystal(100, CollectCrystal.Event);
                exchange();
                break;
            case 10:
                // Tasks 6 and 10 grant no gold or crystals, only their PlayerPrefs value.
                PlayerPrefs.SetInt("Skin52",1);
                exchange();
                break;

        }

        #endregion

    }
}
