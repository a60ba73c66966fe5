// Part of the scene table (Scenes.cs): the PvP scenes. The lobby EndLessChose, the waiting rooms
// FindMatchMulti (two players) and RoomPvP (four), the matches MultiPlayerGame and 4PlayerGame,
// and the PvP ranking.
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Home's button to the PvP lobby.</summary>
    static void HomePvP(Canvas canvas)
    {
        ColliderButton<ButtonController>(canvas, "btnPvP").methodName = ButtonController.Method.EndLess;
    }

    /// <summary>The PvP lobby: quick play 1v1 and 1v3, code rooms, the ranking button.</summary>
    static void EndLessChose()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 6;
        Add<GoldInapp>("GoldInapp");
        Add<FBManager>("FBManager");
        RewardAll();
        Child<UIMultiplayer>(Add<Canvas>("Canvas"), "UIMultiplayer");
        Add<PvPModeManager>("PvPModeManager");
    }

    /// <summary>A waiting room: a profile card per player, the room code and the points at stake.</summary>
    static void Room(int players)
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 5;
        RewardAll();
        Canvas canvas = Add<Canvas>("Canvas");
        RoomManager room = Child<RoomManager>(canvas, "RoomManager");
        room.playerProfiles = Many<PvPPlayerProfile>(room, "player", players);
        foreach (PvPPlayerProfile profile in room.playerProfiles)
        {
            profile.rankLayout = Looks(profile, "rankLayout", 5);
            profile.medal = Looks(profile, "medal", 5);
            profile.stars = Enumerable.Range(0, 3).Select(i => Looks(profile, "star" + i, 1)).ToArray();
            profile.avata = Looks(profile, "avata", 11);
        }
        room.betIcon = Looks(room, "betIcon", 2);
        room.leaveButton = Child<Button>(room, "btnLeave").gameObject;
        room.leaveButton.GetComponent<Button>().onClick.AddPersistentListener(room.leaveButton.AddComponent<ClickLeaveRoom>(), "ClickLeave");
    }

    /// <summary>A UI image with an ImageChange of count looks.</summary>
    static ImageChange Looks(Component parent, string name, int count)
    {
        ImageChange look = Child<Image>(parent, name).gameObject.AddComponent<ImageChange>();
        look.listSprite = Sprites(name, count);
        return look;
    }

    /// <summary>A match: the waves the master client generated, a slot per player, the result dialogs.</summary>
    static void Match(int players)
    {
        PvPGameManager game = PlayScene<PvPGameManager>();
        game.endless = true;
        game.multiPlayer = players == 2;
        game.fourPvP = players == 4;
        game.playerInGames = Many<PVPPlayerInGame>(game, "player", players);
        foreach (PVPPlayerInGame slot in game.playerInGames)
        {
            slot.shipIcon = Switch(Child<SpriteRenderer>(slot, "shipIcon"), 40).GetComponent<ImageChange>();
            slot.lifes = Many<Transform>(slot, "life", 3).Select(t => t.gameObject).ToArray();
            slot.watingText = Child<TextMesh>(slot, "nickname").gameObject;
        }
        game.leaderPlayerLayoutPositions = Many<Transform>(game, "leaderPosition", players);
        LevelManager level = Add<LevelManager>("LevelManager");
        level.endless = players == 2;
        level.multiPlayer = players == 2;
        level.fourPlayer = players == 4;
        level.titleWave = TitleWave(level.transform);
        BossNames();
        Ship();
        MatchInterface();
    }

    /// <summary>The play screen of a match: the top bar, and the win and lose dialogs with replay, refind and home.</summary>
    static void MatchInterface()
    {
        UIGameplay ui = PlayScreen();
        MultiDialogWinLose win = Result(ui, "dialogWin");
        win.isWin = true;
        ui.btnHomeWin = Child<Button>(win, "btnHomeWin");
        ui.btnReplayPVPWin = Child<Button>(win, "btnReplayPVPWin");
        ui.btnRefindWin = Child<Button>(win, "btnRefindWin");
        ui.dialogWin = win.gameObject;
        MultiDialogWinLose lose = Result(ui, "dialogLose");
        ui.btnHomeLose = Child<Button>(lose, "btnHomeLose");
        ui.btnReplayPVPLose = Child<Button>(lose, "btnReplayPVPLose");
        ui.btnRefindLose = Child<Button>(lose, "btnRefindLose");
        ui.dialogLose = lose.gameObject;
        win.gameObject.SetActive(false);
        lose.gameObject.SetActive(false);
    }

    static MultiDialogWinLose Result(UIGameplay ui, string name)
    {
        MultiDialogWinLose result = Child<MultiDialogWinLose>(ui, name);
        result.crystal = Child<Transform>(result, "crystal").gameObject;
        result.crystal.SetActive(false);
        return result;
    }

    /// <summary>The ranking: the player's own rank and a row per leaderboard player (50 at most).</summary>
    static void PvPRanking()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 8;
        RewardAll();
        UIPVPRanking ranking = Child<UIPVPRanking>(Add<Canvas>("Canvas"), "UIPVPRanking");
        ranking.listSprRank = Sprites("rank", 5).ToList();
        ranking.listPlayer = Many<UIPlayerElement>(ranking, "row", 50).ToList();
        foreach (UIPlayerElement row in ranking.listPlayer)
        {
            row.id = ranking.listPlayer.IndexOf(row) + 1;
            row.imgStar = Many<Image>(row, "star", 3).ToList();
            row.gameObject.SetActive(false);
        }
        ranking.listStarUser = Many<Transform>(ranking, "starUser", 3).Select(t => t.gameObject).ToList();
        ranking.listStarUserNext = Many<Transform>(ranking, "starUserNext", 3).Select(t => t.gameObject).ToList();
    }
}
