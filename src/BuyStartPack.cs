/*
 * Sells a one-time starter pack through the in-app store and shows whether it was bought. A saved
 * StartPack plus index value of 1 marks the pack as bought. Start picks the bought or buyable look
 * from that value and fills the price from the store, or from priceDefault when the store has
 * none.
 */
using UnityEngine;

public class BuyStartPack : MonoBehaviour
{
    public GameObject doneBuy;
    public GameObject activeBuy;

    public TextMesh txtPrice;
    public string priceDefault;
    public int index;
    public string sku;


    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("StartPack" + index, 0) == 1)
        {
            doneBuy.SetActive(true);
            activeBuy.SetActive(false);
        }
        else
        {
            doneBuy.SetActive(false);
            activeBuy.SetActive(true);
            // The collider is enabled only in this branch, so the pack is clickable only while
            // unbought.
            GetComponent<Collider2D>().enabled = true;
        }

        if (Singleton<InAppManager>.Instance.GetPrice(sku) == null)
        {
            txtPrice.text = priceDefault;
        }
        else
        {
            txtPrice.text = Singleton<InAppManager>.Instance.GetPrice(sku);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnMouseUpAsButton()
    {
        // A bought pack only shows a message and skips the purchase.
        if (PlayerPrefs.GetInt("StartPack" + index, 0) == 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("msg_have_got_this"));
            return;
        }
        Singleton<InAppManager>.Instance.PurchaseProduct(sku, index, IapStatus.StartPack, (shop) =>
        {
            // On success this callback only switches on the bought look; the StartPack flag is
            // read here, not written.
            if (shop.success)
            {
                doneBuy.SetActive(true);
                activeBuy.SetActive(false);
            }
            else
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
            }
        });
    }
}
