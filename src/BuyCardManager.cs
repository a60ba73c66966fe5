/*
 * Shows one offer for a card level and sells it for gold, crystal or an in-app purchase. The owned
 * level of a card is stored in PlayerPrefs under idCard, and the offer counts as owned once that
 * value reaches typeCard. Start sets up the view from that value. For gold and crystal offers it
 * also totals the player's stars into coutStar, which the click handler later checks against
 * requireStar. Every successful purchase ends in CardBought, which saves the new level and asks
 * CardManager to repaint its card icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCardManager : MonoBehaviour
{
    /// <summary>
    /// 0 pays with gold, 1 with crystal and 2 through the in-app store; any other value makes a
    /// click do nothing after the click sound.
    /// </summary>
    public int typeBuy;
    public int cost;
    public int requireStar;
    public Text txtRequire;

    public GameObject txtHaveThis;
    public GameObject sameThis;
    public int typeCard;
    public string idCard;
    public string skuInapp;
    public string costInapp;
    public SoundFollow sound;
    /// <summary>
    /// Star total computed in Start; it stays 0 for in-app offers and for display-only instances.
    /// </summary>
    int coutStar = 0;
    /// <summary>
    /// When set, the object only shows whether the card level is owned and never hides itself.
    /// </summary>
    public bool notBuy;

    void Start()
    {
        if (notBuy)
        {
            if (PlayerPrefs.GetInt(idCard) >= typeCard)
            {
                sameThis.SetActive(false);
                txtHaveThis.SetActive(true);
            }
            else
            {
                sameThis.SetActive(true);
                txtHaveThis.SetActive(false);
            }
        }
        else
        {
            // When the level is owned, the buy button hides itself and the owned label takes its
            // place.
            if (PlayerPrefs.GetInt(idCard) >= typeCard)
            {
                this.gameObject.SetActive(false);
                txtHaveThis.SetActive(true);
                if (txtRequire != null)
                    txtRequire.gameObject.SetActive(false);
            }
            else
            {
                if (typeBuy == 2)
                {
                    // Falls back to the fixed costInapp text while the store has no price for the
                    // SKU.
                    if (Singleton<InAppManager>.Instance.GetPrice(skuInapp) == null)
                        GetComponentInChildren<TextMesh>().text = costInapp;
                    else
                        GetComponentInChildren<TextMesh>().text = Singleton<InAppManager>.Instance.GetPrice(skuInapp);
                }
                else
                {
                    txtHaveThis.SetActive(false);
                    GetComponentInChildren<TextMesh>().text = cost + "";
                    // Sums stars over levels 1 to Level and counts an unrecorded level as 1, so
                    // Level 3 with PassCampaign1 = 3, PassCampaign2 = 2 and no PassCampaign3 gives
                    // 3 + 2 + 1 = 6.
                    for (int i = 1; i <= PlayerPrefs.GetInt("Level"); i++)
                    {
                        coutStar += PlayerPrefs.GetInt("PassCampaign" + i, 1);
                    }
                    if (coutStar < requireStar)
                    {
                        if (txtRequire != null)
                            txtRequire.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_require, requireStar);
                    }
                    else
                    {
                        if (txtRequire != null)
                            txtRequire.gameObject.SetActive(false);
                    }
                }
            }
        }
        
    }
    private void OnMouseUpAsButton()
    {
        // Ignores taps while any popup is stacked, so the button cannot act behind a dialog.
        if (PopupManager.Instance.popupStacks.Count > 0) return;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (typeBuy == 0)
        {
            // Compares against the star total computed in Start, not a fresh count.
            if (coutStar < requireStar)
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_require_star, requireStar));
            }
            else if (Singleton<GoldInapp>.Instance.CheckGold(cost))
            {
                Singleton<GoldInapp>.Instance.UpdateGold(-cost, SpendGold.Card);
                CardBought();
                Singleton<AnalysticManager>.Instance.UnlockCard(typeCard, idCard);
            }
            else
            {
                // When gold is short, the confirm dialog's callback opens the in-app dialog with
                // 0; the crystal branch passes 3 instead.
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                            () => SingletonPopup<DialogInapp>.Instance.Show(0, true));
            }
        }
        else if (typeBuy == 1)
        {
            if (coutStar < requireStar)
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_require_star, requireStar));
            }
            else if (Singleton<GoldInapp>.Instance.CheckCrystal(cost))
            {
                Singleton<GoldInapp>.Instance.UpdateCrystal(-cost, SpendCrystal.Card);
                CardBought();
                Singleton<AnalysticManager>.Instance.UnlockCard(typeCard, idCard);
            }
            else
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal),
                            () => SingletonPopup<DialogInapp>.Instance.Show(3, true));
            }
        }
        else if (typeBuy == 2)
        {
            // Card purchases pass 100 as the product index, and the callback unlocks the card only
            // when the store reports success.
            Singleton<InAppManager>.Instance.PurchaseProduct(skuInapp, 100, IapStatus.Card, (shop) =>
            {
                if (shop.success)
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done) + "!");
                    CardBought();
                    Singleton<AnalysticManager>.Instance.UnlockCard(typeCard, idCard);
                }
                else
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
                }
            });
        }
    }
    void CardBought()
    {
        // Writes this offer's level as the card's owned level; the buy button is only visible
        // while the stored level is below typeCard.
        PlayerPrefs.SetInt(idCard, typeCard);
        this.gameObject.SetActive(false);
        txtHaveThis.SetActive(true);
        if (txtRequire != null)
            txtRequire.gameObject.SetActive(false);
        sameThis.SetActive(false);
        // Lets the card screen redraw its icon colours from the newly saved level.
        Singleton<CardManager>.Instance.UpdateColor();
    }
}
