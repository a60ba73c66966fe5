/*
 * Drives a player process through scripted taps, touches and waits against a server data file
 * written beforehand, and checks the tournament's screens, the database and the saved prefs. Each
 * test seeds a save with Player and a tour with Server, runs Commands built from the shared
 * scripts, then splits the output on "scene: " so that each "screen" command's dump can be checked
 * on its own. Server must run before Run, because the tour's phase comes from its start time
 * relative to now.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The tournament and the cheat check. The tournament's server is the Firebase stand-in: each test
/// writes today's config (<data>/firebase-db.json) with one tour that started some minutes ago, so
/// the tour is in its play phase (under 60 minutes) or its reward phase (60 to 75 minutes).
/// </summary>
public class TournamentTests
{
    /// <summary>From Home through the level map, the sign-in popup and the tournament button.</summary>
    static readonly string[] OpenTournament = { "wait 2", "tap btnPlay", "wait 2", "tap btnTournament", "wait 1", "tap btnLogin", "wait 1", "tap btnTournament", "wait 3" };

    /// <summary>Pays and plays: the ship sits where the rows arrive and meets the first boss at wave 6, which takes its three lives.</summary>
    static readonly string[] PlayOnce = { "tap playButton", "wait 1", "touch 0 -4", "touch 0.6 3", "wait 60", "release", "tap btnHomeTournament", "wait 3", "screen" };

    /// <summary>
    /// Flattens the script pieces in order and appends "quit" so that the player process ends after
    /// the last step.
    /// </summary>
    static string[] Commands(params string[][] parts)
    {
        return parts.SelectMany(p => p).Concat(new[] { "quit" }).ToArray();
    }

    /// <summary>A player past level 10 (with the id the boards know it by) who can sign in.</summary>
    static void Player(PlayerProcess player, string more, bool canSignIn = true)
    {
        // The save text is spliced after other fields, so it starts with a comma; a Level key in
        // more comes later and is meant to replace the 11, as the level-10 refusal case depends
        // on.
        player.SaveHome(",\"Level\":11,\"NameUser\":\"Ann\",\"id\":\"me1\"" + more);
        // Without this file the sign-in has no account to return, which the cancel case uses.
        if (canSignIn) File.WriteAllText(Path.Combine(player.DataFolder, "facebook.json"), "{\"id\":\"1001\",\"first_name\":\"Ann\",\"last_name\":\"Lee\",\"friends\":[]}");
    }

    /// <summary>The server's tournament data: today's config (tomorrow's too, for a run past midnight) and more nodes.</summary>
    internal static void Server(PlayerProcess player, int startedMinutesAgo, string fee, string more = "")
    {
        // Start times are counted from yesterday's midnight, so they can pass 24 hours, and the
        // config's date is yesterday's.
        DateTime now = DateTime.Now, day = now.Date.AddDays(-1);
        // Example: at 09:30 with startedMinutesAgo 10 the start is 09:20 today, which is 1440 +
        // 560 = 2000 minutes after yesterday's midnight, giving startTime "33:20".
        int minutes = (int)(now.AddMinutes(-startedMinutesAgo) - day).TotalMinutes;
        string date = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        string config = "{\"date\":\"" + date + "\"," + fee + ",\"numTour\":1,\"startTime\":\"" + (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00")
            + "\",\"playDur\":60,\"rewardDur\":15,\"waitDur\":105}";
        // The same config goes under today's and tomorrow's keys, and the {date} and {start}
        // placeholders in more get the same date and start time, so the detail nodes land under
        // the running tour.
        string json = "{\"TournamentInfo\":{\"" + now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\":" + config + ",\""
            + now.AddDays(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\":" + config + "}" + more.Replace("{date}", date).Replace("{start}", (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00")) + "}";
        player.SaveDatabase(json);
    }

    [Fact]
    public void AJoinedTournamentIsPaidPlayedSentAndRankedAndASecondPlayKeepsThePrizeShare()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Three stars on every campaign level, the last one reached, are no sign of a tampered save.
            Player(player, ",\"Gold\":3000,\"Level\":120" + string.Concat(Enumerable.Range(1, 120).Select(i => ",\"PassCampaign" + i + "\":3")));
            Server(player, 10, "\"req\":1000,\"bonusType\":\"Gold\"");
            string output = player.Run(Commands(OpenTournament, new[] { "screen" }, PlayOnce, PlayOnce));
            // Element 0 is the output before the first dump; 1 is the tournament screen before
            // playing, and 2 and 3 follow the first and second play.
            string[] screens = output.Split("scene: ");
            Assert.StartsWith("Tournament", screens[1]);
            Assert.Contains("OnGoingTournament/players: 0", screens[1]);
            Assert.Contains("OnGoingTournament/playButtonText: 1000", screens[1]);
            // After 10 of the 60 play minutes, the remaining time should start with "00:4".
            Assert.Contains("OnGoingTournament/clock: 00:4", screens[1]);
            Assert.Contains("OnGoingTournament/players: 1", screens[2]);
            // Each play adds its 1000 fee to the pool: 1000 after one play, 2000 after two.
            Assert.Contains("OnGoingTournament/rewards: 1000", screens[2]);
            Assert.Contains("OnGoingTournament/myWave: 6", screens[2]);
            Assert.Contains("rows/row0/nickName: Ann", screens[2]);
            Assert.Contains("rows/row0/wave: 6", screens[2]);
            // The first place's share of the fees is 25 %, halved once: 12 %.
            Assert.Contains("rows/row0/reward: 120", screens[2]);
            Assert.Contains("OnGoingTournament/rewards: 2000", screens[3]);
            Assert.Contains("rows/row0/reward: 240", screens[3]);
            Assert.Contains("\"me1\": {", player.Database());
            Assert.Contains("\"wave\": 6", player.Database());
            // 3000, the first sign-in's 1000, two fees.
            Assert.Contains("\"Gold\": 2000", player.Prefs());
            Assert.Contains("\"playerOnTop\": 1", player.Prefs());
        }
    }

    [Fact]
    public void InTheRewardPhaseThePrizeIsClaimedOnceAndItsScoreGoesOnTheAllTimeBoard()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The save already holds the play phase's result: on top, wave 6 in 00:32.
            Player(player, ",\"TotalCrystal\":5,\"playerOnTop\":1,\"wave\":6,\"matchTime\":\"00:32\"");
            string players = "\"me1\":{\"id\":\"me1\",\"nickname\":\"Ann\",\"wave\":6,\"maTime\":\"00:32\"},\"p2\":{\"id\":\"p2\",\"nickname\":\"Bob\",\"wave\":9,\"maTime\":\"01:10\"},"
                + "\"p3\":{\"id\":\"p3\",\"nickname\":\"Cy\",\"wave\":3,\"maTime\":\"00:20\"}";
            // A full all-time board: 30 players, 300 down to 10.
            string board = string.Join(",", Enumerable.Range(0, 30).Select(i => "\"t" + i + "\":{\"id\":\"t" + i + "\",\"nickname\":\"T" + i + "\",\"score\":" + (300 - 10 * i) + "}"));
            // Sixty-five minutes in is inside the 60-to-75-minute reward phase, so the screen
            // ranks the stored detail with no play.
            Server(player, 65, "\"req\":2,\"bonusType\":\"Crystal\"", ",\"TournamentDetail\":{\"{date}\":{\"{start}\":{\"players\":50,\"rewards\":100,\"playerInfos\":{" + players
                + "}}}},\"AllTournamentLeaderboard\":{" + board + "}");
            string output = player.Run(Commands(OpenTournament, new[] { "screen", "tap claimButton", "wait 2", "screen", "tap claimButton", "tap btnLeaderBoard", "wait 2", "screen" }));
            string[] screens = output.Split("scene: ");
            // Bob's wave 9 beats Ann's 6, so Ann sits in row 1 and gets the second place's prize
            // of 6 crystals.
            Assert.Contains("OnRewardingTournament/rows/row1/nickName: Ann", screens[1]);
            Assert.Contains("OnRewardingTournament/rows/row1/reward: 6", screens[1]);
            Assert.Contains("OnRewardingTournament/claimRewardText: 6", screens[1]);
            Assert.Contains("OnRewardingTournament/contentChest: 2 X", screens[1]);
            // 5 crystals in the save plus the 6 claimed.
            Assert.Contains("GoldInapp/txtCrystal: 11", screens[2]);
            Assert.Contains("UIRewardAll/itemReward0/txtValue: x2", screens[2]);
            // The second tap finds the claim button hidden, so the prize can't be claimed twice.
            Assert.Contains("tap: no active object named claimButton", output);
            Assert.StartsWith("TourLeaderBoard", screens[3]);
            Assert.Contains("Content/row0/nickName: T0", screens[3]);
            // Rows 0 to 27 hold t0 to t27 with scores 300 down to 30; Ann's 30 is placed after the
            // equal score t27 already has, at row 28.
            Assert.Contains("Content/row28/nickName: Ann", screens[3]);
            Assert.Contains("Content/row28/totalScore: 30", screens[3]);
            // t28's 20 moves to the last row and t29's 10 drops off the 30-row board.
            Assert.Contains("Content/row29/totalScore: 20", screens[3]);
            string prefs = player.Prefs();
            Assert.Contains("\"TotalCrystal\": 11", prefs);
            Assert.Contains("\"claim\": 1", prefs);
            // The second place's 30 points; the board's new lowest score is kept apart.
            Assert.Contains("\"tscore\": 30", prefs);
            Assert.Contains("\"mbscore\": 20", prefs);
        }
    }

    [Fact]
    public void AnOnTopFlagKeptFromThePlayPhaseWithNoPlaceOnTheBoardShowsTheRewardPhaseWithNoPrize()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The on-top flag is set, but the detail below lists only Bob.
            Player(player, ",\"playerOnTop\":1");
            Server(player, 65, "\"req\":2,\"bonusType\":\"Crystal\"", ",\"TournamentDetail\":{\"{date}\":{\"{start}\":{\"players\":50,\"rewards\":100,\"playerInfos\":{"
                + "\"p2\":{\"id\":\"p2\",\"nickname\":\"Bob\",\"wave\":9,\"maTime\":\"01:10\"}}}}}");
            string output = player.Run(Commands(OpenTournament, new[] { "screen", "tap claimButton" }));
            Assert.Contains("OnRewardingTournament/rows/row0/nickName: Bob", output);
            // With no row of its own the player's prize shows 0 and the claim button stays hidden.
            Assert.Contains("OnRewardingTournament/claimRewardText: 0", output);
            Assert.Contains("tap: no active object named claimButton", output);
        }
    }

    [Fact]
    public void AnImpossibleSaveIsFlaggedAndItsResultIsNotSent()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // A wave of 999 is what makes the save count as tampered.
            Player(player, ",\"Gold\":3000,\"HighWave\":999");
            Server(player, 10, "\"req\":1000,\"bonusType\":\"Gold\"");
            string output = player.Run(Commands(OpenTournament, PlayOnce));
            Assert.Contains("OnGoingTournament/players: 0", output);
            Assert.Contains("OnGoingTournament/myWave: 0", output);
            // Nothing reaches the server: no detail node and no player count.
            Assert.DoesNotContain("TournamentDetail", player.Database());
            string prefs = player.Prefs();
            Assert.Contains("\"GIANLAN1\": \"gianlan\"", prefs);
            // The gold is still the save's 3000, so no fee was taken.
            Assert.Contains("\"Gold\": 3000", prefs);
        }
    }

    [Theory]
    [InlineData(",\"Level\":10", true, "Pass 10 campaign levels first.")]
    [InlineData("", false, "popups: PopupLoginFB(Clone)")]
    public void TheTournamentButtonRefusesBeforeLevel11AndWhenTheSignInStandInCancels(string save, bool canSignIn, string refusal)
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            Player(player, save, canSignIn);
            Server(player, 10, "\"req\":1000,\"bonusType\":\"Gold\"");
            string output = player.Run(Commands(OpenTournament, new[] { "screen" }));
            // Both refusals leave the player on the level map instead of the tournament.
            Assert.Contains("scene: ChoseLevel", output);
            Assert.Contains(refusal, output);
        }
    }

    [Fact]
    public void ACrystalFeeThePlayerCantPayIsRefusedAndNothingIsTaken()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            Player(player, ",\"TotalCrystal\":1");
            // A fee of 2 crystals against a balance of 1.
            Server(player, 10, "\"req\":2,\"bonusType\":\"Crystal\"");
            string output = player.Run(Commands(OpenTournament, new[] { "tap playButton", "wait 2", "screen" }));
            Assert.Contains("scene: Tournament", output);
            Assert.Contains("Not enough crystals. Get more crystals?", output);
            // The balance is still 1 after the refusal.
            Assert.Contains("\"TotalCrystal\": 1", player.Prefs());
        }
    }
}
