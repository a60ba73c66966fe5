/*
 * Checks endless and boss mode end to end through PlayerProcess runs: a save and, where needed, a
 * database are written, a command script is replayed, and the printed screens plus the written
 * prefs and database are checked. Pref reads an integer pref from the prefs text, so expected
 * values can be computed from what a run saved, such as the wave variant or the saved score. Runs
 * on one player share their data, so a second Run resumes or ranks what the first left behind.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Endless and boss mode, from Home through ChoseLevel's endless and boss tabs. The ship is
/// left at the bottom centre: each endless row's middle gunner costs it a life, so a run of three
/// lives ends on wave 3; the boss fires beside it.
/// </summary>
public class EndlessBossTests
{
    /// <summary>
    /// Opens ChoseLevel's endless tab and starts a run; tests append their own waits, taps and
    /// dumps.
    /// </summary>
    static readonly string[] PlayEndless = { "wait 1", "tap btnPlay", "wait 2", "tap btnEndless", "tap btnPlayEndless", "tap btnStart" };

    static int Pref(string prefs, string key)
    {
        // Matches the exact quoted key followed by digits, taking the first occurrence; with no
        // match the group is empty and int.Parse throws, failing the test.
        return int.Parse(Regex.Match(prefs, "\"" + key + "\": (\\d+)").Groups[1].Value);
    }

    [Fact]
    public void EndlessRunIsScaledLosesLivesIsSavedResumedAndKeepsItsHighWaveOnTheFirebaseBoard()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":5");
            player.SaveDatabase(
                "{\"EndLess\":{\"p1\":{\"id\":\"p1\",\"name\":\"Bob\",\"score\":7,\"hightWave\":7,\"Second\":90,\"idCountry\":\"us\"}}}");
            // TakeDame is called 3.5 seconds in, and its printed result is checked against the
            // scaled hit points below.
            string first = player.Run(PlayEndless.Concat(new[] { "wait 3.5", "call Enemy.TakeDame 0", "wait 19", "screen", "quit" }).ToArray());
            string prefs = player.Prefs();
            // Wave 1 is Level{5 + n}-1, n the run's level variant: 20 + 10 * level hp, and 7 more
            // from ConfigEndless for the first wave.
            Assert.Contains("called Enemy.TakeDame = " + (20 + 10 * (5 + Pref(prefs, "SaveNumOfWave")) + 7), first);
            Assert.Contains("LevelChontroller/mesh: 02", first);
            // One middle gunner has hit the ship, leaving 2 of its 3 lives.
            Assert.Contains("GroupLife/txtLife: 2", first);
            // Quitting mid-run saves the game with its wave, so the next run can offer to resume
            // it.
            Assert.Equal(1, Pref(prefs, "SaveGame"));
            Assert.Equal(2, Pref(prefs, "SaveWave"));

            // The saved run is resumed on its wave with its lives and score, ends on wave 3, and
            // a replay ends the same way: the board shows each row once.
            string second = player.Run(PlayEndless.Concat(new[] { "tap btnYes", "wait 3", "screen", "wait 40", "screen",
                "tap btnReplayLose", "tap btnStart", "wait 45", "screen", "tap btnHomeLose", "wait 2", "tap btnPlay", "wait 2", "tap btnEndless", "screen", "quit" }).ToArray());
            string[] screens = second.Split("scene: ");
            Assert.Contains("tapped button btnYes", second);
            Assert.Contains("LevelChontroller/mesh: 02", screens[1]);
            Assert.Contains("GroupLife/txtLife: 2", screens[1]);
            Assert.Contains("Score/txtScore: " + Pref(prefs, "SaveScore"), screens[1]);
            Assert.Contains("dialogEndless/txtHighWave/mesh: 3", screens[2]);
            // The run's seconds are read from the lose dialog; later checks pad them to two digits
            // with zero minutes, so 9 gives 0:00:09, which expects the run to end within a minute.
            string time = Regex.Match(screens[2], @"dialogEndless/txtTime: (\d+)").Groups[1].Value;
            // \s+\S+ allows exactly one token between the two lines, so Bob's name must be the
            // line right after row0's wave of 7.
            Assert.Matches(@"row0/highWave: 7\s+\S+row0/name: Bob", screens[2]);
            Assert.Contains("row1/time: 0:00:" + time.PadLeft(2, '0'), screens[2]);
            Assert.Matches(@"row1/highWave: 3\s+\S+row1/name: NoName", screens[2]);
            // After the replay the board still has the player on row1 and no row2: the player's
            // row is kept once.
            Assert.Contains("row1/name: NoName", screens[3]);
            Assert.DoesNotContain("row2/", screens[3]);
            Assert.StartsWith("ChoseLevel", screens[4]);
            Assert.Contains("groupEndless/txtDataWave: 3", screens[4]);
            Assert.Contains("groupEndless/txtTimeEndless: 00:00:" + time.PadLeft(2, '0'), screens[4]);
            Assert.Equal(3, Pref(player.Prefs(), "HighWave"));
            string board = player.Database();
            // The player's board row must hold score 3, wave 3 and the run's seconds.
            Assert.Matches("\"name\": \"NoName\",\\s+\"score\": 3,\\s+\"hightWave\": 3,\\s+\"Second\": " + time, board);
        }
    }

    [Fact]
    public void EndlessBoardOf35RowsShowsTheBestThirtyBestFirst()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":5");
            // Range(4, 35) writes P4 to P38, each with score and wave equal to its number.
            player.SaveDatabase("{\"EndLess\":{" + string.Join(",", Enumerable.Range(4, 35).Select(i =>
                "\"p" + i + "\":{\"id\":\"p" + i + "\",\"name\":\"P" + i + "\",\"score\":" + i + ",\"hightWave\":" + i + ",\"Second\":90,\"idCountry\":\"us\"}")) + "}}");
            string output = player.Run(PlayEndless.Concat(new[] { "wait 45", "screen", "quit" }).ToArray());
            Assert.Contains("dialogEndless/txtHighWave/mesh: 3", output);
            // Best first: P38 is row0 and row29 is P38 - 29 = P9; row30 must not exist, so P4 to
            // P8 are dropped.
            Assert.Contains("row0/name: P38", output);
            Assert.Contains("row29/name: P9", output);
            Assert.DoesNotContain("row30/", output);
        }
    }

    [Fact]
    public void EndlessIsLockedBeforeLevel4AndAMilestoneChestIsClaimedOnceItsWaveIsReached()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":3");
            // At Level 3 the endless tab refuses with the lock message.
            Assert.Contains("Pass 3 campaign levels first.", player.Run(PlayEndless.Concat(new[] { "wait 1", "screen", "quit" }).ToArray()));
            // HighWave 25 passes the 20-wave chest but not the 40-wave one.
            player.SaveHome(",\"Level\":5,\"HighWave\":25");
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap btnEndless", "screen",
                "tap EndlessReward/btnClaim", "wait 1", "screen", "tap EndlessReward/btnClaim", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("EndlessReward/targetPoint: 20", screens[1]);
            Assert.Contains("EndlessReward/targetPoint: 40", screens[2]);
            // After the claim the next target is 40, so the claim button is gone and the second
            // tap fails.
            Assert.Contains("tap: no active object named EndlessReward/btnClaim", output);
            string prefs = player.Prefs();
            Assert.Equal(1, Pref(prefs, "CheckClaimEndLess"));
            // One normal chest, as ItemManager writes a count: 1 * 32 + 5 in binary.
            Assert.Contains("\"NormalChest\": \"100101\"", prefs);
        }
    }

    [Fact]
    public void TheLoadoutClosedInItsEndlessFormStartsACampaignLevelWithTheCampaignParts()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":5");
            // The loadout is opened in its endless form and closed, then a campaign level is
            // chosen; screens[1] must lack the campaign part and screens[2] must show it.
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap btnEndless", "tap btnPlayEndless", "screen", "tap btnClose", "wait 1",
                "tap btnCampaign", "tap level1", "screen", "tap btnBack", "tap btnStart", "wait 3", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.DoesNotContain("botContentCampaign", screens[1]);
            Assert.Contains("botContentCampaign/txtGoldAward", screens[2]);
            Assert.StartsWith("Level", screens[3]);
            // The level started is campaign level 1, not an endless wave.
            Assert.Contains("LevelChontroller/mesh: 1", screens[3]);
        }
    }

    [Fact]
    public void BossModeOnHardIsWonForTheThirdStarACrystalAndTheBossChest()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Boss 4 already has 2 stars, so a Hard win gives the third and makes the boss chest
            // claimable.
            player.SaveHome(",\"Level\":9,\"LevelBoss\":8,\"LevelBossSee\":8,\"StarBoss4\":2");
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap btnBoss", "tap OnlyBossTypeManager/back", "wait 1", "screen",
                "tap btnHard", "wait 3", "screen", "wait 120", "screen", "tap btnNext", "wait 2", "tap OnlyBossTypeManager/back", "wait 1", "screen",
                "tap uiRewardBoss/objReward/btnClaim", "wait 1", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("UIChooseBoss/txtNameBoss: Boss 1", screens[1]);
            Assert.Contains("uiRewardBoss/objReward/txtStar: 2/3", screens[1]);
            Assert.StartsWith("BossCampaign", screens[2]);
            Assert.Contains("ModeTxt/txtMode: Mode: Hard", screens[2]);
            // A boss win pays no gold here; the crystal shows in the top bar instead.
            Assert.Contains("dialogWin/txtTotalGold: 0", screens[3]);
            Assert.Contains("GoldInapp/txtCrystal: 1", screens[3]);
            Assert.StartsWith("ChoseLevel", screens[4]);
            Assert.Contains("uiRewardBoss/objReward/txtStar: 3/3", screens[4]);
            Assert.Contains("OnlyBossTypeManager/currentCr2: 1", screens[4]);
            // After the chest is claimed its star text is gone from the screen.
            Assert.DoesNotContain("txtStar", screens[5]);
            string prefs = player.Prefs();
            Assert.Equal(3, Pref(prefs, "StarBoss4"));
            Assert.Equal(1, Pref(prefs, "TotalCrystal"));
            Assert.Equal(1, Pref(prefs, "ClaimChestBoss0"));
            Assert.Contains("\"EpicChest\": \"100101\"", prefs);
        }
    }

    [Fact]
    public void ABossPastLevel40OnMediumWithTheCrystalSubscriptionDropsItsCrystalAtTheRaisedRate()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Boss 11 at stage 44 with one star and the crystal subscription, so Medium is open
            // and its drop rate is shown.
            player.SaveHome(",\"Level\":45,\"LevelBoss\":44,\"LevelBossSee\":44,\"StarBoss44\":1,\"Crystal_Subcription\":1");
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap btnBoss", "screen", "tap btnMedium", "wait 820", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("UIChooseBoss/txtNameBoss: Boss 11", screens[1]);
            Assert.Contains("UIChooseBoss/txtMediumPercentDrop: Drop rate: 45%", screens[1]);
            Assert.Contains("dialogWin/txtTime", screens[2]);
            string prefs = player.Prefs();
            // The Medium win raises the boss's stars from 1 to 2 and records one crystal drop
            // under CrystalDrop244.
            Assert.Equal(2, Pref(prefs, "StarBoss44"));
            Assert.Equal(1, Pref(prefs, "CrystalDrop244"));
            Assert.Equal(1, Pref(prefs, "TotalCrystal"));
        }
    }

    [Fact]
    public void BossDifficultiesAndTheChestWaitForTheEasierWinsAndUnseenBossesAreLocked()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":5,\"LevelBoss\":4,\"LevelBossSee\":4");
            // Each refusal is dumped and dismissed with btnNo: Medium before Easy, Hard before
            // Medium, the chest without stars, then Easy on the next, unseen boss.
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap btnBoss", "tap btnMedium", "screen", "tap btnNo",
                "tap btnHard", "screen", "tap btnNo", "tap uiRewardBoss/objReward/btnClaim", "screen", "tap btnNo",
                "tap OnlyBossTypeManager/next", "wait 1", "tap btnEasy", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("Reach campaign level 4 and defeat this boss on Easy first.", screens[1]);
            Assert.Contains("Defeat this boss on Medium first.", screens[2]);
            Assert.Contains("Not enough stars.", screens[3]);
            Assert.Contains("UIChooseBoss/txtNameBoss: Boss 2", screens[4]);
            Assert.Contains("You have not met this boss in the campaign yet.", screens[4]);
            // Every dump must still be ChoseLevel, showing no refused tap started a fight.
            Assert.True(screens.Skip(1).All(s => s.StartsWith("ChoseLevel")));
            Assert.DoesNotContain("\"ClaimChestBoss0\"", player.Prefs());
        }
    }
}
