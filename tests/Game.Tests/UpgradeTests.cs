/*
 * Each test seeds a PlayerProcess with home and database JSON, runs a scripted list of wait, tap,
 * key, screen and quit commands, then checks the text output and the saved prefs. Output is split
 * on "scene: ", so screens[n] holds the nth screen dump and screens[0] holds whatever was printed
 * before the first one. Each test disposes its PlayerProcess with using, and one process can be
 * reseeded and run again within a test.
 */
using System;
using System.IO;
using Xunit;

/// <summary>Upgrades, cards, rent a ship and the LiveOps ship.</summary>
public class UpgradeTests
{
    static readonly string[] ToUpgrade = { "wait 1", "tap upgradeButton", "wait 2" };

    /// <summary>
    /// Joins ToUpgrade and the given commands into one array, with the prefix first. For example,
    /// Commands("quit") returns four commands with quit last.
    /// </summary>
    static string[] Commands(params string[] more)
    {
        string[] all = new string[ToUpgrade.Length + more.Length];
        ToUpgrade.CopyTo(all, 0);
        more.CopyTo(all, ToUpgrade.Length);
        return all;
    }

    const string RentPack4 = "{\\\"_id\\\":4,\\\"index\\\":4,\\\"_reference\\\":\\\"RentPack4\\\",\\\"_price1\\\":10,\\\"_price2\\\":50}";

