/*
 * Help popup whose text quotes the store price of item099 and the VIP points still needed for the
 * next level; OK plays a click and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class UIDialogHelpVip : SingletonPopup<UIDialogHelpVip>
{
    public Button btnOk;
    public Text txtContent1;
    public Text txtContent2;
    private void Start()
    {
        btnOk.onClick.AddListener(() =>
        {
            ClickOk();
        });

        // With no store price the text uses the literal 1$ and appends $ to the points shortfall.
        if (Singleton<InAppManager>.Instance.GetPrice("item099") != null)
        {

            txtContent1.text = LocalizationManager.Instance.GetLocalizedValue
                ("msg_you_will_gain_VP", Singleton<InAppManager>.Instance.GetPrice("item099"));
            // Shortfall is the current level's maximum minus current points, e.g. 500 - 120 = 380,
            // toward level vip+1.
            txtContent2.text = LocalizationManager.Instance.GetLocalizedValue("msg_need_x_vip_point_for_vip",
                VipController.Instance._pointVipMax[ItemManager.vip] - VipController.Instance.vipPoint, ItemManager.vip + 1);
        }
        else
        {
            txtContent1.text = LocalizationManager.Instance.GetLocalizedValue("msg_you_will_gain_VP", "1$");
            txtContent2.text = LocalizationManager.Instance.GetLocalizedValue("msg_need_x_vip_point_for_vip",
                VipController.Instance._pointVipMax[ItemManager.vip] - VipController.Instance.vipPoint + "$", ItemManager.vip + 1);
        }

    }

    public void Show()
    {
        Show(true, false, false);
    }

    void ClickOk()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
}
