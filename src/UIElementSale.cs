/*
 * Shop entry that fills its price texts from InAppManager, falling back to the Inspector strings
 * when no store price is known. It shows a strike line only when the saved "ItemSale" value equals
 * its type. For the two double-reward types it writes no prices, and when active it sets the x2
 * PlayerPrefs flags.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UIElementSale : MonoBehaviour {
    public string sku;
    public int type;
    public Text textTrue;
    public Text textSale;
    public string truePrice, salePrice;
    public GameObject lineSale;
    void Start () {
	    // A missing "ItemSale" key reads as 0, so an entry whose type is 0 counts as on sale then.
	    if(PlayerPrefs.GetInt("ItemSale") == type)
        {
            if(type == (int)ItemSaleList.ONLY_2X_CHEST || type == (int)ItemSaleList.ONLY_2X_CRYSTAL)
            {
                lineSale.SetActive(false);
                if(type == (int)ItemSaleList.ONLY_2X_CHEST)
                {
                    PlayerPrefs.SetInt("x2Inapp1", 1);
                    PlayerPrefs.SetInt("x2Inapp2", 1);
                    PlayerPrefs.SetInt("x2Inapp3", 1);
                    PlayerPrefs.SetInt("x2Inapp4", 1);
                    PlayerPrefs.SetInt("x2Inapp5", 1);
                    PlayerPrefs.SetInt("x2Inapp6", 1);
                }
                else if(type == (int)ItemSaleList.ONLY_2X_CRYSTAL)
                {
                    PlayerPrefs.SetInt("x2Crystal", 1);
                }
            }                
            else
            {
                // The base sku's price goes into textSale and the sku with "sale" appended goes
                // into textTrue; for sku "gem1" the second lookup uses "gem1sale".
                string a = string.Empty;
                a = sku;
                lineSale.SetActive(true);
                if (InAppManager.Instance.GetPrice(sku) == null)
                {
                    textSale.text = truePrice;
                }
                else
                    textSale.text = InAppManager.Instance.GetPrice(sku);
                sku = a;
                // The sku field itself keeps this suffix after Start.
                sku = sku + "sale";
                if (InAppManager.Instance.GetPrice(sku) == null)
                {
                    textTrue.text = salePrice;
                }
                else
                textTrue.text = InAppManager.Instance.GetPrice(sku);
            }
        }
        else
        {
            if (type == (int)ItemSaleList.ONLY_2X_CHEST || type == (int)ItemSaleList.ONLY_2X_CRYSTAL)
            {
                lineSale.SetActive(false);                
            }
            else
            {
                lineSale.SetActive(false);
                // Without a sale only textTrue shows a price, taken from the base sku.
                textSale.text = string.Empty;

                if (InAppManager.Instance.GetPrice(sku) == null)
                {
                    textTrue.text = truePrice;
                }
                else
                    textTrue.text = InAppManager.Instance.GetPrice(sku);
            }            
        }
	}	
}
