/*
 * Covers the PvP lobby, a code room that no one joins, the ranking board, and one full match. Most
 * tests script a separate player process as LevelTests does. The match runs the player in this
 * test's own process, through OwnProcess and Host, so the test can add a remote player with
 * PhotonTestPeers between commands and publish its state as custom properties. Rival builds those
 * properties. The ranking test copies one install's Firebase store file into another install's
 * data folder, so both read and write one board.
 */
using System.IO;
using ExitGames.Client.Photon;
using Xunit;

/// <summary>
/// PvP: the lobby (EndLessChose), a code room that no one joins, a two-player match against a
/// simulated opponent on the Photon stand-in, and the ranking on the Firebase stand-in.
/// </summary>
public class PvPTests
{
    /// <summary>
    /// Save extras for the lobby tests: level 5, 5000 gold and a name already set. The name test
    /// leaves the name out and has to type one.
    /// </summary>
    const string Pilot = ",\"Level\":5,\"Gold\":5000,\"NameUser\":\"AcePilot\"";
    /// <summary>
    /// From Home into the lobby, with a wait for the scene to load.
    /// </summary>
    static readonly string[] Lobby = { "wait 1", "tap btnPvP", "wait 2" };

    /// <summary>
    /// For example, InLobby("screen") gives the three lobby lines followed by "screen".
    /// </summary>
    static string[] InLobby(params string[] more)
    {
        return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(Lobby, more));
    }

    [Fact]
    public void CodeRoomOpenedAfterQuickPlayWithNoOneElseOnTheServerTimesOutAfterFiveMinutesBackToTheLobbyAndTheStakeIsNeverTaken()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(Pilot);
            // Quick play is closed before a room is created with the 1000-gold stake. The dump at
            // 3 s is in the waiting room, and the 298 s after it take the total past five minutes.
            string output = player.Run(InLobby("tap btnQuickMatch1vs1", "tap btnClose", "tap btnCreate1vs1", "tap btnGold1000", "wait 3", "screen", "wait 298", "screen", "quit"));
            // Log is what the last run wrote to standard error, so this checks that the closed
            // quick play never tried to join a random room.
            Assert.DoesNotContain("Joining Random Room", player.Log);
            string[] screens = output.Split("scene: ");
            Assert.StartsWith("FindMatchMulti", screens[1]);
            // The code is six digits starting with 1. In the next test, 112345 reads as a
            // 1000-gold bet and 912345 is refused, so the leading digit names the stake.
            Assert.Matches(@"RoomManager/roomCode: 1\d{5}\n", screens[1]);
            // Three seconds in, the countdown has fallen from five minutes to 4:5x.
            Assert.Contains("countDownText: Waiting for players... 00:04:5", screens[1]);
            Assert.StartsWith("EndLessChose", screens[2]);
            // Leaving on timeout gives back all 5000 gold.
            Assert.Contains("GoldInapp/txtGold: 5000", screens[2]);
        }
    }

    [Fact]
    public void LobbyAsksANameOfFourLettersAndRefusesCodesThatNameNoStake()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.SaveHome(",\"Level\":5,\"Gold\":5000");
            // "Ace" is refused as too short before "AcePilot" is accepted. Then three codes are
            // typed into the join box: one of five digits, one led by 9 and one led by 1.
            string output = player.Run(InLobby("type inputName Ace", "tap btnOk", "screen", "type inputName AcePilot", "tap btnOk",
                "tap btnJoin1vs1", "type inputCode 12345", "screen", "type inputCode 912345", "screen", "type inputCode 112345", "screen", "quit"));
            string[] screens = output.Split("scene: ");
            Assert.Contains("UIInputName(Clone)/txtError: Your name must have at least 4 characters.", screens[1]);
            Assert.Contains("txtNoteCode: This room code is not valid.", screens[2]);
            Assert.Contains("txtNoteCode: This room code is not valid.", screens[3]);
            Assert.Contains("txtNoteCode: Bet: 1000 gold", screens[4]);
            Assert.Contains("\"NameUser\": \"AcePilot\"", player.Prefs());
        }
    }

    [Fact]
    public void TwoInstallsOnOneFirebaseBoardEachKeepTheirOwnRankingRow()
    {
        using (PlayerProcess first = new PlayerProcess())
        using (PlayerProcess second = new PlayerProcess())
        {
            first.SaveHome(Pilot + ",\"RankPoint\":120");
            // The first install opens the ranking, closes it and opens it again, and its own row
            // must come first.
            Assert.Contains("row0/txtName: AcePilot", first.Run(InLobby("tap btnPVPRanking", "wait 2", "key Escape", "wait 2", "tap btnPVPRanking", "wait 2", "screen", "quit")));
            // The second install reads and writes the board the first one wrote.
            second.SaveHome(",\"Level\":5,\"NameUser\":\"Rival\",\"RankPoint\":200");
            // Copying the first install's store before the second run puts both installs on one
            // board.
            second.SaveDatabase(first.Database());
            string output = second.Run(InLobby("tap btnPVPRanking", "wait 2", "screen", "quit"));
            Assert.Contains("row0/txtName: AcePilot", output);
            // The first install's row keeps the 120 points it was saved with, above the second
            // install's own name.
            Assert.Contains("row0/txtPointPVP: 120 points", output);
            Assert.Contains("txtNameUser: Rival", output);
            string board = second.Database();
            Assert.Contains("\"nickname\": \"AcePilot\"", board);
            Assert.Contains("\"nickname\": \"Rival\"", board);
        }
    }

    /// <summary>The opponent's published state, as its own PvPPlayerEventHandler writes it.</summary>
    static Hashtable Rival(PvPSyncDataCode code, int wave, bool dead = false, int loaded = 0)
    {
        // The opponent is on wave `wave`, has 3 lives, and is defeated when `dead` is set.
        PvPPlayerData data = new PvPPlayerData { name = "Rival", countryCode = "unknown", ownedShip = 1, life = 3, wave = wave, isDefeat = dead, pvpPoint = 60 };
        // The keys hold the event code as a byte, the serialized player data, the load flag, and
        // isDead as 1 or 0.
        return new Hashtable { { PvPConst.eventCode, (byte)code }, { PvPConst.gameFlowData, PvPPlayerData.CreateData(data) },
            { PvPConst.isLoadDone, loaded }, { PvPConst.isDead, dead ? 1 : 0 } };
    }

    /// <summary>
    /// The player runs in the test's own process, so the test can add the opponent (PhotonTestPeers) and
    /// publish its state, as its client would.
    /// </summary>
    [Fact]
    public void QuickPlayAgainstAServerPeerWhoDiesIsWonWithTheBetAndRankPointsPaid()
    {
        // MatchAgainstAPeer runs in a new process of this assembly, because the engine is static
        // and Host.Start needs a process of its own.
        OwnProcess.Run(typeof(PvPTests), nameof(MatchAgainstAPeer));
    }

    public static void MatchAgainstAPeer()
    {
        using (PlayerProcess save = new PlayerProcess())
        {
            save.SaveHome(Pilot);
            // From here on, each command goes through Host.Run one at a time, so the test can act
            // on the rival between them.
            Host.Start(save.DataFolder);
            foreach (string line in InLobby("tap btnQuickMatch1vs1", "tap btnGold1000", "wait 3")) Host.Run(line);
            // The remote player joins only after 3 s of matchmaking.
            PhotonPlayer rival = PhotonTestPeers.AddRemotePlayer("Rival", null);
            // The first state is wave 0, not loaded yet, which fills the room screen captured a
            // second later.
            rival.SetCustomProperties(Rival(PvPSyncDataCode.RoomDataChange, 0));
            Host.Run("wait 1");
            string room = Host.Screen();
            Host.Run("wait 4");
            // The opponent reports that gameplay has loaded, then wave 1 two seconds later.
            rival.SetCustomProperties(Rival(PvPSyncDataCode.LoadGamePlayCompleted, 0, loaded: 1));
            Host.Run("wait 2");
            rival.SetCustomProperties(Rival(PvPSyncDataCode.GameDataChange, 1, loaded: 1));
            Host.Run("wait 1");
            string match = Host.Screen();
            // Publishing the opponent's death ends the match in a win.
            rival.SetCustomProperties(Rival(PvPSyncDataCode.Death, 1, true, 1));
            Host.Run("wait 4");
            string result = Host.Screen();
            foreach (string line in new[] { "wait 3", "tap btnHomeWin", "wait 2" }) Host.Run(line);
            string lobby = Host.Screen();
            Host.Quit();
            Assert.Contains("winPoint: Win: +22 points", room);
            Assert.Contains("player1/nickname: Rival", room);
            Assert.StartsWith("scene: MultiPlayerGame", match);
            // During play, the wallet is 5000 minus the 1000 stake.
            Assert.Contains("GoldInapp/txtGold: 4000", match);
            Assert.Contains("player1/wave: 01", match);
            Assert.Contains("player1/nickname: Defeated", result);
            // The award of 2000 is twice the stake.
            Assert.Contains("dialogWin/award: 2000", result);
            Assert.Contains("dialogWin/bonusPoint: +22", result);
            Assert.StartsWith("scene: EndLessChose", lobby);
            // 4000 after the stake plus the 2000 award gives 6000.
            Assert.Contains("GoldInapp/txtGold: 6000", lobby);
            // The save had no RankPoint, so it now holds exactly the 22 points the room promised.
            Assert.Contains("\"RankPoint\": 22", save.Prefs());
        }
    }
}
