// Part of the prefab table (Prefabs.cs): the shop's popups in PopupManager: the store with its four
// tabs of packs, the start packs, the sale packs, the best sale and the subscription offer. Each
// pack's store id and price are in Scenes.Products.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    /// <summary>The store's tabs (coins, packs, items, crystals): each pack as "sku id", the id being what InAppManager grants by.</summary>
    static readonly string[][] ShopTabs =
    {
        new[] { "gold2000 2000", "gold7000 7000", "gold13000 13000", "gold30000 30000", "gold70000 70000", "gold200000 200000", "removeads 20", "x2gold 23" },
        new[] { "pack6 6", "pack7 7", "pack21 21", "pack22 22", "pack24 24" },
        new[] { "item1 1", "item2 2", "item3 3", "item4 4", "item5 5" },
        new[] { "crystal2 31", "crystal10 32", "crystal20 33", "crystal50 34", "crystal120 35", "crystal400 36" },
    };

    /// <summary>The sale pack that InappSaleController buys for each SalePackType, in that enum's order.</summary>
    static readonly int[] SaleTypes = { 8, 5, 10, 6, 0, 15, 7, 16, 4, 14, 12, 1, 17, 9, 3, 2, 13, 11 };

    static void Shop(PopupManager manager)
    {
        manager.dialogInappPrefab = Store();
        manager.startpackPrefab = StartPacks();
        manager.dialogSalePrefab = SaleItem();
        manager.uiSubscription = Subscription();
        manager.uiBestSale = BestSale();
    }

    /// <summary>The best sale's packs (hidden until shown), by the type the offer names: 1 is 400 crystals, 2 ship 9; the regular and sale prices.</summary>
    static UIBestSale BestSale()
    {
        UIBestSale sale = Popup<UIBestSale>();
        sale.listPack = new GameObject[2];
        for (int type = 1; type <= 2; type++)
        {
            InappBestSale pack = Scenes.Child<InappBestSale>(sale, "bestSale" + type);
            pack.type = type;
            pack.skuSale = "bestsale" + type;
            pack.truePrice = type == 1 ? "99.99$" : "19.99$";
            pack.salePrice = type == 1 ? "49.99$" : "9.99$";
            pack.btnBuy = Scenes.Child<Button>(pack, "btnBuy");
            Scenes.Child<Text>(pack.btnBuy, "txtBuy");
            sale.listPack[type - 1] = pack.gameObject;
            pack.gameObject.SetActive(false);
        }
        return sale;
    }

    /// <summary>The store: a tab button and a group of pack buttons per tab, the free gold video button and its reward effect (hidden), and a close button.</summary>
    static DialogInapp Store()
    {
        DialogInapp shop = Popup<DialogInapp>();
        Button[] tabs = Scenes.Many<Button>(shop, "tab", 4);
        GameObject[] groups = Scenes.Many<Transform>(shop, "group", 4).Select(t => t.gameObject).ToArray();
        for (int i = 0; i < ShopTabs.Length; i++)
            foreach (string pack in ShopTabs[i])
            {
                string[] parts = pack.Split(' ');
                InappButton button = Scenes.ColliderButton<InappButton>(groups[i].transform, parts[0]);
                button.sku = parts[0];
                button.coin = int.Parse(parts[1]);
                button.priceText = Scenes.Price(parts[0]) + "$";
            }
        shop.btnGold = tabs[0];
        shop.btnPack = tabs[1];
        shop.btnItem = tabs[2];
        shop.btnCrystal = tabs[3];
        shop.groupCoins = groups[0];
        shop.groupPacks = groups[1];
        shop.groupItems = groups[2];
        shop.groupCrystal = groups[3];
        shop.btnFreeGold = Scenes.Child<Button>(shop, "btnFreeGold");
        shop.btnFreeGold.gameObject.AddComponent<Image>();
        shop.btnFreeGold.onClick.AddPersistentListener(shop, "ClickFreeGold");
        shop.fxReceiveGold = Scenes.Child<Transform>(shop, "fxReceiveGold").gameObject;
        shop.txtGoldReceive = Scenes.Child<Text>(shop.fxReceiveGold.transform, "txtGoldReceive");
        shop.fxReceiveGold.SetActive(false);
        Scenes.Child<Button>(shop, "btnClose").onClick.AddPersistentListener(shop, "OnClickNo");
        return shop;
    }

    /// <summary>The start pack offer: packs 2 to 6.</summary>
    static StartPackController StartPacks()
    {
        StartPackController offer = Popup<StartPackController>();
        for (int i = 2; i <= 6; i++)
        {
            UIElementStartpack pack = Scenes.Child<UIElementStartpack>(offer, "startpack" + i);
            pack.index = i;
            pack.sku = "startpack" + i;
            pack.strPriceDefault = Scenes.Price(pack.sku) + "$";
            offer.listPack.Add(pack);
        }
        return offer;
    }

    /// <summary>The sale packs (hidden until shown), one for each SalePackType, each with its buy button.</summary>
    static DialogSaleItem SaleItem()
    {
        DialogSaleItem sale = Popup<DialogSaleItem>();
        sale.pack = new GameObject[SaleTypes.Length];
        for (int i = 0; i < SaleTypes.Length; i++)
        {
            InappSaleController pack = Scenes.Child<InappSaleController>(sale, "salePack" + i);
            pack.type = SaleTypes[i];
            pack.sku = "sale" + SaleTypes[i];
            pack.truePrice = "9.99$";
            pack.salePrice = "4.99$";
            pack.btnBuy = Scenes.Child<Button>(pack, "btnBuy");
            Scenes.Child<Text>(pack.btnBuy, "txtBuy");
            sale.pack[i] = pack.gameObject;
            sale.pack[i].SetActive(false);
        }
        return sale;
    }

    /// <summary>The subscription offer: a panel per tier, shown by the tier offered.</summary>
    static UiSubscription Subscription()
    {
        UiSubscription offer = Popup<UiSubscription>();
        offer.skuGolden = "subgolden";
        offer.skuCrystal = "subcrystal";
        offer.skuLegendary = "sublegendary";
        offer.Golden = Scenes.Child<Transform>(offer, "Golden").gameObject;
        offer.Crystal = Scenes.Child<Transform>(offer, "Crystal").gameObject;
        offer.Legendary = Scenes.Child<Transform>(offer, "Legendary").gameObject;
        offer.Golden.SetActive(false);
        offer.Crystal.SetActive(false);
        offer.Legendary.SetActive(false);
        return offer;
    }
}
