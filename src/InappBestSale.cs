/*
 * Drives a best-sale purchase button. Start wires the click and localizes the button label. It
 * then shows the store prices for the sale and regular SKUs, falling back to the inspector strings
 * when the store returns none. ClickBuy buys skuSale with the given type under the BestSale
 * status. On failure it hides the best-sale popup and then shows a payment-failed dialog.
 */
using Localization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InappBestSale : MonoBehaviour
{
    public Button btnBuy;
   
    public string sku;     
    public string skuSale; 
    public int type;    

    public Text textTrue;   
    public Text textSale;  

    public string truePrice;
    public string salePrice;
		
    public InappBestSale()
    { }

    private void Start()
    {
        btnBuy.onClick.AddListener(() =>
        {
            ClickBuy();
        });
        btnBuy.GetComponentInChildren<Text>().text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_buy);

        // A null price means the store has no price for this SKU, so the fixed salePrice string is
        // shown instead.
        if(Singleton<InAppManager>.Instance.GetPrice(skuSale) == null)
        {
            textSale.text = salePrice;
        }
        else
        {
            textSale.text = Singleton<InAppManager>.Instance.GetPrice(skuSale);
        }

        // The same fallback applies to the regular price, using truePrice.
        if(Singleton<InAppManager>.Instance.GetPrice(sku) == null)
        {
            textTrue.text = truePrice;
        }
        else
        {
            textTrue.text = Singleton<InAppManager>.Instance.GetPrice(sku);
        }
    }

    public void ClickBuy()
    {
        Singleton<InAppManager>.Instance.PurchaseProduct(skuSale, type, IapStatus.BestSale, delegate(PurchaseCallBack shop)
        {
            if (shop.success)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("fb_num_items", type);
                dic.Add("fb_content_type", sku);
            }
            else
            {
                // The failure dialog opens only from the Hide callback, so it appears after the
                // sale popup has closed.
                SingletonPopup<UIBestSale>.Instance.Hide(() =>
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
                });
            }
        });
    }
}
