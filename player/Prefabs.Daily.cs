// Part of the prefab table (Prefabs.cs): the daily gift calendar's VIP and day-28 parts and the
// gift code popup.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    /// <summary>
    /// The calendar's day buttons claim their day; the VIP badge (a look per rank), the VIP rows,
    /// the day-28 previews and the day-28 reward panel start hidden.
    /// </summary>
    static void DailyGiftExtras(UIDailyGiftNew gift)
    {
        for (int i = 0; i < 28; i++)
            gift.listDayBg[i].GetComponent<Button>().onClick.AddPersistentListener(gift, "ClickGetDailyGift", i.ToString());
        gift.vipObj = Hidden(gift, "vipObj");
        gift.showVip = Scenes.Child<ImageChange>(gift.vipObj.transform, "showVip");
        gift.showVip.gameObject.AddComponent<Image>();
        gift.showVip.gameObject.AddComponent<SpriteRenderer>();
        gift.showVip.listSprite = Scenes.Sprites("vip", 11);
        gift.contentV1 = Hidden(gift, "contentV1");
        gift.contentV2 = Hidden(gift, "contentV2");
        gift.contentV4 = Hidden(gift, "contentV4");
        gift.contentV8 = Hidden(gift, "contentV8");
        gift.skinShip1 = Hidden(gift, "skinShip1");
        gift.cardSlowEnemy = Hidden(gift, "cardSlowEnemy");
        gift.cardSlowBullet = Hidden(gift, "cardSlowBullet");
        gift.cardBombDamage = Hidden(gift, "cardBombDamage");
        gift.crystal10 = Hidden(gift, "crystal10");
        gift.panelReward = Hidden(gift, "panelReward");
        gift.txtReward = Scenes.Child<Text>(gift.panelReward.transform, "txtReward");
        gift.iconReward = Scenes.Child<Image>(gift.panelReward.transform, "iconReward");
        gift.listSprReward = Scenes.Sprites("reward", 4).ToList();
        gift.rewardSkinShip1 = Hidden(gift.panelReward.transform, "rewardSkinShip1");
        gift.rewardCardSlowEnemy = Hidden(gift.panelReward.transform, "rewardCardSlowEnemy");
        gift.rewardCardSlowBullet = Hidden(gift.panelReward.transform, "rewardCardSlowBullet");
        gift.rewardCardBombDamage = Hidden(gift.panelReward.transform, "rewardCardBombDamage");
    }

    static GameObject Hidden(Component parent, string name)
    {
        GameObject go = Scenes.Child<Transform>(parent, name).gameObject;
        go.SetActive(false);
        return go;
    }

    /// <summary>The gift code popup: the code field and the button that checks it.</summary>
    static UIDialogGiftCode GiftCode()
    {
        UIDialogGiftCode popup = Popup<UIDialogGiftCode>();
        popup._InputFiled = Scenes.Child<InputField>(popup, "_InputFiled");
        Scenes.Child<Button>(popup, "btnCheck").onClick.AddPersistentListener(popup, "checkcode");
        return popup;
    }
}