    [Fact]
    public void ShipIsUpgradedWithGoldUnlockedGivenASkinAndTriedThenUpgradeShowsItAgain()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":10,\"Gold\":30000,\"TotalCrystal\":150");
            string output = player.Run(Commands("tap btnLimit", "tap btnPower", "tap btnPower", "screen",
                "tap next", "tap next", "tap next", "tap btnUnlock", "tap btnSkin", "tap skin1", "key Escape", "tap tryNow", "wait 3", "screen",
                "wait 60", "screen", "quit"));
            // The script has three "screen" commands, so screens[1] to screens[3] are in the same
            // order as those commands.
            string[] screens = output.Split("scene: ");
            Assert.Contains("groupSpaceship1/btnLimit/txtStep: 1/3", screens[1]);
            Assert.Contains("groupSpaceship1/btnPower/txtCost: 4000", screens[1]);
            Assert.StartsWith("Level", screens[2]);
            Assert.StartsWith("Upgrade", screens[3]);
            Assert.Contains("groupSpaceship4/btnPower/txtCost: 4000", screens[3]);
            string prefs = player.Prefs();
            // 1000 + 1000 + 2000 for ship 1's steps, 20000 for ship 4.
            Assert.Contains("\"Gold\": 6000", prefs);
            Assert.Contains("\"PowerUpShip1\": 2", prefs);
            Assert.Contains("\"SpaceShip4\": 1", prefs);
            // The player starts with 150 crystals, so ending at 50 means this script spent 100
            // crystals.
            Assert.Contains("\"TotalCrystal\": 50", prefs);
            Assert.Contains("\"SkinActive4\": 1", prefs);
            Assert.Contains("\"timesUpgradeSpaceship\": 3", prefs);
        }
    }

    [Fact]
    public void StepsAndUnlocksAreRefusedBelowTheirLevelOrWithoutGoldAndStopAfterTheLastStep()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2,\"Gold\":100000,\"LimitPower2\":3");
            string output = player.Run(Commands("tap btnPower", "tap next", "tap btnLimit", "tap next", "tap btnPower", "screen",
                "tap btnNo", "tap next", "tap btnUnlock", "screen", "quit"));
            string[] screens = output.Split("scene: ");
            Assert.Contains("Pass 2 campaign levels first.", screens[1]);
            Assert.Contains("Pass 4 campaign levels first.", screens[2]);
            string prefs = player.Prefs();
            Assert.Contains("\"Gold\": 99000", prefs);
            Assert.Contains("\"LimitPower2\": 3", prefs);
            Assert.DoesNotContain("SpaceShip4", prefs);
            // The process is reseeded with only 500 gold, which is too little for the first ship's
            // limit step.
            player.SaveHome(",\"Level\":10,\"Gold\":500");
            Assert.Contains("Not enough gold.", player.Run(Commands("tap btnLimit", "screen", "quit")));
        }
    }

    [Fact]
    public void TheLoseDialogsUpgradeButtonOpensUpgradeAndBackGoesHome()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":2");
            // This script does not use Commands because it starts from Home and enters level 2. It
            // waits 15 seconds before tapping the lose dialog's btnUpgrade.
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap level2", "tap btnStart", "wait 15",
                "tap btnUpgrade", "wait 2", "screen", "key Escape", "wait 2", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.StartsWith("Upgrade", screens[1]);
            Assert.StartsWith("Home", screens[2]);
        }
    }

    [Fact]
    public void CardsAreBoughtWithGoldAndWithCrystalsOnceTheStarsAreThere()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":8,\"Gold\":10000,\"TotalCrystal\":100");
            // With 10000 gold, buy1 takes CardDamage to 1 and leaves 0 gold. buy2 is refused
            // because the stars requirement is not met.
            string output = player.Run(Commands("tap card2", "tap buy1", "tap buy2", "screen", "quit"));
            Assert.Contains("You need 20 stars to unlock this card.", output);
            string prefs = player.Prefs();
            Assert.Contains("\"CardDamage\": 1", prefs);
            Assert.Contains("\"ActiveCard\": 1", prefs);
            Assert.Contains("\"Gold\": 0", prefs);
            // Seven PassCampaign entries of 3 each give 21, which is past the 20 stars named in
            // the message. The crystal purchase then uses all 100 crystals.
            player.SaveHome(",\"Level\":8,\"ActiveCard\":1,\"CardDamage\":1,\"TotalCrystal\":100,\"PassCampaign1\":3,\"PassCampaign2\":3,\"PassCampaign3\":3,\"PassCampaign4\":3,\"PassCampaign5\":3,\"PassCampaign6\":3,\"PassCampaign7\":3");
            player.Run(Commands("tap card2", "tap buy2", "quit"));
            prefs = player.Prefs();
            Assert.Contains("\"CardDamage\": 2", prefs);
            Assert.Contains("\"TotalCrystal\": 0", prefs);
        }
    }

    [Fact]
    public void CardScreenStaysHiddenBeforeLevel8()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":7");
            string output = player.Run(Commands("tap card2", "quit"));
            // The tap reports no active object, which shows that card2 is not shown at Level 7.
            Assert.Contains("tap: no active object named card2", output);
        }
    }

    [Fact]
    public void ShipRentedFromHomeForAnHourIsMaxedAndCountsDownInUpgrade()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":10,\"TotalCrystal\":30");
            player.SaveDatabase("{\"MiniRentPackAlien\":" + RentPack4.Replace("\\\"", "\"") + "}");
            string output = player.Run("wait 2", "tap btnRentOrLiveOps", "tap btnRent1d", "screen", "tap btnYes", "tap btnRent1h", "tap btnYes", "wait 1", "screen",
                "tap btnNo", "tap upgradeButton", "wait 2", "tap next", "tap next", "tap next", "wait 1", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("Not enough crystals.", screens[1]);
            Assert.Contains("popups: DialogInapp(Clone)", output);
            Assert.Contains("Success!", screens[2]);
            Assert.Contains("uiRentGun/txtTimeRent: 00:59:", screens[3]);
            Assert.Contains("groupSpaceship4/btnPower/txtStep: 7/7", screens[3]);
            string prefs = player.Prefs();
            Assert.Contains("\"TotalCrystal\": 20", prefs);
            Assert.Contains("\"IS_RENT\": 2", prefs);
            Assert.Contains("\"LimitPower4\": 3", prefs);
        }
    }

    [Fact]
    public void AnExpiredRentReturnsTheShipToNoStepsAndIsOfferedAgain()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // TimeForRent is a DateTime.ToBinary value from one minute ago, so the rent has
            // already expired when the player starts. The two-second run is then enough for all
            // four rent-related keys to fall to 0.
            player.SaveHome(",\"Level\":10,\"IS_RENT\":2,\"TimeForRent\":\"" + DateTime.Now.AddMinutes(-1).ToBinary() + "\",\"INFOR_RENT_PACK\":\"" + RentPack4
                + "\",\"RentPack4\":1,\"LimitPower4\":3,\"PowerUpShip4\":7");
            player.Run("wait 2", "quit");
            string prefs = player.Prefs();
            Assert.Contains("\"IS_RENT\": 0", prefs);
            Assert.Contains("\"RentPack4\": 0", prefs);
            Assert.Contains("\"LimitPower4\": 0", prefs);
            Assert.Contains("\"PowerUpShip4\": 0", prefs);
        }
    }

    [Fact]
    public void LiveOpsOfferForAnOwnedShipIsBoughtWithCrystals()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":10,\"TotalCrystal\":100,\"SpaceShip7\":1");
            player.SaveDatabase("{\"ControlDatabase\":{\"isLiveOps\":1},\"LiveOps\":{\"id\":7,\"reference\":\"Skin72\",\"referenceShip\":\"SpaceShip7\",\"price\":30}}");
            string output = player.Run("wait 2", "tap btnRentOrLiveOps", "screen", "tap btnBuy", "tap btnYes", "wait 1", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("UILiveOps(Clone)/name: Ship 7", screens[1]);
            Assert.Contains("Success!", screens[2]);
            string prefs = player.Prefs();
            Assert.Contains("\"TotalCrystal\": 70", prefs);
            Assert.Contains("\"Skin72\": 1", prefs);
        }
    }
}
