using UnityEngine;

/// <summary>
/// Chest of a boss page in boss mode. It can be claimed once the boss has all three stars; the
/// claim is saved under GAMESTATE.CLAIM_CHEST_BOSS plus the page, and the chest box goes away.
/// </summary>
public class UIRewardBoss : MonoBehaviour
{
    public GameObject objReward;
    public EventClickButton btnClaim;
    public TextMesh txtStar;
    int page;
    int stars;

    void Start()
    {
        btnClaim.OnClickButton += ClickClaim;
    }

    public void CheckRewardBoss(int page, int stars)
    {
        this.page = page;
        this.stars = stars;
        txtStar.text = stars + "/3";
    }

    void ClickClaim()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (stars < 3)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_star));
            return;
        }
        PlayerPrefs.SetInt(GAMESTATE.CLAIM_CHEST_BOSS + page, 1);
        Singleton<ItemManager>.Instance.AddEpicChest(1);
        UIRewardAll.instance.ShowItem(new int[] { (int)ItemID.chess_golden }, new int[] { 1 });
        objReward.SetActive(false);
    }
}
