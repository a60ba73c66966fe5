/*
 * Covers the shop, video rewards, crystal-to-gold exchange, chests and spins. Most tests script a
 * separate player process and read the dumps and prefs, and there every payment is declined.
 * ApprovedPurchases runs the player in a process of its own through OwnProcess, so it can call
 * StoreStandIn.ApproveNextPurchase before a tap and read PlayerPrefs directly. Video rewards in
 * these runs are granted without a real ad.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The shop, free rewards by video, crystals to gold, chests, spins.</summary>
public class ShopTests
{
    /// <summary>
    /// This is the dialog text every declined payment shows.
    /// </summary>
    const string Declined = "txtContent: Payment failed. Please try again.";

    [Fact]
    public void EveryShopPathIsDeclinedByTheBillingStandInAndGrantsNothing()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The database offers the best sale for the next three hours; Home shows it once the offer has come.
            player.SaveHome(",\"Level\":8,\"Gold\":500,\"TotalCrystal\":5");
            // The offer's end time is written in round-trip "o" format three hours ahead, so the
            // offer is still open while the script runs.
            player.SaveDatabase("{\"ControlDatabase\":{\"isBestSale\":1},"
                + "\"BestSaleAlien\":{\"outOfDate\":\"" + DateTime.UtcNow.AddHours(3).ToString("o") + "\",\"type\":1}}");
            // Seven purchase routes are tried in turn: gold, crystals, first-time offer, start
            // pack, subscription, the upgrade screen and the best sale. Each one dumps the screen
            // and is dismissed with btnNo.
            string output = player.Run("wait 1", "tap btnGold", "tap gold2000", "wait 1", "screen", "tap btnNo",
                "tap btnCrystal", "tap crystal10", "wait 1", "screen", "tap btnNo", "tap btnClose",
                "tap btnFirsttime", "tap btnBuy", "wait 1", "screen", "tap btnNo", "tap btnClose",
                "tap startPack1", "wait 1", "screen", "tap btnNo",
                "tap btnSubscription", "tap UiSubscription(Clone)/btnBuy", "wait 1", "screen", "tap btnNo",
                "tap upgradeButton", "wait 3", "tap buy3", "wait 1", "screen", "tap btnNo", "key Escape", "wait 3",
                "tap btnBestSale", "tap bestSale1/btnBuy", "wait 1", "screen", "quit");
            string[] screens = output.Split("scene: ");
            // Seven dumps plus the text before the first one make eight parts.
            Assert.Equal(8, screens.Length);
            for (int i = 1; i < screens.Length; i++) Assert.Contains(Declined, screens[i]);
            // The sixth dump comes from the upgrade scene, reached through upgradeButton.
            Assert.StartsWith("Upgrade", screens[6]);
            // The trailing "\n" makes the match exact, so a value such as 5000 would not pass for
            // 500.
            Assert.Contains("GoldInapp/txtGold: 500\n", screens[7]);
            Assert.Contains("GoldInapp/txtCrystal: 5\n", screens[7]);
            string prefs = player.Prefs();
            Assert.DoesNotContain("StartPack", prefs);
            Assert.DoesNotContain("PointVip", prefs);
            Assert.DoesNotContain("CardSheildTime", prefs);
        }
    }

    [Fact]
    public void ADeclinedPaymentCanNotBeCompletedByAHostCommand()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // The host refuses to complete the purchase through a "call" command and answers with
            // the line checked below.
            string output = player.Run("wait 1", "tap startPack1", "wait 1", "screen", "call InAppManager.OnPurchaseSuccess", "wait 1", "quit");
            Assert.Contains(Declined, output);
            Assert.Contains("call: InAppManager takes the store's answers", output);
            string prefs = player.Prefs();
            Assert.DoesNotContain("StartPack1", prefs);
            Assert.DoesNotContain("PointVip", prefs);
            // SaveHome writes no Gold key, so any key here would mean gold was granted.
            Assert.DoesNotContain("\"Gold\"", prefs);
        }
    }

    [Fact]
    public void OffersAfterTheDailyGiftAreDeclinedByTheBillingStandIn()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // This save has no Day, Year or DayReturn, so the daily gift shows, and day0 claims
            // it. The start-pack offer then opens on its own.
            player.Save("{\"firstTutorialPass\":1,\"Level\":1}");
            string startPack = player.Run("wait 2", "tap day0", "wait 2", "screen",
                "tap UIRecommendStartpack(Clone)/btnBuy", "wait 1", "screen", "quit");
            Assert.Contains("popups: UIRecommendStartpack(Clone)\n", startPack);
            // The confirm dialog opens on top of the offer, which stays open behind it.
            Assert.Contains("popups: DialogConfirm(Clone), UIRecommendStartpack(Clone)\n", startPack);
            Assert.Contains(Declined, startPack);
        }
        using (PlayerProcess player = new PlayerProcess())
        {
            // With Pass3Days set, the popup after the gift is the sale dialog instead of the start
            // pack.
            player.Save("{\"firstTutorialPass\":1,\"Level\":1,\"Pass3Days\":1}");
            string sale = player.Run("wait 2", "tap day0", "wait 2", "screen", "tap btnBuy", "wait 1", "screen", "quit");
            Assert.Contains("popups: DialogSaleItem(Clone)\n", sale);
            Assert.Contains("popups: DialogConfirm(Clone)\n", sale);
            Assert.Contains(Declined, sale);
        }
    }

    [Fact]
    public void PurchasesApprovedByTheTestGrantGoldShipsCrystalsAndVipPoints()
    {
        // ApprovedPurchases runs in a new process, because the engine is static and approval must
        // be called in the process that runs it.
        OwnProcess.Run(typeof(ShopTests), nameof(ApprovedPurchases));
    }

    /// <summary>Runs the game in the test's own process, the only way a test's own call can approve a payment.</summary>
    public static void ApprovedPurchases()
    {
        // No PlayerProcess is used here, so the folder is made and deleted in this method.
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        try
        {
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "playerprefs.json"), "{\"firstTutorialPass\":1,\"Level\":1,\"DayReturn\":1,\"Day\":"
                + DateTime.Now.DayOfYear + ",\"Year\":" + DateTime.Now.Year + "}");
            Host.Start(data);
            Host.Run("wait 1");
            // Each approval covers only the next purchase. pack22 has none and is declined at the
            // end.
            StoreStandIn.ApproveNextPurchase();
            Host.Run("tap startPack1");
            Host.Run("wait 1");
            Assert.Contains("txtContent: You got 1 VIP points!", Host.Screen());
            Host.Run("tap btnNo");
            Host.Run("tap btnGold");
            Host.Run("tap tab1");
            StoreStandIn.ApproveNextPurchase();
            Host.Run("tap pack21");
            Host.Run("wait 1");
            Assert.Contains("txtContent: You got 50 VIP points!", Host.Screen());
            Assert.Equal(201000, PlayerPrefs.GetInt("Gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("TotalCrystal"));
            Assert.Equal(1, PlayerPrefs.GetInt("StartPack1"));
            Assert.Equal(1, PlayerPrefs.GetInt("SpaceShip8"));
            Assert.Equal(1, PlayerPrefs.GetInt("SpaceShipNew9"));
            // One VIP point from the start pack plus 50 from pack21 gives 51.
            Assert.Equal(51, PlayerPrefs.GetInt("PointVip"));
            Assert.Equal(5, PlayerPrefs.GetInt("Vip"));
            Host.Run("tap btnNo");
            Host.Run("tap pack22");
            Host.Run("wait 1");
            Assert.Contains(Declined, Host.Screen());
            // The declined pack22 leaves gold where the two approved purchases put it.
            Assert.Equal(201000, PlayerPrefs.GetInt("Gold"));
        }
        finally
        {
            // The finally block quits the host and deletes the folder even when an assertion above
            // fails.
            Host.Quit();
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void FreeGoldAndDoubleGoldAreGrantedByTheAdStandInsVideos()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // The free gold video pays out before level 1 is played. btnVideo on the win dialog,
            // about 75 s into the level, asks for double gold.
            string output = player.Run("wait 1", "tap btnGold", "tap btnFreeGold", "wait 4", "tap btnClose", "tap freeGoldButton", "wait 1", "screen",
                "tap btnPlay", "wait 2", "tap level1", "tap btnStart", "wait 74", "tap btnVideo", "wait 3", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("GoldInapp/txtGold: 500\n", screens[1]);
            // Level 1 pays 1000 in LevelTests, so 2000 is that amount doubled.
            Assert.Contains("dialogWin/txtTotalGold: 2000\n", screens[2]);
            // 500 from the free gold plus the doubled 2000 gives 2500.
            Assert.Contains("\"Gold\": 2500", player.Prefs());
        }
    }

    [Fact]
    public void CrystalsAreExchangedForGoldAfterAWarningWhilePirateKingIsLocked()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"TotalCrystal\":12");
            // The first convert10 only shows the warning, and btnNo cancels it. The second is
            // confirmed with btnYes. convert5 then asks for more crystals than remain.
            string output = player.Run("wait 1", "tap btnLuckySpin", "tap convert10", "screen", "tap btnNo",
                "tap convert10", "tap btnYes", "tap convert5", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("Warning: Pirate King is not unlocked! Exchange?", screens[1]);
            Assert.Contains("Not enough crystals. Get more crystals?", screens[2]);
            Assert.Contains("GoldInapp/txtGold: 10000\n", screens[2]);
            // 12 minus the 10 exchanged leaves 2, which is fewer than convert5 needs.
            Assert.Contains("\"TotalCrystal\": 2", player.Prefs());
        }
    }

    [Fact]
    public void ChestsAreBoughtWithCrystalsAndOpenedForRewardsThenWaitAnHour()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"TotalCrystal\":20");
            // Three chest buys are tried, and one of them is refused for lack of crystals. Then
            // one normal chest is opened and its rewards are shown.
            string output = player.Run("wait 1", "tap btnLuckySpin", "tap btnTabChest", "tap btnBuyNormal", "tap btnBuyNormal", "tap btnBuyEpic",
                "tap btnOpenNormal", "wait 5", "screen", "quit");
            Assert.Contains("Not enough crystals. Get more crystals?", output);
            Assert.Contains("panelChest/txtNumberNormal: Quantity: 1\n", output);
            Assert.Contains("dialogItemNormal/itemNormal2/txtNumber", output);
            Assert.Contains("\"TotalCrystal\": 0", player.Prefs());
            // The second Run starts from the same save, and the opened chest's timer now counts
            // down from an hour.
            string again = player.Run("wait 1", "tap btnLuckySpin", "tap btnTabChest", "tap btnOpenNormal", "screen", "quit");
            Assert.Contains("tap: btnOpenNormal is not interactable", again);
            Assert.Contains("timeNormal/txtTimeNormal: 00:59:", again);
        }
    }

    [Fact]
    public void SpinsComeFreeForGoldAndByVideoAndEachPaysItsPrize()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Gold\":3000");
            // The free and gold spin buttons are each tapped twice, and the second gold tap is
            // refused. The video adds a spin, which makes three. The fourth btnSpin finds none
            // left.
            string output = player.Run("wait 1", "tap btnLuckySpin", "tap btnFreeSpin", "tap btnFreeSpin", "tap btnGoldSpin", "tap btnGoldSpin",
                "tap btnVideoAds", "wait 1", "screen", "tap btnSpin", "wait 6", "tap btnSpin", "wait 6", "tap btnSpin", "wait 6", "tap btnSpin", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("SpinController/txtNumSpin: x3\n", screens[1]);
            Assert.Contains("Not enough gold. Get more gold?", screens[1]);
            Assert.Contains("You have no spins left.", screens[2]);
            string prefs = player.Prefs();
            // The wheel's spins cost 2500 of the 3000 gold.
            Assert.Contains("\"Gold\": 500", prefs);
            // The three prizes: a power-up, a life and a Pirate King card.
            Assert.Contains("\"NumPower\": 1", prefs);
            Assert.Contains("\"NumLife\": 1", prefs);
            Assert.Contains("\"NumSpaceship8\": 1", prefs);
        }
    }

    [Fact]
    public void PirateKingWheelBoughtWithGoldUnlocksTheShipOnAWinningSpin()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Gold\":9000,\"TotalCrystal\":500");
            // The wheel gives nothing on its first spin and the ship on its second. A third tap is
            // turned away because the ship is owned.
            string output = player.Run("wait 1", "tap btnLuckySpin", "tap addSpin", "tap addSpin", "tap addSpin", "tap pirateKingWheel", "wait 6", "screen",
                "tap pirateKingWheel", "wait 6", "screen", "tap pirateKingWheel", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("giftSpin/txtGift: Good luck next time!", screens[1]);
            Assert.Contains("giftSpin/txtGift: Pirate King unlocked!", screens[2]);
            Assert.Contains("You own Pirate King already!", screens[3]);
            Assert.Contains("\"SpaceShip8\": 1", player.Prefs());
            // The 9000 gold ends at 0.
            Assert.Contains("\"Gold\": 0", player.Prefs());
        }
    }
}
