// Part of the scene table (Scenes.cs): the Upgrade scene, where ships are unlocked, upgraded,
// given skins and tried, with its card screen; and the Home part the rent and LiveOps offers use.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// A button per ship with its badges, then the shown ship's group: its limit and power panels,
    /// its unlock button (ships 4 to 10) and its skin button (ships 1 to 5 and 7, each opening a
    /// skin panel of the ship's own look and two skins); ship 1's group shows first.
    /// </summary>
    static void Upgrade()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 2;
        Add<GoldInapp>("GoldInapp");
        RewardAll();
        Canvas canvas = Add<Canvas>("Canvas");
        IconPickUpgrade pick = Child<IconPickUpgrade>(canvas, "IconPickUpgrade");
        // Gold for ships 4 to 7, crystals for 8 and 9; ships 1 to 3 are owned and 10 takes pieces.
        pick.listCostUnlock = new List<int> { 0, 0, 0, 20000, 30000, 40000, 50000, 300, 500, 0 };
        Transform content = Child<Transform>(pick, "content");
        for (int n = 1; n <= 10; n++)
        {
            Button ship = Child<Button>(content, "spaceship" + n);
            ship.gameObject.AddComponent<Image>();
            ship.gameObject.AddComponent<ImageChange>().listSprite = Sprites("spaceship", 2);
            Set(pick, "spaceship" + n, ship);
            pick.listNotiGun.Add(Child<Transform>(ship, "noti").gameObject);
            pick.listNotiUnlock.Add(Child<Transform>(ship, "notiUnlock").gameObject);
            GameObject group = Child<Transform>(pick, "groupSpaceship" + n).gameObject;
            Set(pick, "groupSpaceship" + n, group);
            pick.upgradeLimit.Add(Panel(group, "btnLimit", n, false));
            pick.upgradePower.Add(Panel(group, "btnPower", n, true));
            if (n >= 4) Child<Button>(group.transform, "btnUnlock").onClick.AddPersistentListener(pick, "ClickUnlock");
            if (n <= 5 || n == 7)
            {
                Set(pick, "btnSkin" + n, Child<Button>(group.transform, "btnSkin"));
                Transform skins = Child<Transform>(pick, "skinPanel" + n);
                for (int skin = 0; skin <= 2; skin++)
                {
                    SkinSpaceship item = Child<SkinSpaceship>(skins, "skin" + skin);
                    item.ship = n;
                    item.skin = skin;
                    item.cost = 100 * skin;
                    item.gameObject.AddComponent<Button>().onClick.AddPersistentListener(item, "ClickSkin");
                }
                Set(pick, "skin" + n, skins.gameObject);
                skins.gameObject.SetActive(false);
            }
            group.SetActive(n == 1);
        }
        pick.spaceship1.GetComponent<ImageChange>().ChangeImageUI(1);
        pick.fxUnlock = Child<Transform>(pick, "fxUnlock").gameObject;
        pick.fxUpgrade = Child<Transform>(pick, "fxUpgrade").gameObject;
        pick.uiRentGun = Child<Transform>(pick, "uiRentGun").gameObject;
        pick.txtTimeRent = Child<Text>(pick.uiRentGun.transform, "txtTimeRent");
        foreach (GameObject hidden in new[] { pick.fxUnlock, pick.fxUpgrade, pick.uiRentGun }) hidden.SetActive(false);
        Cards(canvas);
    }

    /// <summary>A ship's limit or power panel, bought through its own button.</summary>
    static UpgradeWP Panel(GameObject group, string name, int ship, bool power)
    {
        UpgradeWP panel = Child<UpgradeWP>(group.transform, name);
        panel.ship = ship;
        panel.power = power;
        panel.gameObject.AddComponent<Button>().onClick.AddPersistentListener(panel, "ClickUpgrade");
        return panel;
    }

    /// <summary>A field of a component by name, for the numbered fields (spaceship1 ... spaceship10).</summary>
    static void Set(Component component, string field, object value)
    {
        component.GetType().GetField(field).SetValue(component, value);
    }

    /// <summary>
    /// The card screen, shown from level 8 (CardStart): an icon per card type coloured by the level
    /// owned, and a page per card of its bronze (gold), silver (crystals) and gold (store) cards.
    /// </summary>
    static void Cards(Canvas canvas)
    {
        CardStart start = Child<CardStart>(canvas, "CardStart");
        CardManager cards = Child<CardManager>(start, "cards");
        start.objCard = cards.gameObject;
        cards.gameObject.SetActive(false);
        // The saved level of each card, in CardManager.UpdateColor's order.
        string[] keys = { "CardSheildTime", "CardTimeSuper", "CardDamage", "CardPower", "CardSnowBullet", "CardSnowEnemy", "CardBombDamage" };
        cards.listCard = new GameObject[keys.Length];
        cards.listSelect = new GameObject[keys.Length];
        cards.changeList = new ImageChange[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            Button icon = Child<Button>(cards, "card" + i);
            icon.gameObject.AddComponent<SpriteRenderer>();
            cards.changeList[i] = icon.gameObject.AddComponent<ImageChange>();
            cards.changeList[i].listSprite = Sprites("card", 4);
            icon.onClick.AddPersistentListener(cards, "OnLickCard", i.ToString());
            cards.listSelect[i] = Child<Transform>(icon, "select").gameObject;
            Transform page = Child<Transform>(cards, "page" + i);
            cards.listCard[i] = page.gameObject;
            for (int level = 1; level <= 3; level++)
            {
                BuyCardManager buy = ColliderButton<BuyCardManager>(page, "buy" + level);
                Child<TextMesh>(buy, "price");
                buy.idCard = keys[i];
                buy.typeCard = level;
                buy.typeBuy = level - 1;
                buy.cost = level == 1 ? 10000 : 100;
                buy.requireStar = level == 2 ? 20 : 0;
                buy.skuInapp = "card" + (i + 1);
                buy.costInapp = "1.99";
                buy.txtHaveThis = Child<Transform>(page, "have" + level).gameObject;
                buy.sameThis = Child<Transform>(page, "same" + level).gameObject;
            }
            cards.listSelect[i].SetActive(i == 0);
            page.gameObject.SetActive(i == 0);
        }
    }

    /// <summary>Home's part: the button to the Upgrade scene.</summary>
    static void HomeUpgrade()
    {
        ButtonController upgrade = Add<ButtonController>("upgradeButton");
        upgrade.gameObject.AddComponent<BoxCollider2D>();
        upgrade.methodName = ButtonController.Method.ShopUpgrade;
    }
}
