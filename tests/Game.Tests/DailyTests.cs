/*
 * Drives the game through PlayerProcess: each test writes a save (and for some a database),
 * replays a scripted list of waits, taps and screen dumps through Run, then checks the printed
 * output and the prefs or database written back. Output is split on the "scene: " marker, so each
 * element after index 0 holds one screen dump in command order. Several tests call Run more than
 * once on the same player, so a later run starts from whatever the earlier run saved.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The daily gift, daily quests and tasks, achievements, VIP, subscription bonus,
/// gift code, service menu and messages.
/// </summary>
public class DailyTests
{
    /// <summary>
    /// Shared prefix that opens the level picker and starts campaign level 1; tests append their
    /// own waits and taps with Concat.
    /// </summary>
    static readonly string[] PlayLevel1 = { "wait 1", "tap btnPlay", "wait 2", "tap level1", "tap btnStart" };

    /// <summary>A save past the tutorial last seen a year ago, so the start opens a new day's gift.</summary>
    static void SaveNewDay(PlayerProcess player, string more)
    {
        // The JSON is built by hand: more must start with a comma because it is appended straight
        // after the Year value. The year is the clock's year minus one, so the stored day is
        // always in the past and the start counts as a new day.
        player.Save("{\"firstTutorialPass\":1,\"Day\":1,\"Year\":" + (DateTime.Now.Year - 1) + more + "}");
    }

    /// <summary>
    /// The first screen is dumped before any tap, so the gift popup must open by itself; day3 is
    /// not today's gift and is expected to give nothing, while day8 takes today's gift, recorded
    /// below as DayReturn 9.
    /// </summary>
    [Fact]
    public void DailyGiftOnlyTakesTodaysDayAndVip9DoublesItWithTheVipExtras()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            SaveNewDay(player, ",\"Level\":1,\"DayReturn\":8,\"Vip\":9");
            string output = player.Run("wait 1", "screen", "tap day3", "tap day8", "wait 2", "screen", "quit");
            // screens[0] is the text before the first dump, so screens[1] is the first "screen"
            // command and screens[2] the one after the taps.
            string[] screens = output.Split("scene: ");
            Assert.Contains("popups: UIDailyGiftNew(Clone)", screens[1]);
            // Day 9 is 2000 gold, doubled at VIP 9, and VIP adds 1000 gold, a crystal and a spin.
            Assert.Contains("UIRewardAll/itemReward0/txtValue: 4000", screens[2]);
            string prefs = player.Prefs();
            Assert.Contains("\"DayReturn\": 9", prefs);
            // With no Gold in the save, 5000 is the doubled gift's 4000 plus the VIP's 1000.
            Assert.Contains("\"Gold\": 5000", prefs);
            Assert.Contains("\"TotalCrystal\": 1", prefs);
            Assert.Contains("\"NumSpin\": 1", prefs);
        }
    }

    /// <summary>
    /// Runs the same commands twice without changing the save's day, so the second draw must repeat
    /// the first.
    /// </summary>
    [Fact]
    public void QuestsDrawnAtTheStartAreKeptForTheDay()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            string[] commands = { "wait 1", "tap btnQuest", "screen", "quit" };
            // Only lines naming a quest are kept, so the comparison covers the drawn quests and
            // nothing else on the screen.
            string[] first = player.Run(commands).Split('\n').Where(l => l.Contains("txtNameQuest")).ToArray();
            string[] again = player.Run(commands).Split('\n').Where(l => l.Contains("txtNameQuest")).ToArray();
            // Six names, one per quest slot; Assert.Equal on the arrays also checks their order.
            Assert.Equal(6, first.Length);
            Assert.Equal(first, again);
        }
    }

    [Fact]
    public void BoosterQuestAdvancedInPlayIsClaimedWithItsMilestoneAndTheTaskAndQuestBadgesShow()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // ItemQuestProgress5 starts at 2, so one more booster use completes the three-booster
            // quest listed as quest4; NumBoom 1 gives the single bomb that is selected before the
            // start and fired in play.
            player.SaveHome(",\"IsNewDailyQuest\":1,\"ItemQuestId1\":1,\"ItemQuestId2\":5,\"ItemQuestId3\":9,\"ItemQuestId4\":12,"
                + "\"ItemQuestId5\":15,\"ItemQuestId6\":18,\"ItemQuestProgress5\":2,\"DTBoss\":300,\"NumBoom\":1");
            // Tapping a badge that is showing prints "has no button", which is how the two badge
            // checks below find them before the task screen is opened.
            string output = player.Run(new[] { "wait 1", "tap btnPlay", "wait 2", "tap level1", "tap btnBomb", "tap btnStart",
                "wait 6", "touch 0 -4", "release", "tap objBoom", "touch 0 -4", "wait 78",
                "tap btnHomeWin", "wait 3", "tap dailyTaskButton/notification", "tap btnQuest/notiQuest", "tap dailyTaskButton", "wait 2", "screen",
                "tap quest4/btnClaim", "wait 2", "tap btnClaimStep1", "wait 2", "screen", "quit" });
            // A badge that shows is found (and has nothing to tap).
            Assert.Contains("dailyTaskButton/notification has no button", output);
            Assert.Contains("btnQuest/notiQuest has no button", output);
            string[] screens = output.Split("scene: ");
            // The first dump must be the daily task scene, with quest4 ready to claim.
            Assert.StartsWith("DailyTask", screens[1]);
            Assert.Contains("quest4/txtNameQuest: Use 3 boosters", screens[1]);
            Assert.Contains("quest4/btnClaim/txtClaim: Claim", screens[1]);
            // screens[2] follows both the quest claim and the first milestone claim.
            Assert.Contains("quest4/btnClaim/txtClaim: Done", screens[2]);
            Assert.Contains("txtQuestComplete: Quests completed: 1", screens[2]);
            string prefs = player.Prefs();
            // The level's 1000, the quest's 500 and the first milestone's 500.
            Assert.Contains("\"Gold\": 2000", prefs);
            // The day's gold per mode goes on from the save: the win's 1000 in campaign, boss kept.
            Assert.Contains("\"DTCampaign\": 1000", prefs);
            Assert.Contains("\"DTBoss\": 300", prefs);
            // ClaimDailyQuest1 1 records that the first milestone was taken.
            Assert.Contains("\"ClaimDailyQuest1\": 1", prefs);
        }
    }

    [Fact]
    public void AchievementAdvancedByAWinIsClaimedForItsCrystalAndMovesToTheNextTier()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Four saved campaign wins plus this one make 5, reaching the "Win 5 campaign levels"
            // tier of achievement4.
            player.SaveHome(",\"timesVictoryCampaign\":4");
            string output = player.Run(PlayLevel1.Concat(new[] { "wait 75", "tap btnHomeWin", "wait 3", "tap achievementButton/noti",
                "tap achievementButton", "wait 2", "screen", "tap achievement4/btnGet", "tap achievement4/btnGet", "wait 2", "screen", "quit" }).ToArray());
            Assert.Contains("achievementButton/noti has no button", output);
            string[] screens = output.Split("scene: ");
            // "Achivement" is the scene name as the game prints it.
            Assert.StartsWith("Achivement", screens[1]);
            Assert.Contains("achievement4/title: Win 5 campaign levels", screens[1]);
            Assert.Contains("achievement4/txtCurrent: 5", screens[1]);
            Assert.Contains("achievement4/title: Win 20 campaign levels", screens[2]);
            Assert.Contains("GoldInapp/txtCrystal: 1", screens[2]);
            string prefs = player.Prefs();
            Assert.Contains("\"Archiverment4\": 1", prefs);
            Assert.Contains("\"TotalCrystal\": 1", prefs);
        }
    }

    [Fact]
    public void VipRewardIsClaimedOnceLockedOnesGiveNothingAndHelpShowsWhatTheNextRankNeeds()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // VIP 3 with rewards 1 to 3 claimable; vip1 is tapped twice, vip4 once while still
            // locked.
            player.SaveHome(",\"Vip\":3,\"PointVip\":12,\"CollectVip1\":1,\"CollectVip2\":1,\"CollectVip3\":1");
            string output = player.Run("wait 1", "tap vipButton", "wait 2", "tap vip1", "tap vip1", "tap vip4", "wait 2",
                "tap btnClaimReward", "tap btnHelpVip", "screen", "quit");
            Assert.Contains("scene: Vip", output);
            Assert.Contains("vip1/title: Done", output);
            Assert.Contains("vip4/title: Claim", output);
            // With PointVip 12 the help asks for 8 more, so VIP 4 is reached at 20 points.
            Assert.Contains("UIDialogHelpVip/txtContent2: Spend 8$ more to reach VIP 4.", output);
            string prefs = player.Prefs();
            // One claim of vip1 only: 1000 gold and one shield card level, while the locked vip4
            // leaves the crystals at 0.
            Assert.Contains("\"Gold\": 1000", prefs);
            Assert.Contains("\"CardSheildTime\": 1", prefs);
            Assert.Contains("\"TotalCrystal\": 0", prefs);
            // A card already above the reward's level keeps its level.
            player.Save(prefs.Replace("\"CollectVip1\": 2", "\"CollectVip1\": 1").Replace("\"CardSheildTime\": 1", "\"CardSheildTime\": 3"));
            player.Run("wait 1", "tap vipButton", "wait 2", "tap vip1", "quit");
            Assert.Contains("\"CardSheildTime\": 3", player.Prefs());
        }
    }

    [Fact]
    public void SubscriptionDailyBonusIsNotGivenWhenTheBillingStandInDeclinesTheSubscription()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Level 4 on a new day, so the subscription button and the day gift are both
            // available.
            SaveNewDay(player, ",\"Level\":4");
            string output = player.Run("wait 3", "tap btnSubscription", "tap btnBuy", "wait 1", "screen", "tap btnNo",
                "tap day0", "wait 2", "tap btnClaimReward", "wait 2", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("Payment failed. Please try again.", screens[1]);
            // Without the subscription the reward screen shows no subscription title and the gold
            // is the day0 gift's 1000 alone.
            Assert.DoesNotContain("txtTitleSub", screens[2]);
            Assert.Contains("GoldInapp/txtGold: 1000", screens[2]);
            Assert.DoesNotContain("\"Golden_Subscription\": 1", player.Prefs());
        }
    }

    [Fact]
    public void GiftCodeIsCheckedOnTheStoreUnknownAndUsedCodesAreRefusedAGoodOneIsGrantedInTheGiftScene()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // Set1 is a JSON string inside the JSON, escaped once for the C# literal and once for
            // the outer JSON; its coin and B values come back below as Gold 2000 and NumPower 3.
            player.SaveDatabase("{\"GiftUsers\":{\"SPACE2024\":{\"Tit\":\"Welcome pack\",\"Set1\":\"{\\\"coin\\\":2000,\\\"B\\\":3}\","
                + "\"Set2\":\"{\\\"Data\\\":0}\",\"Set3\":\"{\\\"Data\\\":0}\"}}}");
            // Local function building one run that types a code, checks it and dumps one screen,
            // so each code gets a fresh run.
            string[] enter(string code) => new[] { "wait 1", "tap btnService", "tap btnGift", "type _InputFiled " + code, "tap btnCheck", "wait 2", "screen", "quit" };
            // An unknown code keeps the player on Home with the gift code dialog showing.
            string unknown = player.Run(enter("NOPE"));
            Assert.Contains("scene: Home", unknown);
            Assert.Contains("popups: UIDialogGiftCode(Clone)", unknown);
            string granted = player.Run(enter("SPACE2024"));
            Assert.Contains("scene: Gift", granted);
            Assert.Contains("ManagerGift/Tit: Welcome pack", granted);
            Assert.Contains("ManagerGift/data0: 2000", granted);
            // The same good code a second time is refused with the dialog, and Gold stays at 2000,
            // showing it was granted only once.
            string used = player.Run(enter("SPACE2024"));
            Assert.Contains("popups: UIDialogGiftCode(Clone)", used);
            string prefs = player.Prefs();
            Assert.Contains("\"Gold\": 2000", prefs);
            Assert.Contains("\"NumPower\": 3", prefs);
        }
    }

    [Fact]
    public void OneTimeGiftCodeIsTakenOffTheStoreOnceUsed()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // DanB 5 is expected to come back as 5 crystals.
            player.SaveDatabase("{\"GiftUsers\":{\"OT7\":{\"Tit\":\"Once\",\"Set1\":\"{\\\"DanB\\\":5}\",\"Set2\":\"{\\\"Data\\\":0}\",\"Set3\":\"{\\\"Data\\\":0}\"}}}");
            // "scene Gift" without a colon comes from the wait line, so no screen dump is needed
            // to see the Gift scene.
            Assert.Contains("scene Gift", player.Run("wait 1", "tap btnService", "tap btnGift", "type _InputFiled OT7", "tap btnCheck", "wait 2", "quit"));
            Assert.Contains("\"TotalCrystal\": 5", player.Prefs());
            // The one-time code must be gone from the database after use.
            Assert.DoesNotContain("OT7", player.Database());
        }
    }

    [Fact]
    public void ServiceMenuMessageAndAboutReachTheirLinksAndShowTheVersion()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":4");
            player.SaveDatabase("{\"MessageAlien\":{\"type\":1,\"Content\":\"New season starts today!\",\"Url\":\"https://news.example/season\"}}");
            // The message dialog is dumped, its link opened and closed; the second tap on
            // btnMessage is expected to fail because the button is no longer active.
            string output = player.Run("wait 3", "tap btnMessage", "screen", "tap btnGoPage", "tap btnOk", "tap btnMessage",
                "tap btnService", "tap btnFanpage", "tap btnMore", "tap btnAbout", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("UIDialogMessage(Clone)/txtContent: New season starts today!", screens[1]);
            Assert.Contains("tap: no active object named btnMessage", output);
            Assert.Contains("AboutUs(Clone)/gameVersion: Version: 5.38", screens[2]);
            // player.Log records each Application.OpenURL call, so the three links are checked
            // there.
            Assert.Contains("Application.OpenURL: https://news.example/season", player.Log);
            Assert.Contains("Application.OpenURL: https://www.facebook.com/ExampleGamePage/", player.Log);
            Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/dev?id=0000000000000000000", player.Log);
            // A message of type 0 has no link to open.
            player.SaveDatabase("{\"MessageAlien\":{\"type\":0,\"Content\":\"Thanks for playing!\"}}");
            // With type 0 the dialog opens but btnGoPage is not active.
            Assert.Contains("tap: no active object named btnGoPage", player.Run("wait 3", "tap btnMessage", "tap btnGoPage", "quit"));
        }
    }

    [Fact]
    public void ABossModeWinAndAnEndlessRunAdvanceTheDaysBossAndEndlessQuests()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The day's boss quest is 6 (defeat bosses), its endless quest 10 (reach a wave).
            player.SaveHome(",\"Level\":5,\"LevelBoss\":4,\"LevelBossSee\":4,\"IsNewDailyQuest\":1,\"ItemQuestId1\":1,\"ItemQuestId2\":6,"
                + "\"ItemQuestId3\":10,\"ItemQuestId4\":12,\"ItemQuestId5\":15,\"ItemQuestId6\":18");
            // One Easy boss win, then an endless run that is left to play for 120 seconds before
            // quitting.
            player.Run("wait 1", "tap btnPlay", "wait 2", "tap btnBoss", "tap btnEasy", "wait 40", "tap btnHomeWin", "wait 2",
                "tap btnPlay", "wait 2", "tap btnEndless", "tap btnPlayEndless", "tap btnStart", "wait 120", "quit");
            string prefs = player.Prefs();
            Assert.Contains("\"ItemQuestProgress2\": 1", prefs);
            // The endless quest's progress must equal whatever HighWave the run saved, so it is
            // read back rather than fixed.
            string wave = System.Text.RegularExpressions.Regex.Match(prefs, "\"HighWave\": (\\d+)").Groups[1].Value;
            Assert.Contains("\"ItemQuestProgress3\": " + wave, prefs);
        }
    }
}
