/*
 * Tests for the social features: Facebook login, friends, leaderboards, cloud save, country
 * lookup, ads and analytics, designer tools and sample scenes. Each test starts a fresh
 * PlayerProcess and seeds its save with SaveHome. Write puts JSON files into the data folder
 * before a Run, so the game reads them as its login profile, friends' scores or configs. Each test
 * then checks the printed output, the log, the saved prefs and the database text. Outputs are
 * split on "scene: ", so screens[n] holds the nth screen dump. FreePort and Answer give the
 * country test one port with nothing listening and one local HTTP reply.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Facebook login, friends, leaderboards, cloud save, country flag, ads and
/// analytics, designer tools, sample scenes.
/// </summary>
public class SocialTests
{
    /// <summary>The sign-in stand-in's profile: Ada with three friends.</summary>
    const string Profile = "{\"id\":\"1001\",\"first_name\":\"Ada\",\"last_name\":\"Lovelace\",\"friends\":[{\"id\":\"2002\",\"name\":\"Bob Stone\"},"
        + "{\"id\":\"3003\",\"name\":\"Cy Reed\"},{\"id\":\"4004\",\"name\":\"Di Moss\"}]}";

    /// <summary>Two German players and one from the US on the database's board.</summary>
    const string Board = "{\"Users\":{"
        + "\"2002\":{\"n\":\"BobStone\",\"a\":9012,\"b\":12,\"c\":9,\"d\":20,\"e\":4000,\"f\":1,\"g\":2,\"h\":5,\"k\":\"2002\",\"idCountry\":\"de\",\"timeSpan\":10},"
        + "\"5005\":{\"n\":\"EveHart\",\"a\":12030,\"b\":30,\"c\":12,\"d\":30,\"e\":6000,\"f\":2,\"g\":3,\"h\":6,\"k\":\"5005\",\"idCountry\":\"us\",\"timeSpan\":10},"
        + "\"6006\":{\"n\":\"FinnKopp\",\"a\":2005,\"b\":5,\"c\":2,\"d\":4,\"e\":3000,\"f\":0,\"g\":0,\"h\":3,\"k\":\"6006\",\"idCountry\":\"de\",\"timeSpan\":10}}}";

    /// <summary>
    /// File.WriteAllText replaces any earlier file of the same name. Only a Run started after this
    /// call sees the new contents, so tests write the profile between two runs to change what the
    /// second run's login gets.
    /// </summary>
    static void Write(PlayerProcess player, string file, string text)
    {
        File.WriteAllText(Path.Combine(player.DataFolder, file), text);
    }

    [Fact]
    public void FacebookLoginIsCancelledWithoutAProfileThenTheSignInStandInsProfilePaysFirstLoginGoldAndInviteMilestones()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The string given to SaveHome elsewhere is a list of extra JSON members, hence its
            // leading comma; here the save has none.
            player.SaveHome();
            // Both runs open the invite panel through the same three steps, so only the presence
            // of facebook.json differs between them.
            string[] invite = { "wait 2", "tap btnService", "tap btnInvite" };
            // No profile file exists yet, so the login tap is cancelled and the panel shows no
            // friends and no gold.
            string cancelled = player.Run(invite.Concat(new[] { "tap btnLogin", "wait 1", "screen", "quit" }).ToArray());
            Assert.Contains("UILoginFBReward(Clone)/txtFriend: 0", cancelled);
            Assert.Contains("GoldInapp/txtGold: 0", cancelled);
            Write(player, "facebook.json", Profile);
            // This gives two dumps: screens[1] right after login, and screens[2] after the three
            // milestone claims.
            string output = player.Run(invite.Concat(new[] { "tap btnLogin", "wait 1", "screen", "tap btnClaim0", "tap btnClaim1", "tap btnClaim2", "wait 1", "screen", "quit" }).ToArray());
            string[] screens = output.Split("scene: ");
            Assert.Contains("UILoginFBReward(Clone)/txtFriend: 3", screens[1]);
            // The first login alone pays 1000. The claims then add 1000 and 3000, which gives the
            // 5000 checked next.
            Assert.Contains("GoldInapp/txtGold: 1000", screens[1]);
            // 1 and 3 friends pay 1000, then 3000 and 2 crystals; 10 friends are not there.
            Assert.Contains("GoldInapp/txtGold: 5000", screens[2]);
            string prefs = player.Prefs();
            // The saved name joins the profile's first and last names with no space.
            Assert.Contains("\"NameUser\": \"AdaLovelace\"", prefs);
            Assert.Contains("\"TotalCrystal\": 2", prefs);
            Assert.DoesNotContain("GoldInvite3", prefs);
            // The first player on an empty board is written to it.
            Assert.Contains("\"n\": \"AdaLovelace\"", player.Database());
        }
    }

    [Fact]
    public void HomesFacebookPanelLogsInOnATapThenShowsTheFriendsWhenShownAgainAndPaysAMilestoneAndInvitesOnTaps()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // This run has no profile file yet.
            player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "quit");
            // No login at start; the tap's is cancelled without a profile.
            Assert.Equal(1, Regex.Matches(player.Log, "Facebook: login cancelled").Count);
            Write(player, "facebook.json", Profile);
            // Signed in on the tap, after the panel read its friends; a popup hides it, the back key shows it again.
            string output = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "screen", "tap btnGold", "key Escape", "screen", "tap claimGold0", "tap claimGold2", "wait 1", "screen",
                "tap FaceBookLoginButton", "wait 1", "quit");
            string[] screens = output.Split("scene: ");
            // The first dump is taken right after the tap, while the panel still holds the count
            // it read before signing in.
            Assert.Contains("FaceBookLoginButton/coutFriend: 0", screens[1]);
            // After btnGold opens a popup and Escape closes it, the panel is shown again and reads
            // the three friends.
            Assert.Contains("FaceBookLoginButton/coutFriend: 3", screens[2]);
            // The first login's 1000 and the first friend's 1000; ten friends are not there.
            Assert.Contains("GoldInapp/txtGold: 2000", screens[3]);
            // With the player signed in, the last tap on the panel sends invites instead of
            // logging in.
            Assert.Contains("Facebook: app request", player.Log);
        }
    }

    [Fact]
    public void FriendsFromTheSignInStandInsScoresStandOnTheirLevelsAndOpenTheirProfile()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Level 4 opens levels 1 to 3 on the map, so the friends' avatars have levels to stand
            // on.
            player.SaveHome(",\"Level\":4");
            Write(player, "facebook.json", Profile);
            // Scores as the friends' games packed them: Bob at level 3 with ship 5, Cy at level 2, Di at level 1 with
            // ship 8, whose leading bit makes her score negative.
            Write(player, "facebook-scores.json", "{\"2002\":1417876520,\"3003\":1107429155,\"4004\":-2147418112}");
            // Tapping the level 3 avatar opens that friend's profile, which is dumped. The level 1
            // avatar is then tapped only to show that it reacts.
            string output = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "tap btnPlay", "wait 3", "tap level3/FriendAvatar(Clone)", "wait 1", "screen",
                "tap level1/FriendAvatar(Clone)", "quit");
            Assert.Contains("UIProfileFriend(Clone)/txtName: Bob Stone", output);
            Assert.Contains("UIProfileFriend(Clone)/txtCampaign: 3", output);
            Assert.Contains("UIProfileFriend(Clone)/txtEndless: 20", output);
            Assert.Contains("UIProfileFriend(Clone)/txtCombat: 40000", output);
            Assert.Contains("tapped level1/FriendAvatar(Clone)", output);
            // Ada's own score packs her combat power, 30000, in thousands in its last 8 bits.
            long score = long.Parse(Regex.Match(File.ReadAllText(Path.Combine(player.DataFolder, "facebook-scores.json")), "\"1001\": (\\d+)").Groups[1].Value);
            Assert.Equal(30, score % 256);
        }
    }

    [Fact]
    public void LeaderboardsShowTheDatabasesGlobalAndCountryRowsAndThePlayersRowIsWrittenToIt()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The country code de makes the country tab keep only the German rows.
            player.SaveHome(",\"Level\":4,\"countryCode\":\"de\"");
            Write(player, "facebook.json", Profile);
            player.SaveDatabase(Board);
            // This gives three dumps: the global tab, the country tab, and the detail opened from
            // the second country row.
            string output = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "tap btnLeaderboard", "wait 2", "screen", "tap btnCountry", "screen",
                "tap country1", "wait 1", "screen", "quit");
            string[] screens = output.Split("scene: ");
            // Both rows come from the seeded Board. The US row shows up only in the global tab.
            Assert.Contains("GLOBLA/content/global0/txtName: EveHart", screens[1]);
            Assert.Contains("GLOBLA/content/global2/txtName: FinnKopp", screens[1]);
            Assert.Contains("txtCountry: Germany", screens[1]);
            Assert.Contains("FRE/content/country0/txtName: BobStone", screens[2]);
            Assert.Contains("FRE/content/country1/txtName: FinnKopp", screens[2]);
            Assert.DoesNotContain("EveHart", screens[2]);
            // The detail shows the row's "c" value, which is 2 for the second German row. The
            // player's own row, written with Level 4, carries "c":4.
            Assert.Contains("UIFriendLeaderboard(Clone)/txtLevel: 2", screens[3]);
            // All whitespace is stripped, so the compact fragments below match whatever
            // indentation the database text uses.
            string db = Regex.Replace(player.Database(), @"\s", "");
            Assert.Contains("\"1001\":{\"n\":\"AdaLovelace\",\"a\":4000,\"b\":0,\"c\":4,", db);
            Assert.Contains("\"k\":\"1001\",\"idCountry\":\"de\"", db);
        }
    }

    [Fact]
    public void TheOlderBoardOpensAfterLoginWithTheGlobalRowsThenFacebookFriendsAndARowsDetail()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            Write(player, "facebook.json", Profile);
            player.SaveDatabase(Board);
            // Only two friends have scores here, so the friends tab lists those two.
            Write(player, "facebook-scores.json", "{\"2002\":1417876520,\"3003\":1107429155}");
            // The older board uses the button named btnLeaderBroad. "tap row1" opens the second
            // friend row's detail on the same screen.
            string output = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "tap btnLeaderBroad", "wait 2", "screen", "tap btnFriends", "wait 1", "tap row1", "wait 1", "screen", "quit");
            string[] screens = output.Split("scene: ");
            Assert.Contains("list/scroll/content/row0/name: EveHart", screens[1]);
            Assert.Contains("list/scroll/content/row0/name: Bob Stone", screens[2]);
            Assert.Contains("Show/btnClose/name: Cy Reed", screens[2]);
            Assert.Contains("Show/btnClose/Endlesss: 7", screens[2]);
        }
    }

    [Fact]
    public void ACloudSaveFromTheSettingsIsOfferedAndRestoredWhenTheReinstalledGameOpensTheLevelMap()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The upload also carries both subscription day counts, which are checked after the
            // restore.
            player.SaveHome(",\"Level\":5,\"Gold\":4321,\"TotalDayInCrystalSubscription\":5,\"TotalDayInLegendarySubscription\":2");
            // The first run uploads the save from the settings and confirms it with btnYes.
            player.Run("wait 2", "tap btnSetting", "tap btnSaveData", "tap btnYes", "wait 1", "quit");
            // A reinstall: the local save is gone, the tutorial passed again.
            player.SaveHome();
            // The offer appears when the level map opens. The six-second wait lets the restore
            // finish before the prefs are read.
            string output = player.Run("wait 2", "tap btnPlay", "wait 3", "screen", "tap btnRestore", "wait 6", "quit");
            Assert.Contains("SavedGamePopup(Clone)/txtLevel: 5", output);
            Assert.Contains("SavedGamePopup(Clone)/txtGold: 4321", output);
            string prefs = player.Prefs();
            Assert.Contains("\"Gold\": 4321", prefs);
            Assert.Contains("\"TotalDayInCrystalSubscription\": 5", prefs);
            Assert.Contains("\"TotalDayInLegendarySubscription\": 2", prefs);
            // Offered once: the next visit to the map asks nothing.
            Assert.DoesNotContain("SavedGamePopup", player.Run("wait 2", "tap btnPlay", "wait 3", "screen", "quit"));
        }
    }

    [Fact]
    public void TheAccountsCloudSaveIsOfferedOnTheFirstFacebookLoginOfANewInstall()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":6,\"Gold\":777");
            Write(player, "facebook.json", Profile);
            // While signed in, the save is uploaded under the account.
            player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "tap btnSetting", "tap btnSaveData", "tap btnYes", "wait 1", "quit");
            player.SaveHome();
            // On a new install, the first login offers that account's save.
            string output = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "screen", "tap btnRestore", "wait 6", "quit");
            Assert.Contains("SavedGamePopup(Clone)/txtLevel: 6", output);
            // 1777 is the saved 777 plus the 1000 that a first login pays.
            Assert.Contains("\"Gold\": 1777", player.Prefs());
            Assert.Contains("\"syncCounter\": 1", player.Prefs());
        }
    }

    [Fact]
    public void ASecondCloudSaveWithinTheHourIsNotSent()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // The same upload script is run twice.
            string[] save = { "wait 2", "tap btnSetting", "tap btnSaveData", "tap btnYes", "wait 1", "quit" };
            player.SaveHome(",\"Gold\":100");
            player.Run(save);
            // The save is edited to 200 by a text replace on the prefs and written back, so a
            // second upload would differ from the first.
            player.Save(player.Prefs().Replace("\"Gold\": 100", "\"Gold\": 200"));
            // Four seconds pass between the runs, which is still far inside the hour.
            Thread.Sleep(4000);
            player.Run(save);
            // The database still holds the first upload's 100 under its lowercase "gold" key.
            Assert.Contains("\"gold\":100", Regex.Replace(player.Database(), @"\s", ""));
        }
    }

    [Fact]
    public void TheCountryIsUnknownWhenTheLookupAddressDoesNotAnswerAndComesFromItWhenItDoes()
    {
        using (PlayerProcess player = new PlayerProcess())
        using (HttpListener lookup = new HttpListener())
        {
            // Nothing ever listens on "closed", so the first lookup fails. "port" is served by the
            // HttpListener below.
            int closed = FreePort(), port = FreePort();
            player.SaveHome(",\"countryIpUrl\":\"http://127.0.0.1:" + closed + "/json\"");
            // Even with the lookup failing, the game reaches Home during the long wait.
            Assert.Contains("scene Home", player.Run("wait 600", "quit"));
            Assert.Contains("\"countryCode\": \"unknown\"", player.Prefs());
            lookup.Prefixes.Add("http://127.0.0.1:" + port + "/");
            lookup.Start();
            // Answer runs on a pool thread and sends this reply to every request until the
            // listener is disposed.
            Task.Run(() => Answer(lookup, "{\"ip\":\"127.0.0.1\",\"country\":\"DE\"}"));
            // The saved lookup URL is pointed at the listening port by a text replace. The saved
            // "unknown" country makes the game look it up again.
            player.Save(player.Prefs().Replace("/127.0.0.1:" + closed, "/127.0.0.1:" + port));
            Write(player, "facebook.json", Profile);
            // An unknown country is looked up again.
            string output = player.Run("wait 600", "tap FaceBookLoginButton", "wait 1", "tap btnLeaderboard", "wait 2", "screen", "quit");
            Assert.Contains("txtCountry: Germany", output);
            // The answer's "DE" is saved in lowercase.
            Assert.Contains("\"countryCode\": \"de\"", player.Prefs());
        }
    }

    /// <summary>
    /// Binding port 0 makes the system pick an unused loopback port. The port is read and then
    /// released for the caller to use.
    /// </summary>
    static int FreePort()
    {
        TcpListener socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }

    /// <summary>
    /// GetContext blocks until a request arrives, and every request gets the same UTF-8 body. When
    /// the listener stops or is disposed, the call throws one of the two caught exceptions, which
    /// ends the loop quietly.
    /// </summary>
    static void Answer(HttpListener listener, string json)
    {
        try
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(json);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
        catch (HttpListenerException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    [Fact]
    public void RemoteConfigPacesTheAdStandInsInterstitialsAndTheCrossPromotionConfigStopsTheSaveMeCountdown()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            // Setting checkAdShowFirstOpen to 0 lets the game show an interstitial at the start.
            player.SaveHome(",\"Level\":2,\"checkAdShowFirstOpen\":0");
            // "n": no interstitial when leaving a result; the default handler shows one there.
            Write(player, "remote-config.json", "{\"not_spend_users_show_ads_handler\":\"n\"}");
            // offCountSaveMe stops the save-me countdown, so btnSkip is still there to tap after
            // the 20-second wait.
            Write(player, "crossads-config.json", "{\"offCountSaveMe\":true}");
            string output = player.Run("wait 1", "tap btnPlay", "wait 2", "tap level2", "tap btnStart", "wait 20", "tap btnSkip", "wait 2",
                "tap btnHomeLose", "wait 2", "screen", "quit");
            Assert.Contains("tapped button btnSkip", output);
            Assert.Contains("scene: Home", output);
            string log = player.Log;
            // One at the start, one when the level ends.
            Assert.Equal(2, Regex.Matches(log, "IronSource: showInterstitial").Count);
            Assert.Contains("CrossAds: float ads shown", log);
            Assert.Contains("CrossAds: float ads hidden", log);
            // The analytics event names the level that was lost.
            Assert.Contains("Firebase Analytics: Campaign_Normal_Lose(Level=2)", log);
        }
    }

    [Fact]
    public void DesignerToolsWriteTheirWavesData()
    {
        string rocks = Path.Combine(AppContext.BaseDirectory, "DataRockWave", "DesignRocks");
        string enemies = Path.Combine(AppContext.BaseDirectory, "Resources", "DataEnemy", "DesignWave.txt");
        // Files from earlier runs are deleted first, so the StartsWith checks read only what this
        // run writes.
        foreach (string file in new[] { rocks, enemies }) if (File.Exists(file)) File.Delete(file);
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome();
            // Each designer scene writes its wave file. Space triggers the chicken scene's write.
            player.Run("wait 1", "call WaitScene.LoadScene CreateDataRock", "wait 1", "call WaitScene.LoadScene CreateDataChicken", "wait 1", "key Space", "quit");
            Assert.StartsWith("[{\"x\":-1.5,\"percentDrop\":0,\"isDrop\":false,\"point\":5,\"type\":0,\"hp\":30.0,\"speed\":2.0,\"delayTime\":1.0}", File.ReadAllText(rocks));
            Assert.StartsWith("[{\"Hp\":20.0,\"isDrop\":true,\"percentDrop\":30,\"point\":10,\"isFire\":true", File.ReadAllText(enemies));
        }
        // The written files are removed again so they do not reach other runs.
        File.Delete(rocks);
        File.Delete(enemies);
    }

    [Fact]
    public void SampleScenesRunToTheirEnds()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"NameUser\":\"Ann\",\"id\":\"me1\"");
            // This gives the sample a tournament to send its score to.
            TournamentTests.Server(player, 10, "\"req\":1000,\"bonusType\":\"Gold\"");
            string output = player.Run("wait 1", "call WaitScene.LoadScene HomeManager", "wait 1", "tap btnTournament", "wait 3",
                "call WaitScene.LoadScene GameManager", "wait 0.5", "tap btnSend", "wait 3", "tap btnSend", "wait 2", "screen",
                "call WaitScene.LoadScene TestPVPRanking", "wait 1", "tap btnAddUser", "tap btnRanking", "wait 2",
                "call WaitScene.LoadScene PvPWaitRoomDemo", "wait 1", "call WaitScene.LoadScene PvPQuickPlayDemo", "wait 30", "quit");
            // The sample's score counts to its end (10 to 29), is sent to the running tournament and ranked there.
            Assert.Contains("tap: no active object named btnSend", output);
            // The pattern accepts a first-row wave from 10 to 29, after a "Tournament" line.
            Assert.Matches(@"Tournament\n(.|\n)*rows/row0/wave: [12]\d\n", output);
            Assert.Contains("rows/row0/nickName: Ann", output);
            // After two seconds, the ranking sample has moved on to the PvPRanking scene.
            Assert.Contains("waited 2 s, scene PvPRanking", output);
            // Quick play alone reaches the waiting room, which the sample follows to Upgrade.
            Assert.Contains("OnGameFlowEvent: LoadingWaitingRoom", player.Log);
            Assert.Contains("waited 30 s, scene Upgrade", output);
        }
    }
}
