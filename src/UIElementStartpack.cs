/*
 * Start pack shop entry. The PlayerPrefs flag "StartPack" plus index chooses between the bought
 * and sale icons, and the price comes from the store or strPriceDefault. The buy button either
 * shows a notice for an owned pack or starts a purchase through InAppManager.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIElementStartpack : MonoBehaviour
{
    public Button btnBuy;
    public GameObject iconBuyed;
    public GameObject iconSale;
    public Text txtPrice;
    public int index;
    public string strPriceDefault;
    public string sku;

    void Start()
    {
        // Only the value 1 counts as bought, and an absent key reads as 0; for index 2 the key is
        // "StartPack2".
        if (PlayerPrefs.GetInt("StartPack" + index, 0) == 1)
        {
            iconBuyed.SetActive(true);
            iconSale.SetActive(false);
        }
        else
        {
            iconBuyed.SetActive(false);
            iconSale.SetActive(true);
        }

        if(InAppManager.Instance.GetPrice(sku) == null)
        {
            txtPrice.text = strPriceDefault;
        }
        else
            txtPrice.text = InAppManager.Instance.GetPrice(sku);

        btnBuy.onClick.AddListener(delegate {
            ClickBuyPack();
        });
    }

    private void ClickBuyPack()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);                

        if (PlayerPrefs.GetInt("StartPack" + index, 0) == 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("msg_"));
        }
        else
        {
            // The callback switches the icons directly; this method does not write the StartPack
            // flag.
            InAppManager.Instance.PurchaseProduct(sku, index, IapStatus.StartPack, delegate (PurchaseCallBack shop) {
                    if (shop.success == true)
                    {                        
                        iconBuyed.SetActive(true);
                        iconSale.SetActive(false);
                    }
                    else
                    {
                        // A failed purchase leaves the icons as they were and shows the payment
                        // failure message.
                        SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
                    }                
                }
            );
        }
    }
}
