// Part of the scene table (Scenes.cs): the store's products and what the shop, spin and chest jobs
// add to the scenes: InAppManager with the product list (Startup); the lucky wheel popup with its
// chest tab, the Pirate King wheel and the crystal exchange, the first start pack and the free gold
// video button, the best sale's button and the card feature's switch that closing a sale offer
// turns on (Home); the result dialogs' gold doubling (Level).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Each store product as "sku price": the price the game shows while the store gives none.</summary>
    internal static readonly string[] Products =
    {
        "gold2000 0.99", "gold7000 2.99", "gold13000 4.99", "gold30000 9.99", "gold70000 19.99", "gold200000 49.99",
        "removeads 2.99", "x2gold 4.99", "item1 0.99", "item2 0.99", "item3 0.99", "item4 0.99", "item5 0.99",
        "pack6 19.99", "pack7 4.99", "pack21 49.99", "pack22 49.99", "pack24 19.99",
        "crystal2 0.99", "crystal10 4.99", "crystal20 9.99", "crystal50 19.99", "crystal120 49.99", "crystal400 99.99",
        "startpack1 0.99", "startpack2 0.99", "startpack3 1.99", "startpack4 4.99", "startpack5 9.99", "startpack6 19.99",
        "subgolden 5", "subcrystal 10", "sublegendary 40",
    };

    internal static float Price(string sku)
    {
        string product = Products.First(p => p.Split(' ')[0] == sku);
        return float.Parse(product.Split(' ')[1], CultureInfo.InvariantCulture);
    }

    /// <summary>The store on the persistent managers: its products, a VIP point a dollar, and the point totals that end VIP levels 0 to 9.</summary>
    static void StartupShop(GameObject managers)
    {
        InAppManager store = managers.AddComponent<InAppManager>();
        store.skuListAndroid = Products.Select(p => p.Split(' ')[0]).ToList();
        store.valueVip = store.skuListAndroid.Select(sku => (int)Math.Round(Price(sku))).ToArray();
        store._pointVipMax = new[] { 1, 5, 10, 20, 50, 100, 200, 500, 1000, 2000 };
    }

    static void HomeShop()
    {
        // The subscription offer's button, hidden until Giftcontrol shows it from level 4 (a look per tier: Home's listSubs).
        Giftcontrol gift = GameObject.Find("Giftcontrol").GetComponent<Giftcontrol>();
        gift.btnSubscription = Child<Button>(gift, "btnSubscription");
        gift.btnSubscription.gameObject.AddComponent<Image>();
        gift.btnSubscription.gameObject.SetActive(false);
        SpinController spin = SpinPopup();
        Add<Button>("btnLuckySpin").onClick.AddPersistentListener(spin, "Show");
        BuyStartPack pack = Add<BuyStartPack>("startPack1");
        pack.gameObject.AddComponent<BoxCollider2D>();
        pack.index = 1;
        pack.sku = "startpack1";
        pack.priceDefault = "0.99$";
        ButtonController freeGold = Add<ButtonController>("freeGoldButton");
        freeGold.methodName = ButtonController.Method.FreeGold;
        freeGold.gameObject.AddComponent<BoxCollider2D>();
        // The best sale's button carries its countdown, which hides it when the sale ends.
        HomeController home = GameObject.Find("HomeController").GetComponent<HomeController>();
        home.btnBestSale = Child<Button>(home, "btnBestSale");
        home.btnBestSale.gameObject.AddComponent<CountTimeBestSale>();
        // The card feature's switch, which closing the sale offer turns on from level 8; its card entry hidden until then.
        CardStart card = Add<CardStart>("CardStart");
        card.objCard = Child<Transform>(card, "objCard").gameObject;
        card.objCard.SetActive(false);
    }

    /// <summary>The lucky wheel popup, closed: the spin tab (with the Pirate King wheel and the crystal exchange) and the chest tab.</summary>
    static SpinController SpinPopup()
    {
        SpinController spin = Add<SpinController>("SpinController");
        spin.gameObject.AddComponent<Canvas>();
        spin.panelSpin = Child<Transform>(spin, "panelSpin").gameObject;
        spin.btnGoldSpin = Child<Button>(spin.panelSpin.transform, "btnGoldSpin");
        Child<Text>(spin.btnGoldSpin, "txtPrice");
        PirateKing(spin.panelSpin.transform);
        spin.panelChest = Chest(spin).gameObject;
        spin.panelChest.SetActive(false);
        spin.gameObject.SetActive(false);
        return spin;
    }

    /// <summary>The Pirate King wheel with its result panel (closed), and exchanges of 1, 5 and 10 crystals for gold.</summary>
    static void PirateKing(Transform parent)
    {
        SpinNewSpaceShip wheel = ColliderButton<SpinNewSpaceShip>(parent, "pirateKingWheel");
        wheel.gameObject.AddComponent<SpriteRenderer>();
        wheel.addSpin = ColliderButton<EventClickButton>(wheel, "addSpin");
        wheel.chanceCrystal = ColliderButton<EventClickButton>(wheel, "chanceCrystal");
        wheel.giftSpinObj = Child<GiftSpinController>(wheel, "giftSpin");
        wheel.giftSpinObj.listGift = Sprites("giftSpin", 2).ToList();
        wheel.giftSpinObj.gameObject.SetActive(false);
        foreach (int index in new[] { 1, 5, 10 })
            ColliderButton<ConvertCrystal>(parent, "convert" + index).index = index;
    }

    /// <summary>The chest tab: three slots for a normal chest's rewards and five for an epic one's, a sprite per reward.</summary>
    static UIChestController Chest(Component parent)
    {
        UIChestController chest = Child<UIChestController>(parent, "panelChest");
        chest.gameObject.AddComponent<Animator>();
        chest.dialogItemNormal = Child<Transform>(chest, "dialogItemNormal").gameObject;
        chest.listItemNormal = Many<UIItemChest>(chest.dialogItemNormal.transform, "itemNormal", 3).ToList();
        chest.dialogItemNormal.SetActive(false);
        chest.dialogItemEpic = Child<Transform>(chest, "dialogItemEpic").gameObject;
        chest.listItemEpic = Many<UIItemChest>(chest.dialogItemEpic.transform, "itemEpic", 5).ToList();
        chest.dialogItemEpic.SetActive(false);
        chest.listSprItem = Sprites("chestItem", 15).ToList();
        chest.btnCloseItem = Child<Button>(chest, "btnCloseItem");
        chest.btnCloseItem.gameObject.SetActive(false);
        chest.timeNormal = Child<Transform>(chest, "timeNormal").gameObject;
        chest.txtTimeNormal = Child<Text>(chest.timeNormal.transform, "txtTimeNormal");
        chest.timeEpic = Child<Transform>(chest, "timeEpic").gameObject;
        chest.txtTimeEpic = Child<Text>(chest.timeEpic.transform, "txtTimeEpic");
        return chest;
    }

    /// <summary>Each result dialog's total counts up to double through its GoldDoubleView.</summary>
    static void LevelShop(UIGameplay ui)
    {
        foreach (GameObject dialog in new[] { ui.dialogWin, ui.dialogLose })
        {
            UIEndgameController result = dialog.GetComponent<UIEndgameController>();
            result.txtTotalGold = Child<Text>(result, "txtTotalGold");
            GoldDoubleView view = result.txtTotalGold.gameObject.AddComponent<GoldDoubleView>();
            view.txtGold = result.txtTotalGold;
            view.effX2Gold = Child<Transform>(view, "effX2Gold").gameObject;
            view.effX2Gold.SetActive(false);
        }
    }
}
