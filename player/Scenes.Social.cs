// Part of the scene table (Scenes.cs): Facebook, leaderboards and cloud save (the parts of Home
// and ChoseLevel they need, NewLeaderBoard and the older LeaderBroad board), the sample scenes
// and the designer tools' scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Facebook starts with Home; the new and the older leaderboard buttons.</summary>
    static void HomeSocial()
    {
        GameObject.Find("FBManager").GetComponent<FBManager>().InitFacebook = true;
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        LeaderboardNew board = ColliderButton<LeaderboardNew>(canvas, "btnLeaderboard");
        // Shown instead of the board while not logged in.
        board.NewBotton = ColliderButton<NewBottonleaderboard>(canvas, "btnLoginLeaderboard").gameObject;
        board.NewBotton.SetActive(false);
        ColliderButton<ButtonController>(canvas, "btnLeaderBroad").methodName = ButtonController.Method.LeaderBoard;
    }

    /// <summary>Friends' avatars over their levels, and the list of friends on one level.</summary>
    static void ChoseLevelSocial()
    {
        foreach (LevelItem item in Object.FindObjectsOfType<LevelItem>()) item.obMove = Resources.Prefab("FriendAvatar");
        GroupFriendsView group = Add<GroupFriendsView>("GroupFriendsView");
        group.transform.position = new Vector3(10f, 0f, 0f);
        group.btnClose = ColliderButton<EventClickButton>(group, "btnClose");
        group.listFriend = Many<EventClickButton>(group, "friend", 5, typeof(BoxCollider2D));
        group.avataList = Many<Image>(group, "avatar", 5);
    }

    /// <summary>The board: a global and a country tab of 40 rows each, and the player's own row.</summary>
    static void NewLeaderBoard()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 4;
        Add<FBManager>("FBManager").InitFacebook = true;
        Canvas canvas = Add<Canvas>("Canvas");
        ManagerLeaderBoard manager = Child<ManagerLeaderBoard>(canvas, "ManagerLeaderBoard");
        manager.global = Child<Image>(manager, "btnGlobal");
        manager.global.gameObject.AddComponent<Button>().onClick.AddPersistentListener(manager, "ButtonGloabal");
        manager.Fre = Child<Image>(manager, "btnCountry");
        manager.Fre.gameObject.AddComponent<Button>().onClick.AddPersistentListener(manager, "ButtonFre");
        manager.srcall = Scroll(manager, "GLOBLA");
        manager.GLOBLA = manager.srcall.gameObject;
        manager.srcfr = Scroll(manager, "FRE");
        manager.FRE = manager.srcfr.gameObject;
        manager.FRE.SetActive(false);
        manager.ListGloabal = Rows(manager.srcall.content, "global", true);
        manager.ListFre = Rows(manager.srcfr.content, "country", false);
        manager.us = Rows(manager, "user", false, 1)[0];
        manager.us.CurrentUser = true;
        manager.Country = Child<Text>(manager, "txtCountry");
    }

    static ScrollRect Scroll(Component parent, string name)
    {
        ScrollRect scroll = Child<ScrollRect>(parent, name);
        scroll.content = (RectTransform)Child<Image>(scroll, "content").transform;
        return scroll;
    }

    /// <summary>count rows (hidden until filled) for the places 1 to count of a list; tapped for the player's profile.</summary>
    static List<NewLeaerBoard> Rows(Component parent, string name, bool global, int count = 40)
    {
        NewLeaerBoard[] rows = Many<NewLeaerBoard>(parent, name, count, typeof(BoxCollider2D));
        for (int i = 0; i < rows.Length; i++)
        {
            NewLeaerBoard row = rows[i];
            row.top = i + 1;
            row.Globla = global;
            row.name = Child<Text>(row, "txtName");
            row.Level = Child<Text>(row, "txtLevel");
            row.Star = Child<Text>(row, "txtStar");
            row.EndLess = Child<Text>(row, "txtEndless");
            row.star = Many<Image>(row, "star", 3).ToList();
            // A medal per three PvP levels (levels 0 to 15).
            row.typeMedal = Sprites("medal", 6).ToList();
            row.loginFB = Child<Button>(row, "btnLoginFB");
            row.gameObject.SetActive(false);
        }
        return rows.ToList();
    }

    /// <summary>
    /// The older board: its 40 rows and the player's row (a tapped row slides in the detail panel
    /// "Show"), behind a login panel that gives way to the tab bar once Facebook and the database
    /// are ready.
    /// </summary>
    static void LeaderBroad()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 4;
        Add<FBManager>("FBManager").InitFacebook = true;
        Transform show = new GameObject("Show").transform;
        show.position = new Vector3(0f, 10f, 0f);
        ColliderButton<ButonClose>(show, "btnClose").listspace = Sprites("ship", 11);
        demo list = Add<demo>("list");
        ScrollRect scroll = Scroll(list, "scroll");
        list.listLD = Many<leaderboad>(scroll.content, "row", 40, typeof(BoxCollider2D));
        foreach (leaderboad row in list.listLD) row.gameObject.AddComponent<ShowDetailUser>().infor = row;
        list.uesr = Child<leaderboad>(list, "user");
        GameObject loginPanel = new GameObject("loginPanel");
        Loginfacebook login = ColliderButton<Loginfacebook>(loginPanel.transform, "btnLogin");
        login.parent = loginPanel;
        LeaderBoardManager manager = Add<LeaderBoardManager>("tabs");
        login.manager = manager.gameObject;
        manager.a = list;
        manager.scrollrect = scroll;
        manager.friends = Switch(ColliderButton<EventClickButton>(manager, "btnFriends"), 1);
        manager.global = Switch(ColliderButton<EventClickButton>(manager, "btnGlobal"), 1);
        manager.local = Switch(ColliderButton<EventClickButton>(manager, "btnLocal"), 1);
        manager.spriteFriends = manager.friends.GetComponent<SpriteRenderer>();
        manager.spriteGlobal = manager.global.GetComponent<SpriteRenderer>();
        manager.spriteLocal = manager.local.GetComponent<SpriteRenderer>();
        ChoseButon top = manager.global.gameObject.AddComponent<ChoseButon>();
        top.scrollrect = scroll;
        top.other = new[] { manager.spriteFriends, manager.spriteLocal };
        top.a = list;
        manager.gameObject.SetActive(false);
    }

    /// <summary>The tournament sample's home: a button to the tournament.</summary>
    static void SampleHome()
    {
        Camera();
        ElbeRix.HomeManager home = Add<ElbeRix.HomeManager>("HomeManager");
        Child<Button>(Add<Canvas>("Canvas"), "btnTournament").onClick.AddPersistentListener(home, "OnTournamentClick");
    }

    /// <summary>The tournament sample's game: a score that counts up, then a button that sends it.</summary>
    static void SampleGame()
    {
        Camera();
        Canvas canvas = Add<Canvas>("Canvas");
        ElbeRix.GameManager game = Child<ElbeRix.GameManager>(canvas, "GameManager");
        game.score = Child<Text>(game, "score");
        game.tournamentEvent = Child<Text>(game, "tournamentEvent");
        Button send = Child<Button>(game, "btnSend");
        send.onClick.AddPersistentListener(game, "OnSendClick");
        game.endButton = send.gameObject;
        game.endButton.SetActive(false);
    }

    /// <summary>A sample scene that is its one component.</summary>
    static void Sample<T>() where T : Component
    {
        Camera();
        Add<T>(typeof(T).Name);
    }

    /// <summary>The PvP ranking test: open the ranking, or make up a ranked player.</summary>
    static void TestPVPRanking()
    {
        Camera();
        TestPVPRanking test = Add<TestPVPRanking>("TestPVPRanking");
        Canvas canvas = Add<Canvas>("Canvas");
        Child<Button>(canvas, "btnRanking").onClick.AddPersistentListener(test, "ClickPVPRanking");
        Child<Button>(canvas, "btnAddUser").onClick.AddPersistentListener(test, "ClickAddUser");
    }

    /// <summary>A designer's wave: four enemies whose settings Space writes to Resources/DataEnemy/DesignWave.txt.</summary>
    static void CreateDataChicken()
    {
        Camera();
        GameObject wave = new GameObject("DesignWave");
        wave.AddComponent<CreateDataChicken>();
        for (int i = 0; i < 4; i++)
        {
            Enemy enemy = Child<Enemy>(wave.transform, "enemy" + i);
            enemy.transform.localPosition = new Vector3(-1.8f + 1.2f * i, 3f, 0f);
            enemy.hp = 20f + 10f * i;
            enemy.dropBonus = true;
            enemy.percentBonus = 30;
            enemy.pointForDie = 10;
            enemy.isFire = i % 2 == 0;
            enemy.delayStartFire = 0.2f;
            enemy.speedBullet = 4f;
        }
    }

    /// <summary>A designer's rock wave: three rocks whose settings are written at once to DataRockWave/DesignRocks.</summary>
    static void CreateDataRock()
    {
        Camera();
        GameObject wave = new GameObject("DesignRocks");
        wave.AddComponent<CreateDataRock>();
        for (int i = 0; i < 3; i++)
        {
            Stone rock = Child<Stone>(wave.transform, "rock" + i);
            rock.transform.localPosition = new Vector3(-1.5f + 1.5f * i, 10f + 2f * i, 0f);
            rock.hp = 30 + 10 * i;
            rock.speed = 2f;
            rock.percentBonus = 5 * i;
            rock.dropBonus = i > 0;
            rock.pointForDie = 5;
        }
    }
}
