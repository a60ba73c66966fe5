/*
 * Runs the game as a separate player process, feeds it a scripted list of host commands (wait,
 * tap, touch, release, key, screen, quit) and checks what it prints and the prefs it saves. Each
 * test seeds a save with PlayerProcess.SaveHome or Save, then builds its script from the PlayLevel
 * prefixes with Commands and EverySecond. It splits the output on "scene: ", so screens[1] is the
 * first screen dump, screens[2] the next, and so on, and screens[0] is whatever was printed
 * before. Each PlayerProcess has its own data folder and deletes it on dispose, so the tests share
 * no state. The wait lengths are tuned to the level's timing: the gunner's hit at about 4.5 s, the
 * revival countdown, and level 1 ending within about 75 s.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The tutorial, playing a level, revive, pause, boosters in play, after a result.
/// The ship is left at the bottom centre: level 1's enemies and bosses fire beside it, and from
/// level 2 on each wave's middle gunner hits it about 4.5 s after the level starts.
/// </summary>
public class LevelTests
{
    /// <summary>From Home through the level map and the loadout to the level's first frames.</summary>
    static readonly string[] PlayLevel1 = { "wait 1", "tap btnPlay", "wait 2", "tap level1", "tap btnStart" };
    /// <summary>
    /// Same route as PlayLevel1 but through level2, so every test that uses it first writes a save
    /// with Level at 2 or more.
    /// </summary>
    static readonly string[] PlayLevel2 = { "wait 1", "tap btnPlay", "wait 2", "tap level2", "tap btnStart" };

    /// <summary>
    /// Joins the parts in the order given into one array for Run. For example, PlayLevel1 (5 lines)
    /// followed by a 5-line array gives 10 commands, with the level taps first.
    /// </summary>
    static string[] Commands(params IEnumerable<string>[] parts)
    {
        return parts.SelectMany(p => p).ToArray();
    }

    /// <summary>count times: wait a second, then each of the taps (an answer as soon as its button shows).</summary>
    static IEnumerable<string> EverySecond(int count, params string[] taps)
    {
        // Each round puts "wait 1" before the taps. For example, EverySecond(2, "tap a") gives
        // wait 1, tap a, wait 1, tap a. With no taps it is count plain seconds, and a count of 0
        // gives an empty sequence.
        return Enumerable.Range(0, count).SelectMany(i => new[] { "wait 1" }.Concat(taps));
    }

    [Fact]
    public void TutorialOnFirstRunIsWonAndMarkedDoneSoTheNextStartGoesHome()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // No save is written first, so the player starts as a first run and opens on the
            // tutorial. The second dump comes 45 s in, once the tutorial has been won; btnHomeWin
            // then leaves the result.
            string output = player.Run("wait 1", "screen", "wait 44", "screen", "tap btnHomeWin", "wait 2", "quit");
            // screens[1] is the dump taken one second into the tutorial, and screens[2] is the win
            // dialog.
            string[] screens = output.Split("scene: ");
            Assert.StartsWith("Level", screens[1]);
            Assert.Contains("LevelTutorial/titleWave: 1/3", screens[1]);
            Assert.Contains("NameBossView/nameBoss: Soklo Guardian", screens[2]);
            Assert.Contains("dialogWin/txtTotalGold: 1000", screens[2]);
            string prefs = player.Prefs();
            Assert.Contains("\"firstTutorialPass\": 1", prefs);
            Assert.Contains("\"Level\": 1", prefs);
            // The second Run uses the same data folder and starts from the prefs the first run
            // saved, so the tutorial flag now sends it straight to Home.
            Assert.Contains("scene: Home", player.Run("wait 2", "screen", "quit"));
        }
    }

    [Fact]
    public void Level1IsWonThroughItsWavesAndBossAndUnlocksLevel2()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The save is past the tutorial with the daily gift already given, so no popup gets in
            // the way of the first taps.
            player.SaveHome();
            // The first dump is taken 2 s into the level and the second 74 s in, by which time the
            // win dialog is up.
            string output = player.Run(Commands(PlayLevel1, new[] { "wait 2", "screen", "wait 72", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("Level1(Clone)/titleWave: 1/6", screens[1]);
            Assert.Contains("LevelChontroller/mesh: 1", screens[1]);
            Assert.Contains("dialogWin/txtGold: 1000", screens[2]);
            string prefs = player.Prefs();
            Assert.Contains("\"PassCampaign1\": 1", prefs);
            Assert.Contains("\"Level\": 2", prefs);
            // The save had no gold, so the 1000 the win dialog shows is the whole wallet.
            Assert.Contains("\"Gold\": 1000", prefs);
            // Five rows of four and the small boss.
            Assert.Contains("\"coutChickenKill\": 21", prefs);
        }
    }

    [Fact]
    public void HitWithNoLifeLeftOffersARevivalThenLosesWhenItRunsOut()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Level 2 is unlocked, and there is no gold or crystal, so the only way out of the
            // revival dialog is to let its countdown run out.
            player.SaveHome(",\"Level\":2");
            // The dump at 7 s falls after the hit at about 4.5 s, so the revival dialog is open.
            // The 8 s after it let the countdown end in the loss dialog, and btnHomeLose goes back
            // to Home.
            string output = player.Run(Commands(PlayLevel2, new[] { "wait 7", "screen", "wait 8", "screen", "tap btnHomeLose", "wait 2", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("dialogSaveMe/txtCountdown", screens[1]);
            Assert.Contains("dialogLose/txtTotalGold: 0", screens[2]);
            Assert.StartsWith("Home", screens[3]);
            string prefs = player.Prefs();
            // A loss leaves the unlocked level as it was and does not mark level 2 as passed.
            Assert.Contains("\"Level\": 2", prefs);
            Assert.DoesNotContain("\"PassCampaign2\": 1", prefs);
        }
    }

    [Fact]
    public void RevivedWithGoldThenWithACrystalThenTheThirdHitLoses()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The save has enough gold for one gold revive and exactly one crystal for one crystal
            // revive.
            player.SaveHome(",\"Level\":2,\"Gold\":2500,\"TotalCrystal\":1");
            // At 6 s the first hit has landed, and the gold revive is taken. For the next 40 s the
            // script taps the crystal revive and resume every second, so the crystal is spent in
            // whatever second the second hit comes. The last 40 s have no taps, so the third hit's
            // countdown runs out.
            string output = player.Run(Commands(PlayLevel2,
                new[] { "wait 6", "tap btnRelifeGold", "screen", "tap btnResume", "wait 1", "screen" },
                EverySecond(40, "tap btnRelifeCrystal", "tap btnResume"),
                EverySecond(40), new[] { "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("popups: DialogPauseAds(Clone)", screens[1]);
            Assert.DoesNotContain("dialogSaveMe", screens[2]);
            Assert.Contains("LevelChontroller/mesh: 2", screens[2]);
            Assert.Contains("tapped button btnRelifeCrystal", output);
            // The loss still pays for the waves passed, on top of what the gold revive left.
            int paid = int.Parse(Regex.Match(screens[3], @"dialogLose/txtTotalGold: (\d+)").Groups[1].Value);
            string prefs = player.Prefs();
            // 2500 going down to 500 means the gold revive cost 2000. For example, if the loss
            // dialog shows 60, the saved Gold must be 560.
            Assert.Contains("\"Gold\": " + (500 + paid), prefs);
            Assert.Contains("\"TotalCrystal\": 0", prefs);
        }
    }

    [Fact]
    public void PauseResumesSetsSoundAndMusicAndQuitsToTheMenu()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Sound and Music are not in the save; the two taps leave both at 0.
            player.SaveHome();
            // Escape while playing opens the pause popup again, and btnMenu in it leaves the level
            // for Home.
            string output = player.Run(Commands(PlayLevel1, new[] { "wait 3", "tap btnPause", "screen", "tap btnSound", "tap btnMusic",
                "tap btnResume", "screen", "key Escape", "screen", "tap btnMenu", "wait 2", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("popups: UIPause(Clone)", screens[1]);
            // The line ending right after "popups: " shows that no popup is open once play has
            // resumed.
            Assert.Contains("popups: \n", screens[2]);
            Assert.Contains("popups: UIPause(Clone)", screens[3]);
            Assert.StartsWith("Home", screens[4]);
            string prefs = player.Prefs();
            Assert.Contains("\"Sound\": 0", prefs);
            Assert.Contains("\"Music\": 0", prefs);
        }
    }

    [Fact]
    public void ShieldHoldsOffTheGunnersShotAndTheBombClearsTheWave()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The save holds one bomb and one shield, and both are picked in the loadout.
            player.SaveHome(",\"Level\":2,\"NumBoom\":1,\"NumShield\":1");
            // Both chosen in the loadout; their buttons show while the finger is lifted, the bomb's once the shield is over.
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap level2", "tap btnBomb", "tap btnShield", "tap btnStart",
                "wait 1", "touch 0 -4", "release", "tap objInvisiable", "touch 0 -4", "wait 8", "screen",
                "wait 2", "release", "tap objBoom", "touch 0 -4", "wait 1.5", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.DoesNotContain("dialogSaveMe", screens[1]);
            Assert.Contains("Level2(Clone)/titleWave: 2/7", screens[2]);
            // Both boosters were used, and each one counts.
            Assert.Contains("\"coutBoosterUse\": 2", player.Prefs());
        }
    }

    [Fact]
    public void AfterAWinNextLevelLoadsLevel2AndAfterALossReplayOffersTheLoadoutAgain()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // By 75 s, level 1 has been won and btnNext opens the level map with the loadout for
            // level 2. The 12 s after the 3 s dump cover level 2's hit and the revival countdown,
            // as in the loss test, before btnReplayLose.
            string output = player.Run(Commands(PlayLevel1, new[] { "wait 75", "tap btnNext", "wait 2", "screen", "tap btnStart", "wait 3", "screen",
                "wait 12", "tap btnReplayLose", "wait 1", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.StartsWith("ChoseLevel", screens[1]);
            Assert.Contains("popups: UICustomItem(Clone)", screens[1]);
            Assert.StartsWith("Level", screens[2]);
            Assert.Contains("LevelChontroller/mesh: 2", screens[2]);
            Assert.Contains("popups: UICustomItem(Clone)", screens[3]);
            // Replay after a loss shows the loadout again, not the lose dialog.
            Assert.DoesNotContain("dialogLose", screens[3]);
        }
    }

    [Fact]
    public void ReplayingAPassedLevelOnEasyPaysTheReplayRateAndKeepsTheUnlockedLevel()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Level 2 is already unlocked and level 1 already passed, so playing level 1 here is a
            // replay.
            player.SaveHome(",\"Level\":2,\"PassCampaign1\":1");
            // Take(4) stops before btnStart, so btnBack can be tapped in the loadout before the
            // level is started.
            string output = player.Run(Commands(PlayLevel1.Take(4), new[] { "tap btnBack", "tap btnStart", "wait 75", "screen", "quit" }));
            // (level + 9) * 10 + (level + 9) * 6 waves, at x1 for easy.
            Assert.Contains("dialogWin/txtTotalGold: 160", output);
            string prefs = player.Prefs();
            Assert.Contains("\"Gold\": 160", prefs);
            // Winning a replay of level 1 leaves Level at 2 instead of setting it from the level
            // just won.
            Assert.Contains("\"Level\": 2", prefs);
            Assert.Contains("\"PassCampaign1\": 1", prefs);
        }
    }

    [Fact]
    public void AGoldReviveTheWalletCantPayIsRefusedAndTheCountdownWaitsForTheAnswer()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // 1999 is one less than the 2000 the gold revive took in the earlier test.
            player.SaveHome(",\"Level\":2,\"Gold\":1999");
            // The 10 s with the confirm dialog open run longer than the whole countdown that ends
            // play in the loss test, so the first dump can only show the revival dialog if the
            // countdown waits. After btnNo, 8 s let it run out.
            string output = player.Run(Commands(PlayLevel2, new[] { "wait 6", "tap btnRelifeGold", "wait 10", "screen", "tap btnNo", "wait 8", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("popups: DialogConfirm(Clone)", screens[1]);
            Assert.Contains("Not enough gold. Get more gold?", screens[1]);
            Assert.Contains("dialogSaveMe/txtCountdown", screens[1]);
            Assert.Contains("dialogLose/txtTime", screens[2]);
            // A refused gold revive takes nothing from the wallet.
            Assert.Contains("\"Gold\": 1999", player.Prefs());
        }
    }

    [Fact]
    public void ReviveByVideoIsGrantedWhenTheAdStandInRewardsIt()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2");
            // The video revive needs no gold or crystal, and the reward shows the same pause popup
            // as the paid revives.
            string output = player.Run(Commands(PlayLevel2, new[] { "wait 6", "tap btnRelifeVideo", "wait 1", "screen", "tap btnResume", "wait 5", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("popups: DialogPauseAds(Clone)", screens[1]);
            Assert.DoesNotContain("dialogSaveMe", screens[1]);
            // Five seconds after resuming, the level is still running and no loss has followed.
            Assert.Contains("LevelChontroller/mesh: 2", screens[2]);
            Assert.DoesNotContain("dialogLose", screens[2]);
        }
    }

    [Fact]
    public void APausedLevelStandsStillSoTheGunnersShotLandsOnlyAfterResuming()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2");
            // The level is paused after 1 s and stays paused for 20 s.
            string output = player.Run(Commands(PlayLevel2, new[] { "wait 1", "tap btnPause", "wait 20", "screen", "tap btnResume", "wait 6", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            // After 21 s on the clock, the level is still on wave 1 with no hit, so neither waves
            // nor shots moved while paused. The hit comes within 6 s of resuming.
            Assert.Contains("Level2(Clone)/titleWave: 1/7", screens[1]);
            Assert.DoesNotContain("dialogSaveMe", screens[1]);
            Assert.Contains("dialogSaveMe/txtCountdown", screens[2]);
        }
    }

    [Fact]
    public void TheLoadoutShownAgainIsForTheLevelPickedNow()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Level 3 is unlocked, so both level2 and level3 can be picked on the map.
            player.SaveHome(",\"Level\":3,\"PassCampaign2\":1");
            // The loadout is opened for level 2 and closed, then opened again for level 3. The
            // dump checks it names level 3, and the level started from it must be level 3.
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap level2", "tap btnClose", "wait 1", "tap level3", "screen",
                "tap btnStart", "wait 3", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("txtLevelCampaign: Level 3", screens[1]);
            Assert.StartsWith("Level", screens[2]);
            Assert.Contains("LevelChontroller/mesh: 3", screens[2]);
        }
    }

    [Fact]
    public void ABombChosenInTheLoadoutAndUsedIsGoneFromTheSave()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2,\"NumBoom\":1");
            // The bomb is picked in the loadout, and after the finger is lifted its button is
            // tapped.
            string output = player.Run(Commands(PlayLevel2.Take(4), new[] { "tap btnBomb", "tap btnStart", "wait 1", "touch 0 -4", "release",
                "tap objBoom", "quit" }));
            Assert.Contains("tapped button objBoom", output);
            // The save had one bomb, and using it leaves zero.
            Assert.Contains("\"NumBoom\": 0", player.Prefs());
        }
    }
}
