/*
 * Lets the player claim the reward for one VIP tier once. The saved CollectVip plus vipIndex value
 * is the tier state: 0 and 1 show the claim label, 2 shows done, and the same value picks the
 * button image. A tap only acts in state 1. It moves the state to 2 before granting the tier's
 * rewards and showing them in the reward panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectVip : MonoBehaviour
{
    public ImageChange imgChange;
    public int vipIndex;
    Text titleBtn;

    void Awake()
    {
        // May be null, in which case ChangeStatusButton only swaps the image.
        titleBtn = GetComponentInChildren<Text>();
    }

    void OnEnable()
    {
        // Refreshes on every enable, so the button matches a state that changed while it was
        // hidden.
        ChangeStatusButton(PlayerPrefs.GetInt("CollectVip" + vipIndex, 0));
    }

    void ChangeStatusButton(int index)
    {
        imgChange.ChangeImage(index);
        if (titleBtn != null)
        {
            if (index < 2)
            {
                titleBtn.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
            }
            else
            {
                titleBtn.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }
    }

    void OnMouseUpAsButton()
    {
        if (PlayerPrefs.GetInt("CollectVip" + vipIndex, 0) == 1)
        {
            // The tier is saved as claimed before any reward is given, so a second tap finds state
            // 2 and does nothing.
            PlayerPrefs.SetInt("CollectVip" + vipIndex, 2);
            ChangeStatusButton(2);
            Singleton<AnalysticManager>.Instance.VipGet(vipIndex);
            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
            // Each tier grants currency, item counts or a card level. The two arrays passed to
            // ShowItem pair item ids with amounts, using amount 0 where a card level is granted.
            switch (vipIndex)
            {
                case 1:
                    Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.VIPreward);
                    // Card rewards raise the saved level only when it is lower, so a higher owned
                    // level is never reduced.
                    if (PlayerPrefs.GetInt("CardSheildTime", 0) < 1)
                        PlayerPrefs.SetInt("CardSheildTime", 1);
                    UIRewardAll.instance.ShowItem(new int[] { 1, 29 }, new int[] { 1000, 0 });
                    break;
                case 2:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.VIPreward);
                    // The static item count is raised first, and then ItemManager is asked to
                    // refresh from it.
                    ItemManager.numPower += 2;
                    Singleton<ItemManager>.Instance.UpdateNumPower(false);
                    UIRewardAll.instance.ShowItem(new int[] { 2, 3 }, new int[] { 2, 2 });
                    break;
                case 3:
                    Singleton<GoldInapp>.Instance.UpdateGold(4000, CollectGold.VIPreward);
                    ItemManager.numSuper += 2;
                    Singleton<ItemManager>.Instance.UpdateNumSuper(false);
                    UIRewardAll.instance.ShowItem(new int[] { 1, 4 }, new int[] { 4000, 2 });
                    break;
                case 4:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(5, CollectCrystal.VIPreward);
                    ItemManager.numLife += 5;
                    Singleton<ItemManager>.Instance.UpdateNumLife(false);
                    UIRewardAll.instance.ShowItem(new int[] { 2, 6 }, new int[] { 5, 5 });
                    break;
                case 5:
                    Singleton<GoldInapp>.Instance.UpdateGold(10000, CollectGold.VIPreward);
                    Singleton<GoldInapp>.Instance.UpdateCrystal(10, CollectCrystal.VIPreward);
                    UIRewardAll.instance.ShowItem(new int[] { 1, 2 }, new int[] { 10000, 10 });
                    break;
                case 6:
                    ItemManager.numShield += 5;
                    Singleton<ItemManager>.Instance.UpdateNumShield(false);
                    if (PlayerPrefs.GetInt("CardSnowBullet", 0) < 1)
                        PlayerPrefs.SetInt("CardSnowBullet", 1);
                    UIRewardAll.instance.ShowItem(new int[] { 5, 30 }, new int[] { 5, 0 });
                    break;
                case 7:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(30, CollectCrystal.VIPreward);
                    ItemManager.numShield += 10;
                    Singleton<ItemManager>.Instance.UpdateNumShield(false);
                    UIRewardAll.instance.ShowItem(new int[] { 2, 5 }, new int[] { 30, 10 });
                    break;
                case 8:
                    Singleton<GoldInapp>.Instance.UpdateGold(50000, CollectGold.VIPreward);
                    Singleton<GoldInapp>.Instance.UpdateCrystal(50, CollectCrystal.VIPreward);
                    UIRewardAll.instance.ShowItem(new int[] { 1, 2 }, new int[] { 50000, 50 });
                    break;
                case 9:
                    Singleton<GoldInapp>.Instance.UpdateGold(100000, CollectGold.VIPreward);
                    // This tier sets the card to level 4. A vipIndex outside 1 to 10 matches no
                    // case, so it grants nothing, but it is still marked claimed.
                    if (PlayerPrefs.GetInt("CardTimeSuper", 0) < 4)
                        PlayerPrefs.SetInt("CardTimeSuper", 4);
                    UIRewardAll.instance.ShowItem(new int[] { 1, 31 }, new int[] { 100000, 0 });
                    break;
                case 10:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(100, CollectCrystal.VIPreward);
                    if (PlayerPrefs.GetInt("CardPower", 0) < 4)
                        PlayerPrefs.SetInt("CardPower", 4);
                    UIRewardAll.instance.ShowItem(new int[] { 2, 32 }, new int[] { 100, 0 });
                    break;
            }
        }
    }
}
