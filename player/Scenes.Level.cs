// Part of the scene table (Scenes.cs): the Level scene, where a campaign level (or the first-run
// tutorial) is played.
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Level()
    {
        PlayScene<GameManager>();
        if (TSingleton<GameContext>.Instance.isTutorial)
        {
            // Stands for the tutorial level, which GameManager doesn't load: its waves are
            // LevelTutorial-1, LevelTutorial-2 and the tutorial boss.
            LevelManager tutorial = Add<LevelManager>("LevelTutorial");
            tutorial.waveLength = 3;
            tutorial.titleWave = TitleWave(tutorial.transform);
        }
        BossNames();
        Ship();
        Interface();
    }

    /// <summary>What every mode's play scene holds besides its waves, ship and play screen.</summary>
    static T PlayScene<T>() where T : GameManager
    {
        Camera().AddComponent<CameraFollow>();
        Add<SpawnPool>("Pools").poolName = "Pools";
        T game = Add<T>(typeof(T).Name);
        Add<FBManager>("FBManager");
        Add<TimeController>("TimeController");
        Add<EventBackButton>("EventBackButton").type = 3;
        Add<GoldInapp>("GoldInapp");
        Add<DropCrystalView>("DropCrystalView");
        RewardAll();
        return game;
    }

    /// <summary>The boss's name shown as a boss wave comes: a name for each boss level's boss (level / 4, up to level 120).</summary>
    static void BossNames()
    {
        NameBossView nameBoss = Add<NameBossView>("NameBossView");
        nameBoss.gameObject.AddComponent<SpriteRenderer>();
        nameBoss.nameBoss = Child<TextMesh>(nameBoss, "nameBoss");
        nameBoss.listName = Enumerable.Range(1, 30).Select(i => "Boss " + i).ToArray();
    }

    /// <summary>The play screen's top bar (power, level, lives, score), its dimmer and the save-me dialog.</summary>
    static UIGameplay PlayScreen()
    {
        Canvas canvas = Add<Canvas>("Canvas");
        UIGameplay ui = Child<UIGameplay>(canvas, "UIGameplay");
        ui.uiObj = Child<Transform>(ui, "uiObj").gameObject;
        Child<PowerController>(ui.uiObj.transform, "PowerController");
        Child<LevelChontroller>(ui.uiObj.transform, "LevelChontroller");
        Child<GroupLife>(ui.uiObj.transform, "GroupLife");
        ui.scoreController = Child<Score>(ui.uiObj.transform, "Score");
        ui.bgDark = Child<Image>(ui, "bgDark").gameObject;
        ui.bgDark.SetActive(false);
        ui.dialogSaveMe = Child<UISaveMe>(ui, "dialogSaveMe").gameObject;
        ui.dialogSaveMe.SetActive(false);
        return ui;
    }

    /// <summary>The wave caption (a level prefab's too): "1/6" on itself, "Round" on its first child.</summary>
    internal static GameObject TitleWave(Transform parent)
    {
        TextMesh title = new GameObject("titleWave").AddComponent<TextMesh>();
        title.transform.SetParent(parent, false);
        Child<TextMesh>(title, "round");
        title.gameObject.SetActive(false);
        return title.gameObject;
    }

    /// <summary>The ship: a look per ship type, the laser ships' beams, and the bomb and shield buttons above it.</summary>
    static void Ship()
    {
        GameObject go = new GameObject("Player");
        go.tag = "Player";
        go.transform.position = new Vector3(0f, -4f, 0f);
        go.AddComponent<CircleCollider2D>().radius = 0.25f;
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        go.AddComponent<PlayerController>();
        go.AddComponent<TouchController>();
        Player player = go.AddComponent<Player>();
        player.playerType = new GameObject[10];
        for (int i = 0; i < player.playerType.Length; i++)
        {
            player.playerType[i] = Child<SpriteRenderer>(player, "ship" + (i + 1)).gameObject;
            player.playerType[i].SetActive(false);
        }
        Child<TwoDLaserPack.LineBasedLaser>(player.playerType[4].transform, "laser");
        player.ship10Controller = player.playerType[9].AddComponent<Ship10Controller>();
        player.ship10Controller.ballShip10 = new GameObject[5];
        for (int i = 0; i < 5; i++) player.ship10Controller.ballShip10[i] = Child<Image>(player.ship10Controller, "ball" + i).gameObject;
        // The laser ship's looks by skin (ItemManager.indexSkinSpaceship5).
        player.laserSkills = new GameObject[3];
        player.lazeMain = new LineRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            player.lazeMain[i] = Child<LineRenderer>(player.playerType[4].transform, "lazeMain" + i);
            player.laserSkills[i] = player.lazeMain[i].gameObject;
        }
        player.safeZone = Child<Transform>(player, "safeZone").gameObject;
        player.safeZone.SetActive(false);
        player.safeSpaceShip8 = Child<Transform>(player, "safeSpaceShip8").gameObject;
        player.safeSpaceShip8.SetActive(false);
        player.explo = Resources.Prefab("Explosion");
        ItemInGamePlay items = Child<ItemInGamePlay>(player, "ItemInGamePlay");
        items.objBoom = Child<Button>(items, "objBoom").gameObject;
        items.objBoom.GetComponent<Button>().onClick.AddPersistentListener(items, "BoomClick");
        items.objInvisiable = Child<Button>(items, "objInvisiable").gameObject;
        items.objInvisiable.GetComponent<Button>().onClick.AddPersistentListener(items, "InviClick");
        items.objShied = Child<Transform>(items, "objShied").gameObject;
        items.objBoom.SetActive(false);
        items.objInvisiable.SetActive(false);
        items.objShied.SetActive(false);
    }

    /// <summary>The play screen: the top bar, the pause button, and the save-me, win and lose dialogs.</summary>
    static void Interface()
    {
        UIGameplay ui = PlayScreen();
        ui.btnPause = Child<Button>(ui, "btnPause");

        UIEndgameController win = Child<UIEndgameController>(ui, "dialogWin");
        win.isWin = true;
        ui.btnHomeWin = Child<Button>(win, "btnHomeWin");
        ui.btnReplayWin = Child<Button>(win, "btnReplayWin");
        ui.btnNext = Child<Button>(win, "btnNext");
        ui.dialogWin = win.gameObject;
        ui.dialogWin.SetActive(false);

        UIEndgameController lose = Child<UIEndgameController>(ui, "dialogLose");
        ui.btnUpgrade = Child<Button>(lose, "btnUpgrade");
        ui.btnHomeLose = Child<Button>(lose, "btnHomeLose");
        ui.btnReplayLose = Child<Button>(lose, "btnReplayLose");
        ui.dialogLose = lose.gameObject;
        ui.dialogLose.SetActive(false);

        UIRecommendInGame recommend = Child<UIRecommendInGame>(ui, "uiRecommend");
        recommend.panelRecommend = Child<Transform>(recommend, "panelRecommend").gameObject;
        recommend.panelRecommend.SetActive(false);
        recommend.listIcon = Sprites("ship", 10).ToList();
        ui.uiRecommend = recommend;
        ui.uiDoubleGold = Child<UIDoubleGold>(ui, "uiDoubleGold");
        ui.uiDoubleGold.btnVideo = Child<Button>(ui.uiDoubleGold, "btnVideo");
        ui.uiDoubleGold.btnVideo.onClick.AddPersistentListener(ui.uiDoubleGold.btnVideo.gameObject.AddComponent<ButtonController>(), "DoubleGold");
        ui.uiDoubleGold.gameObject.SetActive(false);
        LevelShop(ui);
    }
}
