/*
 * Configures a purchase button for one sale offer and handles its click. Start reads the saved
 * "ItemSale" value to decide whether this offer's type is currently on sale. It then fills the two
 * price labels from store prices, using the inspector strings when the store has none. Types 11
 * and 13 are not bought through the store: they set local doubling flags and close the sale
 * dialog. Other types go to ClickBuy, which purchases whatever sku holds after Start, including
 * any "sale" suffix Start appended.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;
using Localization;

public class InappSaleController : MonoBehaviour {

    public Button btnBuy;
    public string sku;
    /// <summary>
    /// Offer id compared with the saved "ItemSale" value; 11 and 13 set flags instead of making a
    /// store purchase.
    /// </summary>
    public int type;

    public Text textTrue;
    public Text textSale;

    /// <summary>
    /// Fallback label strings used when the store returns no price for the matching sku.
    /// </summary>
    public string truePrice, salePrice;

    public GameObject lineSale;

	private void Start () {
        btnBuy.onClick.AddListener(() => ClickBuySale());
        btnBuy.GetComponentInChildren<Text>().text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_buy);
        // Branch taken only when the saved sale id equals this offer's type; a missing key reads
        // as 0.
        if (PlayerPrefs.GetInt("ItemSale") == type)
        {
            if(type == 11 || type== 13)
            {

                lineSale.SetActive(false);
                if (type == 11)
                {
                    // These flags are set as soon as the offer is shown on sale, without any
                    // click.
                    PlayerPrefs.SetInt("x2Inapp1", 1);
                    PlayerPrefs.SetInt("x2Inapp2", 1);
                    PlayerPrefs.SetInt("x2Inapp3", 1);
                    PlayerPrefs.SetInt("x2Inapp4", 1);
                    PlayerPrefs.SetInt("x2Inapp5", 1);
                    PlayerPrefs.SetInt("x2Inapp6", 1);
                } else if(type == 13)
                {
                    PlayerPrefs.SetInt("x2Crystal", 1);
                }
            } else
            {
                string keySale = string.Empty;
                keySale = sku;
                lineSale.SetActive(true);
                // textSale
                if (InAppManager.Instance.GetPrice(sku) == null)
                {
                    textSale.text = truePrice;
                }
                else
                {
                    textSale.text = InAppManager.Instance.GetPrice(sku);
                }
                sku = keySale;
                //textTrue
                sku = sku + "sale";
                if (InAppManager.Instance.GetPrice(sku) == null)
                {
                    textTrue.text = salePrice;
                }
                else
                {
                    textTrue.text = InAppManager.Instance.GetPrice(sku);
                }
            }
           
        }
        else
        {
            if(type == 11 || type == 13)
            {
                lineSale.SetActive(false);
            }
            else
            {
               
                lineSale.SetActive(false);
                // Off sale, only the regular price shows, falling back to truePrice.
                textSale.text = string.Empty;
                if (InAppManager.Instance.GetPrice(sku) == null)
                {
                    textTrue.text = truePrice;
                }
                else
                {
                    textTrue.text = InAppManager.Instance.GetPrice(sku);
                }
            }
            
        }
    }

    public void ClickBuySale()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if(type == 11)
        {
            PlayerPrefs.SetInt("x2Inapp1", 1);
            PlayerPrefs.SetInt("x2Inapp2", 1);
            PlayerPrefs.SetInt("x2Inapp3", 1);
            PlayerPrefs.SetInt("x2Inapp4", 1);
            PlayerPrefs.SetInt("x2Inapp5", 1);
            PlayerPrefs.SetInt("x2Inapp6", 1);
            SingletonPopup<DialogSaleItem>.Instance.Hide();
        } else if(type == 13)
        {
            PlayerPrefs.SetInt("x2Crystal", 1);
            SingletonPopup<DialogSaleItem>.Instance.Hide();
        } else
        {
            ClickBuy();
        }
    }
    public void ClickBuy()
    {
        InAppManager.Instance.PurchaseProduct(sku, type, IapStatus.SaleItem, shop =>
        {
            if (shop.success)
            {
                var parameters = new Dictionary<string, object>();
                parameters["fb_num_items"] = type;
                parameters["fb_content_type"] = sku;
            }
            else
            {
                // The failure message is shown from Hide's callback, so it appears after the sale
                // dialog has closed.
                SingletonPopup<DialogSaleItem>.Instance.Hide(() =>
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail)
                    , null
                    , null);
                });
            }
        });
    }
}
