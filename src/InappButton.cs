/*
 * Drives one store pack button. On Start it hides packs that were already bought and toggles the
 * bonus marker from saved doubling flags. It also fills the price labels from InAppManager,
 * switching to a sale price and sale artwork when the saved sale id matches this pack. The coin
 * field serves as the pack identifier throughout: it selects the branches in Start, is sent with
 * PurchaseProduct and picks the success action in ClickBuy. Start may rewrite sku to its sale
 * variant, so a later click buys whatever sku holds at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Localization;

public class InappButton : MonoBehaviour
{
    /// <summary>
    /// Store product id; Start appends "sale" to it while a sale applies to this pack, and ClickBuy
    /// reads it again at purchase time.
    /// </summary>
    public string sku;
    /// <summary>
    /// Pack identifier rather than an amount shown to the player: 20, 23, 31 to 36 and the listed
    /// values from 2000 up each select their own branch, and the value is also passed with every
    /// purchase request.
    /// </summary>
    public int coin;
    Vector3 saveScale;
    /// <summary>
    /// Fallback regular price text, used when the store returns no price for sku.
    /// </summary>
    public string priceText;
    public Text coinText;
    /// <summary>
    /// Fallback sale price text, used when the store returns no price for the sale sku.
    /// </summary>
    public string priceSale;
    public GameObject saleactive;
    /// <summary>
    /// Marker shown when the pack's doubling flag is set, and also turned on just before a bought
    /// one-time pack is hidden.
    /// </summary>
    public GameObject gobPlus;
    public Text txtSale;
    public Sprite sprSale;
    public Image bgPack1;
    public Image bgPack2;
    void Start()
    {


        // Packs 20 and 23 are one-time purchases: once their PlayerPrefs flag is 1 the button
        // deactivates itself and Start returns early, so no price lookup or sale check runs for
        // them.
        if (coin == 20 && PlayerPrefs.GetInt("RemoveAdsNew") == 1)
        {
            gobPlus.SetActive(true);
            coinText.text = string.Empty;
            this.gameObject.SetActive(false);
            return;
        }
        else if (coin == 23 && PlayerPrefs.GetInt("x2Gold") == 1)
        {
            gobPlus.SetActive(true);
            coinText.text = string.Empty;
            this.gameObject.SetActive(false);
            return;
        }

        // Packs 31 to 36 share the single x2Crystal flag, so they all show or hide the marker
        // together.
        if (coin > 30 && coin < 37)
        {
            if (PlayerPrefs.GetInt("x2Crystal", 0) == 1)
            {
                gobPlus.SetActive(true);
            }
            else
            {
                gobPlus.SetActive(false);
            }
        }

        // Each large pack maps to its own flag, from x2Inapp1 for 2000 up to x2Inapp6 for 200000;
        // any other value of 1000 or more leaves gobPlus as the scene set it.
        if (coin >= 1000)
        {
            if (coin == 2000)
            {
                if (PlayerPrefs.GetInt("x2Inapp1", 0) == 1)
                {
                    gobPlus.SetActive(true);
                }
                else
                {
                    gobPlus.SetActive(false);
                }

            }
            else if (coin == 7000)
            {
                if (PlayerPrefs.GetInt("x2Inapp2", 0) == 1)
                {
                    gobPlus.SetActive(true);
                }
                else
                {
                    gobPlus.SetActive(false);
                }

            }
            else if (coin == 13000)
            {
                if (PlayerPrefs.GetInt("x2Inapp3", 0) == 1)
                {
                    gobPlus.SetActive(true);
                }
                else
                {
                    gobPlus.SetActive(false);
                }
            }
            else if (coin == 30000)
            {
                if (PlayerPrefs.GetInt("x2Inapp4", 0) == 1)
                {
                    gobPlus.SetActive(true);
                }
                else
                {
                    gobPlus.SetActive(false);
                }
            }
            else if (coin == 70000)
            {
                if (PlayerPrefs.GetInt("x2Inapp5", 0) == 1)
                {
                    gobPlus.SetActive(true);
                }
                else
                {
                    gobPlus.SetActive(false);
                }
            }
            else if (coin == 200000)
            {
                if (PlayerPrefs.GetInt("x2Inapp6", 0) == 1)
                {
                    gobPlus.SetActive(true);
                }
                else
                {
                    gobPlus.SetActive(false);
                }
            }
        }

        saveScale = this.transform.localScale;
        int coinId = coin;
        // The sale id is the pack id minus 6, with pack 23 treated as 16; for example pack 23
        // matches ItemSale 10 and pack 20 matches ItemSale 14.
        coinId = coinId == 23 ? 16 : coinId;

        // The saleactive null check keeps a pack without a sale badge on the regular price path
        // even when its id matches.
        if (PlayerPrefs.GetInt("ItemSale") == coinId - 6 && saleactive != null)
        {
            string nameSku = string.Empty;
            nameSku = sku;
            saleactive.SetActive(true);
            // While on sale, txtSale gets the regular price, with the store value first and
            // priceText as the fallback.
            if (InAppManager.Instance.GetPrice(sku) != null)
            {
                txtSale.text = InAppManager.Instance.GetPrice(sku);
            }
            else
            {
                txtSale.text = priceText;
            }
            sku = nameSku;

            // From here sku names the sale product, both for the price lookup below and for any
            // purchase ClickBuy makes later; Start runs once per component, so the suffix is added
            // once.
            sku = sku + "sale";
            if (InAppManager.Instance.GetPrice(sku) == null)
            {
                coinText.text = priceSale;
            }
            else
            {
                coinText.text = InAppManager.Instance.GetPrice(sku);
            }

            // Both background images are optional, and each one that is assigned switches to the
            // sale sprite.
            if (bgPack1 != null)
            {
                bgPack1.sprite = sprSale;
            }

            if (bgPack2 != null)
            {
                bgPack2.sprite = sprSale;
            }
        }
        else
        {
            // Without a sale, coinText shows the store price for sku, or priceText when the store
            // returns null.
            if (InAppManager.Instance.GetPrice(sku) == null)
            {
                coinText.text = priceText;
            }
            else
            {
                coinText.text = InAppManager.Instance.GetPrice(sku);
            }
        }
    }

    /// <summary>
    /// Unity calls this when a mouse press and release both land on this object's collider, so
    /// tapping the button starts the same purchase as ClickBuy.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        ClickBuy();
    }

    #region BuyItem




    /// <summary>
    /// Buys sku and, for index 1 only, grants 10 power items on success and pushes the new count
    /// through UpdateNumPower; any other index does nothing.
    /// </summary>
    void BuyItem(int index)
    {
        switch (index)
        {
            case 1:
                InAppManager.Instance.PurchaseProduct(sku, coin, IapStatus.BuyItem, (shop) =>
                {
                    if (shop.success == true)
                    {
                        ItemManager.numPower += 10;
                        ItemManager.Instance.UpdateNumPower(false);
                    }
                    else
                    {
                        SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), null, null);

                    }
                });
                break;
        }
    }

    #endregion


    /// <summary>
    /// Plays the click sound and requests a purchase of the current sku; every reaction to the
    /// result happens inside the callback.
    /// </summary>
    public void ClickBuy()
    {

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        InAppManager.Instance.PurchaseProduct(sku, coin, IapStatus.BuyItem, (shop) =>
        {
            Debug.Log("+++ <ClickBuy>m__1(PurchaseCallBack) : Void");

            // The callback runs on success and on failure alike, so an enclosing sale dialog
            // closes in both cases; the parent lookup decides whether to close, but the singleton
            // instance is what gets hidden.
            DialogSaleItem dialogSaleItem = this.GetComponentInParent<DialogSaleItem>();

            if (dialogSaleItem != null)
            {
                SingletonPopup<DialogSaleItem>.Instance.Hide();
            }

            if (shop.success == true)
            {
                Debug.Log("+++ <ClickBuy>m__1(PurchaseCallBack) : Void:Success");
                // Only packs 20 and 23 change the button here, matching the hidden state Start
                // restores from their flags on later loads; the other listed ids, including the
                // large packs handled in default, make no change in this method.
                switch (coin)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                    case 12:
                        break;
                    case 13:
                        break;
                    case 14:
                        break;
                    case 15:
                        break;
                    case 16:
                        break;
                    case 17:
                        break;
                    case 18:
                        break;
                    case 20:
                        gobPlus.SetActive(true);
                        coinText.text = string.Empty;
                        this.gameObject.SetActive(false);
                        break;
                    case 21:
                        break;
                    case 22:
                        break;
                    case 23:
                        gobPlus.SetActive(true);
                        coinText.text = string.Empty;
                        this.gameObject.SetActive(false);
                        break;

                    case 31:
                        break;
                    case 32:
                        break;

                    case 33:
                        break;
                    case 34:
                        break;
                    case 35:
                        break;
                    case 36:
                        break;
                    case 50:
                        break;
                    case 51:
                        break;

                    case 52:
                        break;

                    case 53:
                        break;
                    case 54:
                        break;
                    default:
                        if (coin == 2000 && PlayerPrefs.GetInt("x2Inapp1", 0) == 1)
                        {
                        }
                        else if (coin == 7000 && PlayerPrefs.GetInt("x2Inapp2", 0) == 1)
                        {
                        }
                        else if (coin == 13000 && PlayerPrefs.GetInt("x2Inapp3", 0) == 1)
                        {
                        }
                        else if (coin == 30000 && PlayerPrefs.GetInt("x2Inapp4", 0) == 1)
                        {
                        }
                        else if (coin == 70000 && PlayerPrefs.GetInt("x2Inapp5", 0) == 1)
                        {
                        }
                        else if (coin == 200000 && PlayerPrefs.GetInt("x2Inapp6", 0) == 1)
                        {
                        }
                        else
                        {
                            Debug.Log("nothing");
                        }
                        break;
                }

            }
            else
            {
                // When success is false, the localized payment failure message is shown with no
                // follow-up callbacks.
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), null, null);

            }
        });
    }
}
