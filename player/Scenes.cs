// The scene table: for each scene name the game loads, the objects with their game components and
// the field values a Unity scene would have set, and nothing more. The engine stand-in gives every
// field left empty here what Unity's serializer gives (see stubs/UnityEngine/Serializer.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it. Several names share one builder with a
    /// different argument or flag: "LoadingBoss" runs Loading and sets boss on the controller it
    /// returns, and "RoomPvP" builds Room(4) where "FindMatchMulti" builds Room(2). Keys are
    /// ordinary case-sensitive strings, so a name must match exactly, spelling included. The
    /// initializer adds each entry with Add, so a name listed twice throws and the class fails to
    /// initialize.
    /// </summary>
    static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
    {
        { "Startup", Startup },
        { "Home", Home },
        { "ChoseLevel", ChoseLevel },
        { "Loading", () => Loading() },
        { "LoadingEndLess", () => Loading().endless = true },
        { "LoadingBoss", () => Loading().boss = true },
        { "LoadingEvent", () => Loading().isEvent = true },
        { "LoadingGameTournament", () => Loading().tournament = true },
        { "Level", Level },
        { "EndLessChose", EndLessChose },
        { "FindMatchMulti", () => Room(2) },
        { "RoomPvP", () => Room(4) },
        { "MultiPlayerGame", () => Match(2) },
        { "4PlayerGame", () => Match(4) },
        { "PvPRanking", PvPRanking },
        { "Tournament", Tournament },
        { "GameTournament", GameTournament },
        { "TourLeaderBoard", TourLeaderBoard },
        { "Upgrade", Upgrade },
        { "Event", Event },
        { "LevelEvent", LevelEvent },
        { "BossWorldLoopy", BossWorldLoopy },
        { "Gift", Gift },
        { "DailyTask", DailyTask },
        { "Achivement", Achivement },
        { "Vip", Vip },
        { "EndLess", EndLess },
        { "BossCampaign", BossCampaign },
        { "NewLeaderBoard", NewLeaderBoard },
        { "LeaderBroad", LeaderBroad },
        { "HomeManager", SampleHome },
        { "GameManager", SampleGame },
        { "PvPQuickPlayDemo", () => Sample<PvPQuickPlayDemo>() },
        { "PvPWaitRoomDemo", () => Sample<PvPWaitRoomDemo>() },
        { "TestPVPRanking", TestPVPRanking },
        { "CreateDataChicken", CreateDataChicken },
        { "CreateDataRock", CreateDataRock },
    };

    /// <summary>
    /// Returns the builder for a scene name, or null when the name is not in the table, so a caller
    /// has to check before invoking it. A null name makes TryGetValue throw ArgumentNullException.
    /// </summary>
    public static Action Get(string name)
    {
        Action build;
        return table.TryGetValue(name, out build) ? build : null;
    }

    /// <summary>
    /// Builds the camera each scene starts with. The MainCamera tag lets Camera.main find it.
    /// orthographicSize 5 is half the view height in world units, and z = -10 leaves objects at z =
    /// 0 in front of it.
    /// </summary>
    static GameObject Camera()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.AddComponent<Camera>().orthographicSize = 5f;
        go.transform.position = new Vector3(0f, 0f, -10f);
        return go;
    }

    /// <summary>A new object holding one component of type T.</summary>
    static T Add<T>(string name) where T : Component
    {
        // The object is created at the scene root with no parent.
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>count objects named name0, name1 ... under parent, each with a T and the other types.</summary>
    internal static T[] Many<T>(Component parent, string name, int count, params Type[] more) where T : Component
    {
        // Names run from name0 to name(count - 1), so Many<Image>(reward, "imgItem", 5) gives
        // imgItem0 to imgItem4. With count 0 the result is an empty array.
        T[] list = new T[count];
        for (int i = 0; i < count; i++)
        {
            // The extra types are added by the GameObject constructor, and T is added after them
            // on the same object.
            GameObject go = new GameObject(name + i, more);
            // Passing false keeps the new object's local position, rotation and scale, so it sits
            // relative to its parent instead of holding its world position.
            go.transform.SetParent(parent.transform, false);
            list[i] = go.AddComponent<T>();
        }
        return list;
    }

    /// <summary>count blank sprites (art is not here), as an ImageChange's list of states.</summary>
    internal static Sprite[] Sprites(string name, int count)
    {
        Sprite[] list = new Sprite[count];
        // Index i is loaded from name + i and becomes state i. For example, Sprites("spaceship",
        // 2) asks for spaceship0 and spaceship1.
        for (int i = 0; i < count; i++) list[i] = Resources.Load<Sprite>(name + i);
        return list;
    }

    /// <summary>A new object under parent holding one component of type T.</summary>
    internal static T Child<T>(Component parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        // Parented the same way as in Many, keeping local values.
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>A button tapped through its collider (OnMouse messages), under parent.</summary>
    internal static T ColliderButton<T>(Component parent, string name) where T : Component
    {
        T button = Child<T>(parent, name);
        // A 2D collider on the object is what lets OnMouse messages, such as OnMouseUpAsButton,
        // reach its scripts.
        button.gameObject.AddComponent<BoxCollider2D>();
        return button;
    }

    /// <summary>Gives a collider button an ImageChange with count looks (its art states).</summary>
    internal static T Switch<T>(T button, int count) where T : Component
    {
        // The check keeps the object at one SpriteRenderer. ChoseLevel's spaceShip is created as a
        // SpriteRenderer, so no second one is added to it.
        if (button.GetComponent<SpriteRenderer>() == null) button.gameObject.AddComponent<SpriteRenderer>();
        // The looks are named after the button itself: btnBoss with count 2 loads btnBoss0 and
        // btnBoss1.
        button.gameObject.AddComponent<ImageChange>().listSprite = Sprites(button.name, count);
        return button;
    }

    static void Startup()
    {
        Camera();
        // The loader receives references to the managers, the Rentmanager object and its other
        // parts as they are added below.
        StartupLanguageLoader loader = Add<StartupLanguageLoader>("StartupLanguageLoader");
        // One object, kept across scenes by ItemManager; switched on by the loader once the
        // language table is ready.
        GameObject managers = new GameObject("Managers");
        loader.achivermentManager = managers.AddComponent<AchivermentManager>();
        // The achievement table comes from the TextAsset at Resources path Data/Achievements.
        loader.achivermentManager.data = Resources.Load<TextAsset>("Data/Achievements");
        loader.itemManager = managers.AddComponent<ItemManager>();
        loader.dailyQuestManager = managers.AddComponent<DailyQuestManager>();
        WaitScene wait = managers.AddComponent<WaitScene>();
        // The loading overlay is a child of Managers, so it moves with that object, and it starts
        // hidden.
        wait.loading = Child<Transform>(wait, "loading").gameObject;
        wait.loading.SetActive(false);
        managers.AddComponent<FirebaseManager>();
        // These three are turned off only after every component on Managers is added, so WaitScene
        // and FirebaseManager stay enabled while these three wait.
        loader.achivermentManager.enabled = false;
        loader.itemManager.enabled = false;
        loader.dailyQuestManager.enabled = false;
        // Rentmanager gets its own root object, not a component on Managers.
        loader.rentManager = Add<Rentmanager>("Rentmanager");
        Add<LoadDataJson>("LoadDataJson");
        Add<SoundManager>("SoundManager");
        Add<AdmobManager>("AdmobManager");
        // StartupShop is handed the Managers object itself.
        StartupShop(managers);
        Add<IronSourceManager>("IronSourceManager");
        Add<DailyTaskManager>("DailyTaskManager");
    }

    static void Home()
    {
        Camera();
        // The controller is kept so the Facebook avatar object can be assigned to it further down.
        HomeController controller = Add<HomeController>("HomeController");
        Add<FBManager>("FBManager");
        ButtonHomeController home = Add<ButtonHomeController>("ButtonHomeController");
        Canvas canvas = Add<Canvas>("Canvas");
        UISetting setting = Child<UISetting>(canvas, "UISetting");
        setting.gameObject.AddComponent<Canvas>();
        // Loads language0 to language10 into a list. The settings panel starts inactive and opens
        // through btnSetting calling its Show.
        setting.listSprLanguage = Sprites("language", 11).ToList();
        setting.gameObject.SetActive(false);
        // The listener names its method as a string ("StartGame" here, "Show" below), so the
        // string must stay in step with the method on the target.
        Child<Button>(canvas, "btnPlay").onClick.AddPersistentListener(home, "StartGame");
        Child<Button>(canvas, "btnSetting").onClick.AddPersistentListener(setting, "Show");
        // The quick sound and music switches, each with the marker it shows when off.
        foreach (ButtonController.Method method in new[] { ButtonController.Method.Sound, ButtonController.Method.Music })
        {
            // Object names come from the enum member, lowercased: Sound gives "soundButton" and
            // Music gives "musicButton".
            ButtonController button = ColliderButton<ButtonController>(canvas, method.ToString().ToLower() + "Button");
            button.methodName = method;
            // gob is the button's "off" child, one per switch.
            button.gob = Child<Transform>(button, "off").gameObject;
        }
        Add<ButtonController>("ButtonController");
        Add<GoldInapp>("GoldInapp");
        Add<EventBackButton>("EventBackButton").type = 0;
        RewardAll();
        Add<EventController>("EventController");
        // Giftcontrol gets three subscription sprites, subscription0 to subscription2.
        Add<Giftcontrol>("Giftcontrol").listSubs = Sprites("subscription", 3).ToList();
        Add<ButtonEvent>("ButtonEvent");
        Add<UIQuest>("UIQuest");
        Add<AchivementNotiController>("AchivementNotiController");
        // The Facebook panel draws over popups: HomeController hides it (its avatar) while one is open.
        GameObject avatar = new GameObject("avatar");
        // avatar is a root object, outside the canvas.
        controller.avatar = avatar;
        FaceBookLoginButton facebook = Child<FaceBookLoginButton>(avatar.transform, "FaceBookLoginButton");
        facebook.gameObject.AddComponent<SpriteRenderer>();
        facebook.gameObject.AddComponent<BoxCollider2D>();
        facebook.gameObject.AddComponent<ImageChange>().listSprite = Sprites("facebook", 2);
        // Four claimGold buttons, each created with a SpriteRenderer, an ImageChange and a
        // collider. The loop below then gives each one three looks.
        facebook.claimGold = Many<EventClickButton>(facebook, "claimGold", 4, typeof(SpriteRenderer), typeof(ImageChange), typeof(BoxCollider2D));
        foreach (EventClickButton claim in facebook.claimGold) claim.GetComponent<ImageChange>().listSprite = Sprites("claimGold", 3);
        // Four gold markers, each given two looks, listGold0 and listGold1.
        facebook.listGold = Many<ImageChange>(facebook, "listGold", 4, typeof(SpriteRenderer));
        foreach (ImageChange gold in facebook.listGold) gold.listSprite = Sprites("listGold", 2);
        // The remaining Home parts come after the shared objects; only HomePvP is given the
        // canvas.
        HomePvP(canvas);
        HomeUpgrade();
        HomeEvent();
        HomeShop();
        HomeDaily();
        HomeSocial();
    }

    /// <summary>The reward screen: a sprite per reward id (1-based, up to 32) and five reward slots (a pack's most).</summary>
    static void RewardAll()
    {
        UIRewardAll reward = Add<UIRewardAll>("UIRewardAll");
        reward.sprItem = Sprites("item", 32).ToList();
        // Five image slots and five reward items, imgItem0 to imgItem4 and itemReward0 to
        // itemReward4, both kept as lists.
        reward.imgItem = Many<Image>(reward, "imgItem", 5).ToList();
        reward.itemReward = Many<ItemRewardAll>(reward, "itemReward", 5).ToList();
        // The reward panels show only while a reward is given.
        reward.uiReward = Child<Transform>(reward, "uiReward").gameObject;
        reward.uiReward.SetActive(false);
        reward.uiRewardResult = Child<Transform>(reward, "uiRewardResult").gameObject;
        reward.uiRewardResult.SetActive(false);
    }

    /// <summary>The level map (first campaign levels), the boss tab's 30 boss pages and the endless tab.</summary>
    static void ChoseLevel()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 1;
        Add<GoldInapp>("GoldInapp");
        Canvas canvas = Add<Canvas>("Canvas");
        UIChooseLevel choose = Child<UIChooseLevel>(canvas, "UIChooseLevel");
        Transform map = Child<Transform>(choose, "map");
        choose.groupCampaign = map.gameObject;
        // Twelve items, level1 to level12. Each LevelItem.level holds its own number, and each
        // item loads its own StarOfLevel prefab.
        for (int level = 1; level <= 12; level++)
        {
            LevelItem item = Child<LevelItem>(map, "level" + level);
            item.level = level;
            item.gameObject.AddComponent<Image>();
            item.gameObject.AddComponent<Button>();
            Child<Text>(item, "txtLevel");
            item.star = Resources.Prefab("StarOfLevel");
            choose.listLevel.Add(item);
        }
        // Names run "Boss 1" to "Boss 30".
        choose.listNameBoss = Enumerable.Range(1, 30).Select(i => "Boss " + i).ToArray();
        ChoselevelManager tabs = Add<ChoselevelManager>("ChoselevelManager");
        // Each tab is a collider button with two looks.
        tabs.btnBoss = Switch(ColliderButton<EventClickButton>(tabs, "btnBoss"), 2);
        tabs.btnCampaign = Switch(ColliderButton<EventClickButton>(tabs, "btnCampaign"), 2);
        tabs.btnEndless = Switch(ColliderButton<EventClickButton>(tabs, "btnEndless"), 2);
        UIChooseBoss boss = Child<UIChooseBoss>(canvas, "UIChooseBoss");
        OnlyBossTypeManager bosses = Add<OnlyBossTypeManager>("OnlyBossTypeManager");
        boss.onlyBoss = bosses;
        choose.groupBoss = boss.gameObject;
        // The tab manager and UIChooseLevel point at the same map and boss objects, so switching
        // tabs shows the same groups either one refers to.
        tabs.groupCampaign = map.gameObject;
        tabs.groupBoss = boss.gameObject;
        // Three star markers, each paired with a current and a max text at the same index.
        bosses.stars = Many<Transform>(bosses, "star", 3).Select(t => t.gameObject).ToArray();
        bosses.currentCr = Many<TextMesh>(bosses, "currentCr", 3);
        bosses.maxCr = Many<TextMesh>(bosses, "maxCr", 3);
        bosses.bossListView = Many<CheckBoss>(bosses, "boss", 30, typeof(SpriteRenderer));
        // Boss i gets level (i + 1) * 4: boss0 gets 4, boss1 gets 8 and boss29 gets 120.
        for (int i = 0; i < bosses.bossListView.Length; i++) bosses.bossListView[i].lvBoss = (i + 1) * 4;
        // The older collider-button difficulty and item pickers, closed.
        ConfigDifficulCampaign difficulty = Add<ConfigDifficulCampaign>("ConfigDifficulCampaign");
        difficulty.next = ColliderButton<EventClickButton>(difficulty, "next");
        difficulty.back = ColliderButton<EventClickButton>(difficulty, "back");
        difficulty.startGame = ColliderButton<EventClickButton>(difficulty, "startGame");
        difficulty.gameObject.SetActive(false);
        DialogItemManager items = Add<DialogItemManager>("DialogItemManager");
        // Five item slots, each given a "count" text child. Slots 0 to 4 become life, powerUp,
        // superPower, boom and shied in that order.
        SpriteRenderer[] counts = Many<SpriteRenderer>(items, "item", 5);
        foreach (SpriteRenderer count in counts) Child<TextMesh>(count, "count");
        items.life = counts[0];
        items.powerUp = counts[1];
        items.superPower = counts[2];
        items.boom = counts[3];
        items.shied = counts[4];
        // Eleven looks, spaceShip0 to spaceShip10.
        items.spaceShip = Switch(Child<SpriteRenderer>(items, "spaceShip"), 11).GetComponent<ImageChange>();
        items.gameObject.SetActive(false);
        ChoseLevelTournament();
        // The endless part receives the choose panel, the tab manager and the boss manager built
        // above.
        ChoseLevelEndless(choose, tabs, bosses);
        ChoseLevelSocial();
    }

    /// <summary>A loading screen: its bar and the flag of the mode it loads (campaign when none).</summary>
    static LoadingController Loading()
    {
        // Each loading scene gets its own camera and canvas.
        Camera();
        LoadingController loading = Child<LoadingController>(Add<Canvas>("Canvas"), "LoadingController");
        loading.gameObject.AddComponent<Image>();
        // The controller is returned so the table's entries can set its mode flag after the scene
        // objects exist.
        return loading;
    }
}
