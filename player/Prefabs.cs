// The prefab table: for each prefab path that Resources.Load or a pool asks for, what the prefab
// holds (its components and the field values a Unity prefab would have set).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    /// <summary>
    /// Exact paths are looked up here before any pattern in Gameplay. "Level0-5" must stay here:
    /// the "Level{n}-{w}" pattern would otherwise take it, and Wave(go, 0, 5) gives Waves(0) = 5,
    /// so 5 &lt; 5 fails and BossWave runs with hp 150 × 0 = 0, where TrialBoss gives 150.
    /// </summary>
    static readonly Dictionary<string, Action<GameObject>> table = new Dictionary<string, Action<GameObject>>
    {
        { "PopupManager", PopupManager },
        { "Canvas", go => go.AddComponent<Canvas>() },
        { "flags", Flags },
        { "StarOfLevel", go => go.AddComponent<StarOfLevel>() },
        { "Level0-5", TrialBoss },
        { "FriendAvatar", FriendAvatar },
    };

    public static Action<GameObject> Get(string path)
    {
        Action<GameObject> build;
        // A miss falls through Gameplay to BossMulti and then EventPrefab, so the result is null
        // when no table entry and no pattern matches the path.
        return table.TryGetValue(path, out build) ? build : Gameplay(path);
    }

    /// <summary>A popup prefab: the popup's component on a Canvas of its own.</summary>
    static T Popup<T>() where T : BasePopup
    {
        // The object is named after the popup type, e.g. "DialogConfirm".
        GameObject go = new GameObject(typeof(T).Name);
        go.AddComponent<Canvas>();
        return go.AddComponent<T>();
    }

    /// <summary>The popup manager with a prefab of each popup it creates.</summary>
    static void PopupManager(GameObject go)
    {
        // Each popup prefab is built once and stored on the manager. Shop(manager) runs last and
        // replaces the bare store, start pack, sale, subscription and best sale popups set below
        // with fully built ones, so moving it earlier would leave those fields holding the bare
        // popups.
        PopupManager manager = go.AddComponent<PopupManager>();
        manager.popupLoginFBPrefab = Popup<PopupLoginFB>();
        manager.dialogConfirmPrefab = Popup<DialogConfirm>();
        manager.dialogInappPrefab = Popup<DialogInapp>();
        manager.startpackPrefab = Popup<StartPackController>();
        manager.uiServicePrefab = Popup<UIService>();
        manager.uiDailyGiftPrefab = Popup<UIDailyGift>();
        manager.uiSettingPrefab = Popup<UISetting>();
        manager.dialogSalePrefab = Popup<DialogSaleItem>();
        manager.spinPrefab = Popup<SpinController>();
        manager.uiPausePrefab = Popup<UIPause>();
        manager.uiCustomItemPrefab = CustomItem();
        manager.uiBuyItemPrefab = Popup<UIDialogBuyItem>();
        manager.uiBuyItemPrefab.listSprItem = Scenes.Sprites("item", 6).ToList();
        // Persistent listeners name the target method by string, so renaming OnClickYes or
        // OnClickNo on the popup breaks the wiring silently.
        Scenes.Child<Button>(manager.uiBuyItemPrefab, "btnYes").onClick.AddPersistentListener(manager.uiBuyItemPrefab, "OnClickYes");
        Scenes.Child<Button>(manager.uiBuyItemPrefab, "btnNo").onClick.AddPersistentListener(manager.uiBuyItemPrefab, "OnClickNo");
        manager.uiGiftCodePrefab = GiftCode();
        manager.uiDialogMessage = Popup<UIDialogMessage>();
        // The go-page button starts hidden, and the Button is added to the object that Hidden
        // returns.
        manager.uiDialogMessage.btnGoPage = Hidden(manager.uiDialogMessage, "btnGoPage").AddComponent<Button>();
        manager.uiChooseSpaceshipPrefab = Popup<UIChooseSpaceship>();
        // The nine ship buttons and nine count texts pair up by index.
        manager.uiChooseSpaceshipPrefab.btnSpaceship = Scenes.Many<Button>(manager.uiChooseSpaceshipPrefab, "btnSpaceship", 9, typeof(Image));
        manager.uiChooseSpaceshipPrefab.txtCountSpaceship = Scenes.Many<Text>(manager.uiChooseSpaceshipPrefab, "txtCountSpaceship", 9);
        manager.dialogPauseAdsPrefab = Popup<DialogPauseAds>();
        manager.uiChooseLangaguePrefab = Popup<UIChooseLanguage>();
        manager.uiChooseLangaguePrefab.listImgSelect = Scenes.Many<Transform>(manager.uiChooseLangaguePrefab, "select", 11).Select(t => t.gameObject).ToList();
        manager.uiChooseLangaguePrefab.listName = Scenes.Many<Text>(manager.uiChooseLangaguePrefab, "name", 11).ToList();
        // A button beside each name passes its 1-based index.
        Button[] languages = Scenes.Many<Button>(manager.uiChooseLangaguePrefab, "language", 11);
        // Button i passes i + 1 as text, so the first button sends "1" and the eleventh sends
        // "11".
        for (int i = 0; i < 11; i++) languages[i].onClick.AddPersistentListener(manager.uiChooseLangaguePrefab, "ClickLanguage", (i + 1).ToString());
        manager.uiHelpVipPrefab = Popup<UIDialogHelpVip>();
        manager.uiQuickPlay1vs1Prefab = Popup<UIQuickPlay1vs1>();
        manager.uiQuickPlay1vs3Prefab = Popup<UIQuickPlay1vs3>();
        manager.uiDialogJoinPrefab = DialogJoin();
        manager.uiProfileFriendPrefab = ProfileFriend();
        manager.uiLoginFBRewardPrefab = LoginFBReward();
        manager.uiFriendLeaderPrefab = Popup<UIFriendLeaderboard>();
        manager.uiRecommnedGunPrefab = Popup<UIRecommnedGun>();
        manager.uiRecommnedGunPrefab.listIconShip = Scenes.Sprites("iconShip", 10).ToList();
        manager.uiInputNamePrefab = Popup<UIInputName>();
        manager.uiRentGunPrefab = RentGun();
        manager.uiDailyGiftNewPrefab = DailyGiftNew();
        manager.uiLiveOpsPrefab = LiveOps();
        manager.uiRecommendStartpack = RecommendStartpack();
        manager.uiLeadboardEndLess = LeadeboardEndLess();
        // This bare subscription popup, like the best sale one below, is later replaced by Shop.
        manager.uiSubscription = Popup<UiSubscription>();
        manager.savedGamePopup = Popup<SavedGamePopup>();
        manager.aboutUsPopup = Popup<AboutUs>();
        manager.uiBestSale = Popup<UIBestSale>();
        Shop(manager);
    }

    /// <summary>The 28-day calendar: a day button, a dimmer and a VIP slot per day.</summary>
    static UIDailyGiftNew DailyGiftNew()
    {
        UIDailyGiftNew gift = Popup<UIDailyGiftNew>();
        // DailyGiftExtras reads listDayBg[0] to [27] and takes a Button from each, so this list
        // must hold 28 entries with that component before the call below.
        gift.listDayBg = Scenes.Many<Image>(gift, "day", 28, typeof(Button), typeof(Animator));
        // The dimmers and the VIP day slots line up with the day images by index.
        gift.listBgBlack = Scenes.Many<Transform>(gift, "black", 28).Select(t => t.gameObject).ToList();
        gift.contentV9 = Scenes.Many<Transform>(gift, "vip9Day", 28).Select(t => t.gameObject).ToList();
        DailyGiftExtras(gift);
        return gift;
    }

    /// <summary>The flag art: a sprite named after each country code of Flag/Data/dataFlag.</summary>
    static void Flags(GameObject go)
    {
        // The sprite array follows this order, so "unknown" is at index 0 and inserting a code
        // shifts every later index.
        string[] codes = { "unknown", "us", "gb", "ca", "au", "de", "fr", "it", "es", "pt", "nl", "pl", "se", "ru", "ua", "tr", "br",
            "mx", "ar", "in", "id", "vn", "th", "ph", "my", "sg", "jp", "kr", "cn", "tw", "sa", "eg", "za", "ng" };
        // Each sprite is loaded from "Flag/" plus its code, e.g. "Flag/us".
        go.AddComponent<Flags>().sprites = codes.Select(code => Resources.Load<Sprite>("Flag/" + code)).ToArray();
    }

    /// <summary>The start pack offer: five packs, each with its store id, prices and discount.</summary>
    static UIRecommendStartpack RecommendStartpack()
    {
        UIRecommendStartpack offer = Popup<UIRecommendStartpack>();
        offer.listPack = Scenes.Many<Transform>(offer, "pack", 5).Select(t => t.gameObject).ToList();
        // Range(2, 5) yields startpack2 to startpack6, the same ids that StartPacks builds.
        offer.listSkuPack = Enumerable.Range(2, 5).Select(i => "startpack" + i).ToList();
        offer.listTxtSku = Scenes.Many<Text>(offer, "txtSku", 5).ToList();
        offer.listTxtSkuSale = Scenes.Many<Text>(offer, "txtSkuSale", 5).ToList();
        // Discounts are matched to packs by index: pack 0 (startpack2) gets 80 and pack 4
        // (startpack6) gets 60. The five lists must keep the same length.
        offer.listPercentSale = new List<int> { 80, 80, 70, 60, 60 };
        return offer;
    }

    /// <summary>The loadout before a level: a look per ship and per mode, an animator per booster.</summary>
    static UICustomItem CustomItem()
    {
        UICustomItem custom = Popup<UICustomItem>();
        custom.listSprSpace = Scenes.Sprites("ship", 11).ToList();
        custom.listSprMode = Scenes.Sprites("mode", 3).ToList();
        // Six booster animators, found by the name prefix "animatorItem".
        custom.animatorItem = Scenes.Many<Animator>(custom, "animatorItem", 6).ToList();
        // The campaign parts are looked up on the same popup after the sprites and animators are
        // set.
        CustomItemCampaign(custom);
        return custom;
    }
}
