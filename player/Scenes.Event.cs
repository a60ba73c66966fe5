// Part of the scene table (Scenes.cs): the event (Home's event buttons, the Event hub, LevelEvent)
// and the boss world (BossWorldLoopy).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>Home's event buttons: EventController's button with its art, the older collider button and the boss world's.</summary>
    static void HomeEvent()
    {
        EventController controller = Object.FindObjectOfType<EventController>();
        controller.btnEvent = Child<Button>(controller, "btnEvent");
        controller.btnEvent.gameObject.AddComponent<Image>();
        Object.FindObjectOfType<ButtonEvent>().gameObject.AddComponent<BoxCollider2D>();
        // Beside it, the boss world's collider button and its board button.
        ButtonBossWorld bossWorld = Add<ButtonBossWorld>("btnBossWorld");
        bossWorld.gameObject.AddComponent<BoxCollider2D>();
        bossWorld.btnLeaderBoard = Child<Button>(bossWorld, "btnBoardBossWorld");
    }

    /// <summary>
    /// The event hub (Manager): the main panel with the level bar, the top three and the closing
    /// gift; the exchange tiles, the leaderboard and the event coin shop, closed.
    /// </summary>
    static void Event()
    {
        Camera();
        Add<GoldInapp>("GoldInapp");
        Manager manager = Child<Manager>(Add<Canvas>("Canvas"), "Manager");
        manager.framecoin = Child<Text>(manager, "framecoin");
        Child<Button>(manager, "btnBack").onClick.AddPersistentListener(manager, "Back");

        Transform main = Child<Transform>(manager, "Main");
        manager.Main = main.gameObject;
        Child<Button>(main, "btnPlay").onClick.AddPersistentListener(manager, "StartEventGame");
        Child<Button>(main, "btnLeaderBoard").onClick.AddPersistentListener(manager, "ButtonLeaderBoard");
        Child<Button>(main, "btnExchange").onClick.AddPersistentListener(manager, "ButtonExchange");
        Child<Button>(main, "btnShop").onClick.AddPersistentListener(manager, "OnpenIap");
        Transform level = Child<Transform>(main, "Levelframe");
        manager.Levelframe = level.gameObject;
        manager.levelframe = Child<Image>(level, "levelframe");
        manager.ProcessGame = Child<Text>(level, "ProcessGame");
        manager.RewardLevel = Child<Text>(level, "RewardLevel");
        manager.RewardWave = Child<Text>(level, "RewardWave");
        // What each of the 20 event levels pays: ten waves' worth on a win, and per wave cleared.
        int[] perWave = { 30, 35, 40, 50, 55, 60, 65, 70, 75, 80, 50, 50, 60, 65, 70, 75, 80, 85, 90, 95 };
        manager.ListAward = perWave.Select(c => new Vector2(10 * c, c)).ToArray();
        Transform gift = Child<Transform>(main, "GiveGift");
        manager.GiveGift = gift.gameObject;
        manager.Title = Child<Text>(gift, "Title");
        manager.GiftCoin = Child<Text>(gift, "GiftCoin");
        manager.GifCrystal = Child<Text>(gift, "GifCrystal");
        // The claim sits with the amounts: shown only while a gift waits.
        Child<Button>(manager.GiftCoin, "btnClaim").onClick.AddPersistentListener(manager, "ClamGiveEvent");
        manager.topeventMain = Enumerable.Range(0, 3).Select(i => TopEventRow(main, "topMain" + i, i, false)).ToArray();

        // Ten tiles, each bought once for its price in event coins.
        Transform exchange = Child<Transform>(manager, "Exchange");
        manager.Exchange = exchange.gameObject;
        int[] prices = { 300, 600, 900, 1200, 1500, 2000, 2500, 3000, 4000, 5000 };
        manager.exchange = new ExchangeAward[prices.Length];
        for (int i = 0; i < prices.Length; i++)
        {
            ExchangeAward tile = ColliderButton<ExchangeAward>(exchange, "tile" + (i + 1));
            tile.gameObject.AddComponent<Image>();
            tile.AcoinExchange = Child<Text>(tile, "price");
            tile.acoinexchange = prices[i];
            tile.task = i + 1;
            tile.manager = manager;
            manager.exchange[i] = tile;
        }
        exchange.gameObject.SetActive(false);

        Transform board = Child<Transform>(manager, "Leadboard");
        manager.Leadboard = board.gameObject;
        manager.topeventleader = Enumerable.Range(0, 20).Select(i => TopEventRow(board, "top" + i, i, true)).ToArray();
        manager.user = TopEventRow(board, "user", 30, true);
        manager.user.gameObject.SetActive(true);
        board.gameObject.SetActive(false);

        // The event coin packs, by the coins each gives.
        Transform iap = Child<Transform>(manager, "Iap");
        manager.Iap = iap.gameObject;
        int[] packs = { 200, 1000, 2000, 5000, 12000 };
        manager.pricepack = new Text[packs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            Button pack = Child<Button>(iap, "pack" + packs[i]);
            pack.onClick.AddPersistentListener(manager, "inappp", packs[i].ToString());
            manager.pricepack[i] = Child<Text>(pack, "price");
        }
        iap.gameObject.SetActive(false);
    }

    /// <summary>A ranking row (top 30 is the player's own), closed until the Manager shows it.</summary>
    static TopEvent TopEventRow(Transform parent, string name, int top, bool board)
    {
        TopEvent row = Child<TopEvent>(parent, name);
        row.top = top;
        row.LeaderBoard = board;
        row.Avatar = Child<Image>(row, "Avatar");
        row.Name = Child<Text>(row, "Name");
        row.Level = Child<Text>(row, "Level");
        row.Acoin = Child<Text>(row, "Acoin");
        row.gameObject.SetActive(false);
        return row;
    }

    /// <summary>An event level: the Level scene with its event flags; GameManager loads DataEvent/Level{n}.</summary>
    static void LevelEvent()
    {
        Level();
        Object.FindObjectOfType<GameManager>().isEvent = true;
        Object.FindObjectOfType<UIGameplay>().isEvent = true;
        Object.FindObjectOfType<EventBackButton>().type = 11;
    }

    /// <summary>
    /// A turn against the world boss: the Level scene with the boss-world flags, the turn's damage,
    /// the out-of-time result and the boss with the guns that change with the turn's time.
    /// </summary>
    static void BossWorldLoopy()
    {
        Level();
        Object.FindObjectOfType<GameManager>().isBossWorld = true;
        UIGameplay ui = Object.FindObjectOfType<UIGameplay>();
        ui.isBossWorld = true;
        // The boss world's back key waits while the turn runs (UIGameplay pauses it), as the Level scene's does.
        Object.FindObjectOfType<EventBackButton>().type = 13;
        GameManagerBossWord manager = Add<GameManagerBossWord>("GameManagerBossWord");
        manager.listReward = Child<Transform>(manager, "listReward").gameObject;
        manager.listReward.SetActive(false);
        DameInTurn dame = Child<DameInTurn>(ui.uiObj.transform, "DameInTurn");
        dame.txtTotalDame = Child<Text>(dame, "txtTotalDame");
        UiWinBossWorld result = Child<UiWinBossWorld>(ui, "dialogOutOfTime");
        result.txtTime = Child<Text>(result, "txtTime");
        result.txtTotalDame = Child<Text>(result, "txtTotalDame");
        result.Home = Child<Button>(result, "btnHomeBossWorld");
        ui.dialogOutOfTime = result.gameObject;
        ui.dialogOutOfTime.SetActive(false);
        Object.Instantiate(Resources.Prefab("WorldBoss"));
        BossWorldGunController guns = Add<BossWorldGunController>("BossWorldGunController");
        guns.Gun1 = Child<Transform>(guns, "gun1").gameObject;
        guns.Gun2 = Many<Transform>(guns, "gun2-", 2).Select(t => t.gameObject).ToList();
        guns.Gun3 = Many<Transform>(guns, "gun3-", 3).Select(t => t.gameObject).ToList();
    }
}
