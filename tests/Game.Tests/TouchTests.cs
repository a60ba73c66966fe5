/*
 * Tests for touch control during play: where the ship goes under each control mode, how lifting
 * the finger slows time and shows the booster buttons, and how a finger put down while paused or
 * dead is treated. Most tests start level 2 through the shared PlayLevel2 steps, and "touch" and
 * "release" move and lift a finger.
 */
using Xunit;

/// <summary>The ship follows the finger (TouchController): its place, the play speed and the booster buttons.</summary>
public class TouchTests
{
    /// <summary>
    /// These steps start level 2 from Home and leave one second of play before the finger commands.
    /// </summary>
    static readonly string[] PlayLevel2 = { "wait 1", "tap btnPlay", "wait 2", "tap level2", "tap btnStart", "wait 1" };

    /// <summary>
    /// Appends the given commands after PlayLevel2 to make one script.
    /// </summary>
    static string[] Then(params string[] more)
    {
        return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(PlayLevel2, more));
    }

    [Fact]
    public void ShipDraggedOutOfTheGunnersLineIsNotHit()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2");
            // The finger drags from x 0 to x 2, taking the ship off its starting line.
            string output = player.Run(Then("touch 0 -4", "touch 2 -4", "wait 8", "screen", "quit"));
            Assert.Contains("ship at (2.0, -4.0, 0.0)", output);
            Assert.Contains("LevelChontroller/mesh: 2", output);
            // No save-me dialog appears, which shows that the ship was never hit.
            Assert.DoesNotContain("dialogSaveMe", output);
        }
    }

    [Fact]
    public void AfterABombAFingerDownPlaysAtFullSpeedAndLiftingItShowsTheBoostersAgain()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // One bomb and one shield are saved, so both can be chosen in the loadout.
            player.SaveHome(",\"Level\":2,\"NumBoom\":1,\"NumShield\":1");
            string[] commands = { "wait 1", "tap btnPlay", "wait 2", "tap level2", "tap btnBomb", "tap btnShield", "tap btnStart", "wait 1",
                "touch 0 -4", "touch 2 -4", "wait 2", "release", "tap objBoom", "wait 10", "screen", "touch 2 -4", "wait 1", "screen",
                "tap objInvisiable", "release", "tap objInvisiable", "quit" };
            string output = player.Run(commands);
            string[] screens = output.Split("scene: ");
            Assert.Contains("tapped button objBoom", output);
            // Lifted, time runs at 0.1: ten seconds are one of play, too short for the next wave.
            Assert.DoesNotContain("titleWave: 2/7", screens[1]);
            Assert.Contains("titleWave: 2/7", screens[2]);
            // While the finger is down, the shield button is hidden. After release, it can be
            // tapped again.
            Assert.Contains("tap: no active object named objInvisiable", output);
            Assert.Contains("tapped button objInvisiable", output);
        }
    }

    [Theory]
    [InlineData("", "ship at (1.0, -3.0, 0.0)")]
    [InlineData(",\"IsTouch\":1", "ship at (1.0, -2.0, 0.0)")]
    [InlineData(",\"IsTouch\":1,\"IsBottom\":1", "ship at (1.0, -1.0, 0.0)")]
    public void EachControlModePutsTheShipWhereItSays(string mode, string place)
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2" + mode);
            // Drag moves the ship from (0, -4) by the finger's travel; touch puts it on (or above) the finger.
            string output = player.Run(Then("touch 0 -3", "touch 1 -2", "touch 9 -2", "quit"));
            // Trace: in drag mode the ship starts at (0, -4), and the finger travels from (0, -3)
            // to (1, -2), a travel of (+1, +1), giving (1, -3). Touch mode puts the ship on the
            // finger at (1, -2), and bottom mode one unit above it, at (1, -1).
            Assert.Contains("finger at 1 -2, " + place, output);
            // A finger at x 9 leaves the ship at x 2.8 in all three modes.
            Assert.Contains("finger at 9 -2, ship at (2.8,", output);
        }
    }

    [Fact]
    public void AFingerWhilePausedOrDeadLeavesTheShipAndTheTimeAloneAndLaterMovesItByItsNewTravelOnly()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2");
            // While paused, the finger moves to (2, -4) but the ship stays at (0, -4). After
            // resuming, the finger moves up by 1 and the ship follows by the same amount, to (0,
            // -3).
            string output = player.Run(Then("touch 0 -4", "tap btnPause", "touch 2 -4", "wait 6", "screen", "tap btnResume", "touch 2 -3",
                "wait 6", "release", "tap btnRelifeVideo", "wait 1", "touch -2 -4", "tap btnResume", "wait 1", "touch -2 -3", "quit"));
            Assert.Contains("finger at 2 -4, ship at (0.0, -4.0, 0.0)", output);
            Assert.Contains("popups: UIPause(Clone)", output);
            Assert.DoesNotContain("dialogSaveMe", output);
            Assert.Contains("finger at 2 -3, ship at (0.0, -3.0, 0.0)", output);
            // Put down while the ship was dead, the finger moves the revived ship by its travel since.
            Assert.Contains("finger at -2 -3, ship at (0.0, -3.0, 0.0)", output);
        }
    }
}
