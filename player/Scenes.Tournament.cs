// Part of the scene table (Scenes.cs): the tournament. Tournament (its state panels with rank
// rows), GameTournament (an endless run on the tournament's waves) and TourLeaderBoard (the
// all-time board); ChoseLevel's tournament button needs the scene's FBManager for its login check.
using ElbeRix;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void ChoseLevelTournament()
    {
        Add<FBManager>("FBManager");
    }

    static void Tournament()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 1;
        Add<GoldInapp>("GoldInapp");
        RewardAll();
        Canvas canvas = Add<Canvas>("Canvas");
        TournamentManager manager = Child<TournamentManager>(canvas, "TournamentManager");
        manager.loading = Child<Text>(Child<Transform>(canvas, "loadingPanel"), "loading");
        manager.tournamentOnGoingUI = TourPanel<OnGoingTournament>(canvas);
        Button play = Child<Button>(manager.tournamentOnGoingUI, "playButton");
        play.onClick.AddPersistentListener(manager.tournamentOnGoingUI, "OnPlayNowButtonClick");
        manager.tournamentOnGoingUI.playButton = play.gameObject;
        OnRewardingTournament reward = TourPanel<OnRewardingTournament>(canvas);
        Button claim = Child<Button>(reward, "claimButton");
        claim.onClick.AddPersistentListener(reward, "OnClaimClick");
        reward.claimButton = claim.gameObject;
        reward.allChest = Sprites("chest", 2);
        manager.tournamentOnRewardUI = reward;
        manager.tournamentWaitNextUI = Child<OnWaitNextTournament>(canvas, "OnWaitNextTournament");
        manager.tournamentWaitNextUI.gameObject.SetActive(false);
        manager.tournamentEndUI = Child<Transform>(canvas, "tournamentEndUI").gameObject;
        manager.tournamentEndUI.SetActive(false);
        Child<Button>(canvas, "btnLeaderBoard").onClick.AddPersistentListener(manager, "OnLeaderBoardClick");
    }

    /// <summary>A tournament panel, closed: its rows of the top ten players with the reward of each place.</summary>
    static T TourPanel<T>(Component parent) where T : OnGoingTournament
    {
        T panel = Child<T>(parent, typeof(T).Name);
        panel.rewardIconSprites = Sprites("rewardIcon", 2);
        panel.layoutGroupTrans = Child<Transform>(panel, "rows");
        foreach (TourUserRankItem row in RankRows<TourUserRankItem>(panel.layoutGroupTrans, TourConst.MAX_TOUR_TOP_USER))
        {
            row.rewardIconSprites = Sprites("rewardIcon", 2);
            row.chessType = Child<ImageChange>(row, "chessType");
            row.chessType.gameObject.AddComponent<Image>();
            row.chessType.listSprite = Sprites("chest", 2);
        }
        panel.gameObject.SetActive(false);
        return panel;
    }

    /// <summary>count rank rows under parent, each with the looks of the top three places and the rest.</summary>
    static T[] RankRows<T>(Transform parent, int count) where T : BaseRankItem
    {
        T[] rows = Many<T>(parent, "row", count);
        foreach (T row in rows)
        {
            row.backgrounds = Sprites("rankBackground", 4);
            row.topIcons = Sprites("topIcon", 4);
        }
        return rows;
    }

    /// <summary>The tournament's run: endless waves from TournamentLevelGenerator, three lives, the result sent at the end.</summary>
    static void GameTournament()
    {
        GameManager game = PlayScene<GameManager>();
        game.endless = true;
        game.isTournament = true;
        LevelManager level = Add<LevelManager>("LevelManager");
        level.endless = true;
        level.isTournament = true;
        level.titleWave = TitleWave(level.transform);
        Add<TournamentLevelGenerator>("TournamentLevelGenerator");
        Add<HackChecker>("HackChecker");
        BossNames();
        Ship();
        Interface();
        UIGameplay ui = Object.FindObjectOfType<UIGameplay>();
        ui.endless = true;
        ui.dialogEndless = Child<Transform>(ui, "dialogEndless").gameObject;
        ui.btnHomeTournament = Child<Button>(ui.dialogEndless.transform, "btnHomeTournament");
        ui.dialogEndless.SetActive(false);
    }

    /// <summary>The all-time board: a row for each of its players.</summary>
    static void TourLeaderBoard()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 7;
        RewardAll();
        Canvas canvas = Add<Canvas>("Canvas");
        GameObject board = Child<Transform>(canvas, "TourLeaderboard").gameObject;
        TourLeaderboard leaderboard = board.AddComponent<TourLeaderboard>();
        leaderboard.Content = Child<Transform>(board.transform, "Content");
        RankRows<TourTopUserRankItem>(leaderboard.Content, TourConst.MAX_TOUR_TOP_ALL_USER);
    }
}
