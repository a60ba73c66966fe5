/*
 * Popup that sells the current LiveOps offer from Rentmanager for crystals. Start copies the
 * price, preference key and id from Rentmanager.instance.currentLiveOps and shows the matching
 * name and avatar. BuyLiveOps checks the crystal balance and asks for confirmation. On yes it
 * spends the crystals, records the purchase and hides. When the balance is too low, the
 * confirmation opens the in-app store dialog instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILiveOps : SingletonPopup<UILiveOps>
{
    public Text price;
    public Image avatar;
    public Text name;
    public Button btnClose;
    public FullLiveOps[] listLiveOps;
    private int _price;
    private string reference;
    private int id;
    // Use this for initialization
    void Start()
    {
        btnClose.onClick.AddListener(delegate {
            Hide();
        });
        _price = Rentmanager.instance.currentLiveOps.price;
        reference = Rentmanager.instance.currentLiveOps.reference;
        id = Rentmanager.instance.currentLiveOps.id;
        // id is 1-based: id 1 picks listLiveOps[0], so the array needs at least id entries.
        name.text = listLiveOps[id - 1]._name;
        avatar.sprite = listLiveOps[id - 1]._avatar;
    }
    public void BuyLiveOps()
    {
        if (Singleton<GoldInapp>.Instance.CheckCrystal(_price))
        {

            ShowDialog(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_rent_buy), delegate {
                Singleton<GoldInapp>.Instance.UpdateCrystal(-_price, SpendCrystal.LiveOps);
                // The purchase is remembered by storing 1 under the reference key taken from the
                // current offer.
                PlayerPrefs.SetInt(reference, 1);
                Firebase.Analytics.FirebaseAnalytics.LogEvent("LiveOps", "parameter", 0);
                GAMESTATE.hasLiveOps = 0;
                Hide(delegate {
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_success));

                });
            });
        }

        else
        {
            ShowDialog(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), delegate {
                InApp();
            });
        }
    }
    public void InApp()
    {
        SingletonPopup<DialogInapp>.Instance.Show(3);
    }
    public void ShowDialog(string mes, System.Action YesAction)
    {
        SingletonPopup<DialogConfirm>.Instance.Show(mes, YesAction);
    }
    public void Show()
    {
        Show(true, false, false);
    }

}
