using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The event and the boss world, signed in as the sign-in stand-in's profile. The event's phase
/// comes from its start in the Firebase stand-in and the time a web server on this machine gives
/// (the "TimeServer" setting): 15:13 on 5 June 2024.
/// </summary>
public class EventTests
{
    /// <summary>Waits for the time (game time runs faster than the web request's real time), then signs in on Home as the profile.</summary>
    static readonly string[] Login = { "wait 600", "tap FaceBookLoginButton", "wait 1" };

    /// <summary>A web server on this machine whose every answer carries the same Date header.</summary>
    sealed class TimeServer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public TimeServer()
        {
            listener.Start();
            Task.Run(Serve);
        }

        public string Url
        {
            get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; }
        }

        async Task Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = await listener.AcceptTcpClientAsync())
                    using (NetworkStream stream = client.GetStream())
                    {
                        byte[] buffer = new byte[4096];
                        string request = "";
                        while (!request.Contains("\r\n\r\n")) request += Encoding.ASCII.GetString(buffer, 0, await stream.ReadAsync(buffer, 0, buffer.Length));
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: Wed, 05 Jun 2024 15:13:54 GMT\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        await stream.WriteAsync(answer, 0, answer.Length);
                    }
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>A save past level 4 pointed at the time server, the profile to sign in as and the database.</summary>
    static void Prepare(PlayerProcess player, string timeServer, string more, string database)
    {
        player.SaveHome(",\"Level\":5,\"TimeServer\":\"" + timeServer + "\"" + more);
        File.WriteAllText(Path.Combine(player.DataFolder, "facebook.json"), "{\"id\":\"1001\",\"first_name\":\"Ann\",\"last_name\":\"Lee\"}");
        player.SaveDatabase(database);
    }

    static string Start(int year, int month, int day)
    {
        return "\"TimeEvent\":{\"e1\":{\"year\":" + year + ",\"month\":" + month + ",\"day\":" + day + ",\"hour\":15,\"minute\":13}}";
    }

    static JObject Database(PlayerProcess player)
    {
        return JObject.Parse(player.Database());
    }

    static string[] Commands(params string[][] parts)
    {
        return parts.SelectMany(p => p).ToArray();
    }

    [Fact]
    public void EventLevelWonPaysEventCoinsThatBuyATileTheBoardRanksByCoinsAndTheBillingStandInDeclinesACoinPack()
    {
        using (TimeServer time = new TimeServer())
        using (PlayerProcess player = new PlayerProcess())
        {
            // The event started a day ago; twelve other players are on its board, more than it reads.
            Prepare(player, time.Url, "", "{" + Start(2024, 6, 4) + ",\"Event\":{"
                + string.Concat(Enumerable.Range(1, 10).Select(i => "\"40" + i + "\":{\"a\":" + i * 10 + ",\"b\":\"P\",\"c\":\"40" + i + "\",\"d\":1,\"e\":" + i * 10 + "},"))
                + "\"2002\":{\"a\":150,\"b\":\"Cy\",\"c\":\"2002\",\"d\":2,\"e\":150},"
                + "\"3003\":{\"a\":900,\"b\":\"Bo\",\"c\":\"3003\",\"d\":4,\"e\":900}}}");
            string output = player.Run(Commands(Login, new[] { "screen", "tap btnEvent", "wait 2", "tap btnPlay", "wait 150", "screen",
                "tap btnHomeWin", "wait 3", "screen", "tap btnExchange", "tap tile1", "tap tile2", "tap btnBack", "tap btnLeaderBoard", "wait 1", "screen",
                "tap btnBack", "tap btnShop", "tap pack1000", "wait 1", "screen", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("EventController/txtDay: 7 days", screens[1]);
            Assert.Contains("EventController/txtMinute: 23:5", screens[1]);
            Assert.Contains("dialogWin/txtTotalGold: 300", screens[2]);
            Assert.Contains("Manager/framecoin: 300", screens[3]);
            Assert.Contains("Levelframe/ProcessGame: 2/20", screens[3]);
            Assert.Contains("Main/topMain0/Name: Bo", screens[3]);
            Assert.Contains("Main/topMain1/Name: Cy", screens[3]);
            Assert.Contains("tap: tile2's collider is off", output);
            Assert.Contains("Manager/framecoin: 0", screens[4]);
            Assert.Contains("Leadboard/top0/Acoin: 900", screens[4]);
            // The board reads the best ten.
            Assert.Contains("Leadboard/top9/Acoin: 30", screens[4]);
            Assert.DoesNotContain("Leadboard/top10/", screens[4]);
            Assert.Contains("Leadboard/user/Name: AnnLee", screens[4]);
            Assert.Contains("Leadboard/user/Level: 2", screens[4]);
            // Tile 1 gives 1000 gold and a power booster for its 300 coins.
            Assert.Contains("GoldInapp/txtGold: 2000", screens[4]);
            // A coin pack is declined by the billing stand-in and pays no coins.
            Assert.Contains("txtContent: Payment failed. Please try again.", screens[5]);
            Assert.Contains("Manager/framecoin: 0", screens[5]);
            string prefs = player.Prefs();
            Assert.Contains("\"Dcoin\": 0", prefs);
            Assert.Contains("\"NumPower\": 1", prefs);
            Assert.Contains("\"PackEventD300\": 1", prefs);
            // The player's row as it stood when the level started.
            JToken row = Database(player)["Event"]["1001"];
            Assert.Equal("AnnLee", (string)row["b"]);
            Assert.Equal(1, (int)row["d"]);
            // Flown into the second level's fire, the ship is lost; the lose dialog goes back to the event.
            string lost = player.Run(Commands(Login, new[] { "tap btnEvent", "wait 2", "tap btnPlay", "wait 3", "touch 0 -4", "touch 0 3", "wait 20",
                "tap btnHomeLose", "wait 3", "quit" }));
            Assert.Contains("tapped button btnHomeLose\nwaited 3 s, scene Event", lost);
        }
    }

    [Fact]
    public void AfterTheEventTheClosingGiftFromTheDatabaseIsClaimedOnceAcrossTwoVisits()
    {
        using (TimeServer time = new TimeServer())
        using (PlayerProcess player = new PlayerProcess())
        {
            // Ten days after the start: the nine-day event is over, its gift waits for two days.
            Prepare(player, time.Url, ",\"Dcoin\":700", "{" + Start(2024, 5, 26) + ",\"Award\":{\"1001\":{\"gift\":{\"Gold\":5000,\"Crytals\":20}}}}");
            string output = player.Run(Commands(Login, new[] { "tap btnEvent", "wait 2", "screen", "tap btnClaim", "screen",
                "tap btnBack", "wait 2", "tap btnEvent", "wait 2", "screen", "tap btnClaim", "quit" }));
            string[] screens = output.Split("scene: ");
            Assert.Contains("GiveGift/Title: Your reward", screens[1]);
            Assert.Contains("GiveGift/GiftCoin: 5000", screens[1]);
            Assert.Contains("GiveGift/GifCrystal: 20", screens[1]);
            Assert.Contains("Manager/framecoin: 700", screens[1]);
            Assert.Contains("GiveGift/Title: Gift received!", screens[2]);
            Assert.DoesNotContain("GiveGift/GiftCoin", screens[2]);
            Assert.Contains("GoldInapp/txtGold: 6000", screens[2]);
            Assert.Contains("GoldInapp/txtCrystal: 20", screens[2]);
            // The next visit finds the claim written where the gift check reads it.
            Assert.Contains("GiveGift/Title: You have already received your gift.", screens[3]);
            Assert.Contains("tap: no active object named btnClaim", output);
            Assert.Contains("\"Gold\": 6000", player.Prefs());
            Assert.NotNull(Database(player)["DataActive"]["EventAlien"]["CheckGiveCoin"]["1001"]);
        }
    }

    [Fact]
    public void EventButtonWantsASignInThenLevel4AndStaysHiddenWhenNoEventRuns()
    {
        using (TimeServer time = new TimeServer())
        using (PlayerProcess player = new PlayerProcess())
        {
            Prepare(player, time.Url, ",\"Level\":3", "{" + Start(2024, 6, 4) + "}");
            // Home's login button signs in when the sign-in stand-in has a profile: first without one.
            File.Move(Path.Combine(player.DataFolder, "facebook.json"), Path.Combine(player.DataFolder, "profile"));
            Assert.Contains("popups: PopupLoginFB(Clone)", player.Run("wait 300", "tap btnEvent", "wait 1", "screen", "quit"));
            File.Move(Path.Combine(player.DataFolder, "profile"), Path.Combine(player.DataFolder, "facebook.json"));
            string output = player.Run(Commands(Login, new[] { "tap btnEvent", "wait 1", "screen", "quit" }));
            Assert.Contains("Pass 3 campaign levels first", output);
            Assert.Contains("scene: Home", output);
        }
        using (TimeServer time = new TimeServer())
        using (PlayerProcess player = new PlayerProcess())
        {
            // Twelve days after the start the gift time is over too: the event level starts again at 1.
            Prepare(player, time.Url, ",\"LevelEventD\":6", "{" + Start(2024, 5, 24) + "}");
            Assert.Contains("tap: no active object named btnEvent", player.Run(Commands(Login, new[] { "tap btnEvent", "quit" })));
            Assert.Contains("\"LevelEventD\": 1", player.Prefs());
        }
    }

    [Fact]
    public void BossWorldButtonWantsASignInWaitsBetweenTurnsKeepsEachTurnsRowAndTheBoardShowsTheTotal()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            Prepare(player, "", "", "{\"BossTurn\":{\"startHpBoss\":1000000,\"currentHpBoss\":800000,\"0\":{\"2002\":{\"idUser\":\"2002\",\"name\":\"Bo\",\"score\":5000}}}}");
            File.Move(Path.Combine(player.DataFolder, "facebook.json"), Path.Combine(player.DataFolder, "profile"));
            Assert.Contains("popups: PopupLoginFB(Clone)", player.Run("wait 2", "tap btnBossWorld", "wait 1", "screen", "quit"));
            File.Move(Path.Combine(player.DataFolder, "profile"), Path.Combine(player.DataFolder, "facebook.json"));
            string first = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "tap btnBossWorld", "wait 605", "screen", "quit");
            Assert.Contains("dialogOutOfTime/txtTime: 600", first);
            int dame1 = int.Parse(first.Split("dialogOutOfTime/txtTotalDame: ")[1].Split('\n')[0]);
            Assert.True(dame1 > 0);
            // The turn set the next one 30 minutes ahead: a tap now is refused.
            string refused = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "tap btnBossWorld", "wait 1", "screen", "quit");
            Assert.Contains("txtContent: Your next boss world turn opens in ", refused);
            Assert.Contains("scene: Home", refused);
            // Half an hour later: the second turn, then the result's button starts another at once.
            player.Save(Regex.Replace(player.Prefs(), "\"IntervalTime\": \"[-0-9]+\"", "\"IntervalTime\": \"0\""));
            string second = player.Run("wait 2", "tap FaceBookLoginButton", "wait 1", "tap btnBossWorld", "wait 605", "screen", "tap btnHomeBossWorld", "wait 3", "screen", "quit");
            string[] screens = second.Split("scene: ");
            int dame2 = int.Parse(screens[1].Split("dialogOutOfTime/txtTotalDame: ")[1].Split('\n')[0]);
            Assert.StartsWith("BossWorldLoopy", screens[2]);
            Assert.DoesNotContain("dialogOutOfTime", screens[2]);
            JObject db = Database(player);
            Assert.Equal(dame1, (int)db["DataDame"]["10011"]["dame"]);
            Assert.Equal(dame2, (int)db["DataDame"]["10012"]["dame"]);
            // Quitting during the third turn took the player off the boss world's active list.
            Assert.Null(db["UserActive"]);
            string board = player.Run("wait 2", "tap btnBoardBossWorld", "wait 1", "screen", "quit");
            Assert.Contains("row0/name: Bo", board);
            Assert.Contains("row0/dame: 5000", board);
            Assert.Contains("row1/name: Ann", board);
            Assert.Contains("row1/dame: " + (dame1 + dame2), board);
        }
    }
}
