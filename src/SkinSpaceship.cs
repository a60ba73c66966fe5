using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skin's button in a ship's skin panel (IconPickUpgrade.skin1 ... skin7). Skin 0 is the
/// ship's own look. A skin not owned ("Skin" + ship + skin is 0) is bought with crystals; an owned
/// one is worn: "SkinActive" + ship and ItemManager's indexSkinSpaceship for the ship.
/// </summary>
public class SkinSpaceship : MonoBehaviour
{
    public int ship;
    public int skin;
    public int cost;
    /// <summary>
    /// The price while the skin is not owned, then empty.
    /// </summary>
    public Text txtCost;
    /// <summary>
    /// Shown on the skin the ship wears.
    /// </summary>
    public GameObject objSelect;

    void OnEnable()
    {
        UpdateState();
    }

    void UpdateState()
    {
        txtCost.text = Owned() ? string.Empty : cost + string.Empty;
        objSelect.SetActive(PlayerPrefs.GetInt("SkinActive" + ship, 0) == skin);
    }

    bool Owned()
    {
        return skin == 0 || PlayerPrefs.GetInt("Skin" + ship + skin, 0) == 1;
    }

    public void ClickSkin()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (!Owned())
        {
            if (!Singleton<GoldInapp>.Instance.CheckCrystal(cost))
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal),
                    () => SingletonPopup<DialogInapp>.Instance.Show(3, true));
                return;
            }
            Singleton<GoldInapp>.Instance.UpdateCrystal(-cost, SpendCrystal.Skin);
            PlayerPrefs.SetInt("Skin" + ship + skin, 1);
            Singleton<AnalysticManager>.Instance.BuySkin((ShipType)ship, skin);
            Singleton<IconPickUpgrade>.Instance.UpdateCP();
        }
        PlayerPrefs.SetInt("SkinActive" + ship, skin);
        switch (ship)
        {
            case 1: ItemManager.indexSkinSpaceship1 = skin; break;
            case 2: ItemManager.indexSkinSpaceship2 = skin; break;
            case 3: ItemManager.indexSkinSpaceship3 = skin; break;
            case 4: ItemManager.indexSkinSpaceship4 = skin; break;
            case 5: ItemManager.indexSkinSpaceship5 = skin; break;
            case 7: ItemManager.indexSkinSpaceship7 = skin; break;
        }
        foreach (SkinSpaceship item in transform.parent.GetComponentsInChildren<SkinSpaceship>())
        {
            item.UpdateState();
        }
    }
}
