/*
 * Tests for the start of the game: the daily gift, language and sound settings, the back key,
 * level picking, the loadout's buy dialog, and the daily task gold cap. Each test seeds a save,
 * runs a scripted session in a fresh PlayerProcess, and reads the dumped screens and saved prefs.
 * Some tests run a second session to show that a choice was saved.
 */
using Xunit;

/// <summary>The start, language, settings, back key, pick a level.</summary>
public class StartTests
{
    [Fact]
    public void StartGoesHomeAndOffersTheDailyGiftOncePerDay()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Save writes the whole save. Only the tutorial flag and level 1 are set, so no gift
            // has been claimed yet.
            player.Save("{\"firstTutorialPass\":1,\"Level\":1}");
            // Tapping day0 claims the first day's gift.
            string output = player.Run("wait 2", "screen", "tap day0", "wait 2", "quit");
            Assert.Contains("scene: Home", output);
            Assert.Contains("popups: UIDailyGiftNew(Clone)", output);
            Assert.Contains("\"Gold\": 1000", player.Prefs());
            // A second run on the same day shows an empty popup list and keeps the 1000 gold.
            string again = player.Run("wait 2", "screen", "quit");
            Assert.Contains("popups: \n", again);
            Assert.Contains("GoldInapp/txtGold: 1000", again);
        }
    }

    [Fact]
    public void LanguageChosenInSettingsIsKept()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // The tenth entry in the language list is German, and it is saved as 9.
            string output = player.Run("wait 1", "tap btnSetting", "tap btnLanguage", "tap language9", "screen", "quit");
            Assert.Contains("UISetting/txtLanguage: Deutsch", output);
            Assert.Contains("\"Language\": 9", player.Prefs());
            // A new run reads the saved language back into the settings.
            Assert.Contains("UISetting/txtLanguage: Deutsch", player.Run("wait 1", "tap btnSetting", "screen", "quit"));
        }
    }

    [Fact]
    public void SoundMusicAndControlSettingsAreKept()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // Each button switches its own setting once, so all four show their changed values.
            string output = player.Run("wait 1", "tap btnSetting", "tap btnSound", "tap btnMusic", "tap btnControl", "tap btnPosition", "screen", "quit");
            Assert.Contains("UISetting/txtControl: Touch", output);
            Assert.Contains("UISetting/txtPosition: Bottom", output);
            string prefs = player.Prefs();
            Assert.Contains("\"Sound\": 0", prefs);
            Assert.Contains("\"Music\": 0", prefs);
            Assert.Contains("\"IsTouch\": 1", prefs);
            Assert.Contains("UISetting/txtControl: Touch", player.Run("wait 1", "tap btnSetting", "screen", "quit"));
        }
    }

    [Fact]
    public void QuickSoundAndMusicSwitchesTurnOnThenOff()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // One tap each, starting from the seeded save.
            player.Run("wait 1", "tap soundButton", "tap musicButton", "quit");
            Assert.Contains("\"Sound\": 1", player.Prefs());
            // Two taps each on the switches end both settings at 0.
            player.Run("wait 1", "tap soundButton", "tap soundButton", "tap musicButton", "tap musicButton", "quit");
            Assert.Contains("\"Sound\": 0", player.Prefs());
            Assert.Contains("\"Music\": 0", player.Prefs());
        }
    }

    [Fact]
    public void BackKeyClosesThePopupThenAsksToQuitAtHomeAndGoesHomeFromLevelSelect()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // Escape closes the settings, opens the quit question at Home, then dismisses it.
            // After btnPlay, Escape leads back Home.
            string output = player.Run("wait 1", "tap btnSetting", "key Escape", "screen", "key Escape", "screen",
                "key Escape", "tap btnPlay", "wait 2", "key Escape", "wait 2", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("popups: \n", screens[1]);
            Assert.Contains("Do you want to quit the game?", screens[2]);
            // StartsWith works because each split part begins with the scene name that followed
            // "scene: ".
            Assert.StartsWith("Home", screens[3]);
        }
    }

    [Fact]
    public void PickingALevelRefusesLockedLevelsAndHardModesThenLoadsTheLevel()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // Level 2 is locked, so tapping it opens nothing. On level 1, btnNext picks a harder
            // mode and btnStart is refused with a message. btnNo and btnBack return to the
            // playable mode, and the level loads.
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap level2", "screen",
                "tap level1", "tap btnNext", "tap btnStart", "key Escape", "screen", "tap btnNo",
                "tap btnBack", "tap btnStart", "wait 3", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("popups: \n", screens[1]);
            Assert.Contains("Pass Medium mode first.", screens[2]);
            Assert.StartsWith("Level", screens[3]);
        }
    }

    [Fact]
    public void TheLoadoutsBuyDialogKeepsTheGoldOnNoAndOnYesTakesItForABoosterThatPowersUpTheShip()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Gold\":1500");
            // Saying no to the booster keeps 1500 gold. Saying yes takes 1000, which leaves the
            // 500 checked below.
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap level1", "tap btnBullet", "tap btnNo", "screen",
                "tap btnBullet", "tap btnYes", "tap btnStart", "wait 12", "screen", "quit");
            string[] screens = output.Split("scene: ");
            // The loadout popup is the only one open after btnNo.
            Assert.Contains("popups: UICustomItem(Clone)\n", screens[1]);
            Assert.Contains("GoldInapp/txtGold: 1500", screens[1]);
            // The first enemy shot down drops the booster's power-up.
            Assert.Contains("PowerController/mesh: 2", screens[2]);
            Assert.Contains("\"Gold\": 500", player.Prefs());
        }
    }

    [Fact]
    public void DailyTaskGoldIsCappedPerMode()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // No save is seeded. Gold is updated for each mode, and the campaign's 1500 is capped
            // at 1000, so the total is 1000 + 300 = 1300.
            string output = player.Run("call DailyTaskManager.UpdateData 1500 300 0 0", "call DailyTaskManager.GetAllGoldMake", "quit");
            Assert.Contains("GetAllGoldMake = 1300", output);
            Assert.Contains("\"DTCampaign\": 1000", player.Prefs());
        }
    }
}
