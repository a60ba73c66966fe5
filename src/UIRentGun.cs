/*
 * Popup that rents the current mini-rent ship from Rentmanager for crystals, for one hour or one
 * day. Start loads the id and both prices from Rentmanager.instance._current_minirent and shows
 * the matching avatar and name. Rent1h and Rent1d pick a price and a duration in seconds, then
 * call Button_Rent. Button_Rent checks the balance, asks for confirmation, spends the crystals and
 * calls Rentmanager.Action_Rent. When the balance is too low, the confirmation opens the in-app
 * store dialog instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRentGun : SingletonPopup<UIRentGun>
{
    public Full_RentPack[] _full_rentpack;
    public Button _btnClose;
    public Image _avatar;
    public Text _price1;
    public Text _price2;
    public Text _name;
    private int _crystal_rent_1h;
    private int _crystal_rent_1d;
    /// <summary>
    /// Price of the most recently tapped option. Button_Rent and its confirmation callback both
    /// read this field rather than taking a parameter.
    /// </summary>
    private int _current_crystal_rent;
    private int id;

    // Use this for initialization
    void Start()
    {
        _btnClose.onClick.AddListener(delegate {
            Hide();
        });
        id = Rentmanager.instance._current_minirent._id;
        // id is 1-based into _full_rentpack: id 1 picks the first entry.
        _avatar.sprite = _full_rentpack[id - 1]._avatar;
        _name.text = _full_rentpack[id - 1]._name;
        _crystal_rent_1d = Rentmanager.instance._current_minirent._price2;
        _price2.text = _crystal_rent_1d.ToString();
        _crystal_rent_1h = Rentmanager.instance._current_minirent._price1;
        _price1.text = _crystal_rent_1h.ToString();
    }

    public void Show()
    {
        Show(true, false, false);
    }
    public void Rent1h()
    {
        _current_crystal_rent = _crystal_rent_1h;
        // 3600 seconds is one hour; Rent1d passes 86400, one day.
        Button_Rent(3600);
    }
    public void Rent1d()
    {
        _current_crystal_rent = _crystal_rent_1d;
        Button_Rent(86400);
    }

    public void Button_Rent(int time)
    {
        if (Singleton<GoldInapp>.Instance.CheckCrystal(_current_crystal_rent))
        {
            ShowDialog("Are you sure you want to Rent this spaceship ?", delegate {
                // Crystals are subtracted only after confirmation, using the field's value at the
                // moment the dialog is confirmed.
                Singleton<GoldInapp>.Instance.UpdateCrystal(-_current_crystal_rent, SpendCrystal.Rent);
                Rentmanager.instance.Action_Rent(time);
            Firebase.Analytics.FirebaseAnalytics.LogEvent("RentGun", "parameter", 0);
            Hide(delegate {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_success));

        });
            });

            return;
        }
        else
        {
            ShowDialog(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), delegate {
                InApp();
            });
        }
    }
    public void ShowDialog(string mes, System.Action YesAction)
    {
        SingletonPopup<DialogConfirm>.Instance.Show(mes, YesAction);
    }

    public void InApp()
    {
        SingletonPopup<DialogInapp>.Instance.Show(3);
    }
}
