using System;
using System.Collections;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The PvP state machine between Photon (PvPPhotonEventHandler, PvPPlayerEventHandler) and the
/// screens (the room callback while in the waiting room, the game callback during a match). The
/// master client starts a match once every player has published the data of a loaded waiting
/// room; each client then decides its own win or loss from all the players' published data.
/// </summary>
public class PvPGameFlowHandler : TSingleton<PvPGameFlowHandler>, IPvPEventInterface
{
    public IGameCallback gameCallback;
    public IRoomCallback roomCallback;

    PvPGameConfig config;
    PvPPlayerData localPlayerData;
    /// <summary>
    /// The player in each screen slot. Slot 0 is the local player; a player who leaves leaves an
    /// empty slot, so the others keep their places.
    /// </summary>
    PhotonPlayer[] slotPlayers;
    PvPPlayerData countDownTarget;
    bool isInRoom;
    bool isStartingGame;
    bool isGameStarted;
    bool isGameEnded;
    bool isLocalLoadDone;
    bool isBetTaken;
    bool isCountDownOwner;
    float matchStartTime;
    int leaderIndex;
    Coroutine mIStartLoadingGame;
    Coroutine mIWaitLoading;
    Coroutine mIWaitReplay;
    Coroutine mICountDown;

    void Awake()
    {
        TSingleton<PvPPlayerEventHandler>.Instance.eventInterface = this;
        TSingleton<PvPPlayerEventHandler>.Instance.InitData();
    }

    //--------------------------------------- PUBLIC FUNC-------------------------

    public PvPGameConfig Config
    {
        get { return config; }
    }

    /// <summary>
    /// A master switch while a match is being started leaves the room unable to start it, so the
    /// new master then kicks everyone.
    /// </summary>
    public bool ForceChangeMasterClient
    {
        get { return isStartingGame; }
    }

    public void Connect()
    {
        if (!PhotonNetwork.connected)
        {
            PvPSington<PvPPhotonEventHandler>.Instance.Connect();
        }
    }

    public void QuickPlay(PvPGameConfig config)
    {
        this.config = config;
        PvPSington<PvPPhotonEventHandler>.Instance.JoinRandomRoom(config);
    }

    /// <summary>
    /// Another match at the same bet: the room is left, a room code is dropped and the search
    /// starts again from the first filter.
    /// </summary>
    public void QuickPlayOther()
    {
        config.password = string.Empty;
        config.roomFilterIndex = 0;
        LeaveRoom(() =>
        {
            QuickPlay(config);
        });
    }

    public void CreateRoomWithCode(PvPGameConfig config)
    {
        this.config = config;
        PvPSington<PvPPhotonEventHandler>.Instance.CreateRoomWithCode(config);
    }

    public void JoinRoomWithCode(PvPGameConfig config)
    {
        this.config = config;
        PvPSington<PvPPhotonEventHandler>.Instance.JoinRoomWithCode(config);
    }

    /// <summary>
    /// Clears the last match's state, asks the others for a replay and goes back to the waiting
    /// room, which the others must reach within OPPONENT_WAIT_REPLAY_TIME_OUT seconds.
    /// </summary>
    public void Replay()
    {
        var room = PhotonNetwork.room;
        if (room == null || room.PlayerCount < config.maxPlayer)
        {
            DispatchGameFlowEvent(PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom);
            return;
        }
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.ResetState);
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.RequestReplay, 1);
        CheckStopCorountine(ref mIWaitReplay);
        mIWaitReplay = StartCoroutine(IWaitReplay());
        DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
    }

    public void LeaveRoom(Action leaveRoomCallback = null)
    {
        PvPSington<PvPPhotonEventHandler>.Instance.LeaveRoom(leaveRoomCallback);
    }

    public void FireGameEvent(PvPSyncDataCode eventCode, object data = null)
    {
        switch (eventCode)
        {
            case PvPSyncDataCode.LoadRoomCompleted:
                PublishLocalPlayerData(true);
                break;
            case PvPSyncDataCode.LoadGamePlayCompleted:
                // The start was called off while the game scene loaded.
                if (!isStartingGame)
                {
                    DispatchGameFlowEvent(PvPGameFlowEvent.StartGameFailed);
                    break;
                }
                isLocalLoadDone = true;
                TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(eventCode, 1);
                CheckStopCorountine(ref mIWaitLoading);
                mIWaitLoading = StartCoroutine(IWaitLoading(PvPGameFlowEvent.WaitOptLoadingTimeOut));
                CheckAllPlayersLoaded();
                break;
            case PvPSyncDataCode.GameDataChange:
                localPlayerData = (PvPPlayerData)data;
                SendLocalPlayerData(eventCode);
                OnPlayerDataChanged(DataIn.Game);
                break;
            case PvPSyncDataCode.Death:
                OnLocalDeath();
                break;
            case PvPSyncDataCode.WinOnReachTargetFirst:
                if (isGameStarted && !isGameEnded)
                {
                    localPlayerData.winReason = WinReason.WinOnReachTarget;
                    SendLocalPlayerData(eventCode);
                    EndGame(true);
                }
                break;
        }
    }

    public void OnParseJsonLevelData(object content)
    {
        if (roomCallback != null)
        {
            roomCallback.OnReceivedSyncLevelDataEvent(content as string);
        }
    }

    public void DispatchGameFlowEvent(PvPGameFlowEvent eventType)
    {
        if (gameCallback != null)
        {
            gameCallback.OnGameFlowEvent(eventType);
        }
        if (roomCallback != null)
        {
            roomCallback.OnGameFlowEvent(eventType);
        }
    }

    /// <summary>
    /// After the delay the bet is taken and the game scene loads. Until then a player leaving only
    /// calls the start off and the room waits on.
    /// </summary>
    public void StartLoadingGame(float delay)
    {
        isStartingGame = true;
        isGameStarted = false;
        isGameEnded = false;
        isLocalLoadDone = false;
        isCountDownOwner = false;
        CheckStopCorountine(ref mIWaitReplay);
        CheckStopCorountine(ref mIStartLoadingGame);
        mIStartLoadingGame = StartCoroutine(IStartLoadingGame(delay));
    }

    /// <summary>
    /// Master only. A match starts when the room is full and every player has published the data
    /// of a loaded waiting room (after a match, only once they asked for a replay and came back).
    /// The master creates the level and sends it to the others.
    /// </summary>
    public void CheckStartGame()
    {
        var room = PhotonNetwork.room;
        if (!PhotonNetwork.isMasterClient || room == null || isStartingGame || roomCallback == null || config == null)
        {
            return;
        }
        if (room.PlayerCount < config.maxPlayer)
        {
            return;
        }
        foreach (var player in PhotonNetwork.playerList)
        {
            if (player.CustomProperties[PvPConst.gameFlowData] == null || IsFlagOn(player, PvPConst.isLoadDone))
            {
                return;
            }
        }
        string jsonLevelData = roomCallback.CreateLevelData();
        PhotonNetwork.RaiseEvent((byte)PvPSyncDataCode.LevelData, jsonLevelData, true, RaiseEventOptions.Default);
        DispatchGameFlowEvent(PvPGameFlowEvent.AllPlayerJoinedRoomDone);
        StartLoadingGame(PvPConst.DELAY_BEFORE_START_LOADING_GAME);
    }

    public void KickAllPlayer()
    {
        foreach (var player in PhotonNetwork.otherPlayers)
        {
            PvPSington<PvPPhotonEventHandler>.Instance.KickPlayer(player);
        }
    }

    public void OnDisconnectFromPhoton()
    {
        bool isInMatch = isInRoom && !isGameEnded;
        ReturnBet();
        ResetRoomState();
        if (isInMatch)
        {
            DispatchGameFlowEvent(PvPGameFlowEvent.Disconnected);
        }
    }

    /// <summary>
    /// Photon also calls this by name on every MonoBehaviour, so it runs twice per leave and must
    /// stay harmless the second time.
    /// </summary>
    public void OnLeftRoom()
    {
        ReturnBet();
        ResetRoomState();
    }

    /// <summary>
    /// isRoomLoaded false: the room was just joined, so the flags and data left from the last room
    /// are cleared and the waiting room is loaded. true: the waiting room is loaded, so its player
    /// data is published and the master checks whether the match can start.
    /// </summary>
    public void PublishLocalPlayerData(bool isRoomLoaded)
    {
        if (!isRoomLoaded)
        {
            isInRoom = true;
            TSingleton<PvPPlayerEventHandler>.Instance.InitData();
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.ResetState);
        }
        localPlayerData = roomCallback != null ? roomCallback.InitLocalPlayerData() : null;
        if (localPlayerData != null)
        {
            SendLocalPlayerData(PvPSyncDataCode.RoomDataChange);
            OnPlayerDataChanged(DataIn.Room);
        }
        if (!isRoomLoaded)
        {
            DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
        }
        else
        {
            CheckStartGame();
        }
    }

    public void JoinRoomFaild()
    {
        DispatchGameFlowEvent(PvPGameFlowEvent.JoinRoomFailed);
    }

    public void OnOpponentDisconnected(PhotonPlayer player)
    {
        OnPlayerDataChanged(isGameStarted && !isGameEnded ? DataIn.Game : DataIn.Room);
        if (mIWaitReplay != null)
        {
            CheckStopCorountine(ref mIWaitReplay);
            DispatchGameFlowEvent(PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom);
        }
        else if (mIStartLoadingGame != null)
        {
            CheckStopCorountine(ref mIStartLoadingGame);
            isStartingGame = false;
        }
        else if (isStartingGame)
        {
            CancelGame(PvPGameFlowEvent.StartGameFailed);
        }
    }

    //-------------------------------------- EVENT FUNC ----------------------

    public void OnOpponentLoadGameCompleted()
    {
        CheckAllPlayersLoaded();
    }

    /// <summary>
    /// A win the local game rules find impossible is ignored.
    /// </summary>
    public void OnOpponentWin(PhotonPlayer player, PvPPlayerData winPlayerData)
    {
        if (player.IsLocal || !isGameStarted || isGameEnded || gameCallback == null)
        {
            return;
        }
        UpdateMatchTime();
        if (gameCallback.IsValidOpponentWinResult(winPlayerData, localPlayerData))
        {
            EndGame(false);
        }
    }

    public void OnOpponentDeath(PvPPlayerData playerData)
    {
        OnPlayerDataChanged(DataIn.Game);
    }

    public void OnOpponentDataChange(DataIn dataIn)
    {
        OnPlayerDataChanged(dataIn);
        if (dataIn == DataIn.Room)
        {
            CheckStartGame();
        }
    }

    public void OnReplayRequestEvent()
    {
        CheckStartGame();
    }

    /// <summary>
    /// A dead leader's countdown: the living players see it and have until it ends to do better.
    /// </summary>
    public void OnStartCountDown(PvPPlayerData playerData)
    {
        if (!isGameStarted || isGameEnded || localPlayerData == null || localPlayerData.isDefeat
            || playerData.userId == PhotonNetwork.player.UserId)
        {
            return;
        }
        countDownTarget = playerData;
        StartCountDownClock();
    }

    public void OnStopCountDown()
    {
        StopCountDownClock();
    }

    //--------------------------------------- GAME FLOW ------------------

    void OnLocalDeath()
    {
        if (!isGameStarted || isGameEnded || localPlayerData.isDefeat)
        {
            return;
        }
        UpdateMatchTime();
        localPlayerData.isDefeat = true;
        SendLocalPlayerData(PvPSyncDataCode.Death);
        OnPlayerDataChanged(DataIn.Game);
    }

    void CheckAllPlayersLoaded()
    {
        var room = PhotonNetwork.room;
        if (!isStartingGame || !isLocalLoadDone || room == null || room.PlayerCount < config.maxPlayer)
        {
            return;
        }
        foreach (var player in PhotonNetwork.playerList)
        {
            if (!IsFlagOn(player, PvPConst.isLoadDone))
            {
                return;
            }
        }
        CheckStopCorountine(ref mIWaitLoading);
        isStartingGame = false;
        isGameStarted = true;
        // The bet is now in the match and is no longer given back.
        isBetTaken = false;
        matchStartTime = Time.time;
        leaderIndex = -1;
        DispatchGameFlowEvent(PvPGameFlowEvent.StartGame);
        OnPlayerDataChanged(DataIn.Game);
    }

    /// <summary>
    /// Each client decides its own result from everyone's data. A dead player loses as soon as
    /// someone is ahead, and wins when all are dead and it is still ahead; a dead leader with
    /// living opponents starts a countdown and wins when it runs out. A living player wins once
    /// every opponent is dead or gone and behind, stops a dead leader's countdown by passing it,
    /// and gives up when the game rules say it is too far behind the leader.
    /// </summary>
    void CheckGameResult(PvPPlayerData[] playerDatas)
    {
        if (!isGameStarted || isGameEnded || gameCallback == null || localPlayerData == null)
        {
            return;
        }
        int newLeaderIndex = 0;
        bool isSomeOpponentAlive = false;
        for (int i = 1; i < playerDatas.Length; i++)
        {
            if (slotPlayers[i] == null)
            {
                continue;
            }
            if (playerDatas[i] == null || !playerDatas[i].isDefeat)
            {
                isSomeOpponentAlive = true;
            }
            if (playerDatas[i] != null && gameCallback.IsFirstHigherSecondResult(playerDatas[i], playerDatas[newLeaderIndex]))
            {
                newLeaderIndex = i;
            }
        }
        if (newLeaderIndex != leaderIndex)
        {
            leaderIndex = newLeaderIndex;
            gameCallback.OnChangeLeaderEvent(leaderIndex);
        }

        if (localPlayerData.isDefeat)
        {
            if (leaderIndex != 0)
            {
                EndGame(false);
            }
            else if (!isSomeOpponentAlive)
            {
                EndGame(true);
            }
            else if (!isCountDownOwner)
            {
                isCountDownOwner = true;
                SendLocalPlayerData(PvPSyncDataCode.StartCountDown);
                StartCountDownClock();
            }
        }
        else if (leaderIndex == 0)
        {
            if (countDownTarget != null)
            {
                TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.StopCountDown);
                StopCountDownClock();
            }
            if (!isSomeOpponentAlive)
            {
                EndGame(true);
            }
        }
        else if (gameCallback.IsLoseSoFarCompareWithLeader(localPlayerData, playerDatas[leaderIndex]))
        {
            OnLocalDeath();
        }
    }

    void EndGame(bool isWin)
    {
        isGameEnded = true;
        StopCountDownClock();
        DispatchGameFlowEvent(isWin ? PvPGameFlowEvent.WinGame : PvPGameFlowEvent.LoseGame);
    }

    /// <summary>
    /// A match that could not start: the bet taken for it is given back.
    /// </summary>
    void CancelGame(PvPGameFlowEvent eventType)
    {
        CheckStopCorountine(ref mIWaitLoading);
        isStartingGame = false;
        isGameEnded = true;
        ReturnBet();
        DispatchGameFlowEvent(eventType);
    }

    void ReturnBet()
    {
        if (isBetTaken)
        {
            isBetTaken = false;
            SubOrAddBet(config.bet);
        }
    }

    void SubOrAddBet(int betAmount)
    {
        if (gameCallback != null)
        {
            gameCallback.OnSubOrAddBetEvent(betAmount, config.betType);
        }
        else if (roomCallback != null)
        {
            roomCallback.OnSubOrAddBetEvent(betAmount, config.betType);
        }
    }

    void ResetRoomState()
    {
        CheckStopCorountine(ref mIStartLoadingGame);
        CheckStopCorountine(ref mIWaitLoading);
        CheckStopCorountine(ref mIWaitReplay);
        StopCountDownClock();
        isInRoom = false;
        isStartingGame = false;
        isGameStarted = false;
        isGameEnded = false;
        isLocalLoadDone = false;
        isCountDownOwner = false;
        slotPlayers = null;
    }

    //--------------------------------------- PLAYER DATA ------------------

    void SendLocalPlayerData(PvPSyncDataCode eventCode)
    {
        UpdateMatchTime();
        localPlayerData.userId = PhotonNetwork.player.UserId;
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(eventCode, PvPPlayerData.CreateData(localPlayerData));
    }

    /// <summary>
    /// The match time stops at the player's death and at the end of the match.
    /// </summary>
    void UpdateMatchTime()
    {
        if (isGameStarted && !isGameEnded && !localPlayerData.isDefeat)
        {
            localPlayerData.matchTime = Time.time - matchStartTime;
        }
    }

    void OnPlayerDataChanged(DataIn dataIn)
    {
        if (config == null || !PhotonNetwork.inRoom)
        {
            return;
        }
        var playerDatas = GetPlayerDatas();
        if (roomCallback != null)
        {
            roomCallback.OnSomePlayerDataChangeEvent(playerDatas, dataIn);
        }
        if (gameCallback != null)
        {
            gameCallback.OnSomePlayerDataChangeEvent(playerDatas, dataIn);
        }
        CheckGameResult(playerDatas);
    }

    /// <summary>
    /// One entry per slot, config.maxPlayer long. An empty slot, or a player who has not published
    /// data yet, gives null.
    /// </summary>
    PvPPlayerData[] GetPlayerDatas()
    {
        UpdatePlayerSlots();
        var playerDatas = new PvPPlayerData[slotPlayers.Length];
        playerDatas[0] = localPlayerData;
        for (int i = 1; i < slotPlayers.Length; i++)
        {
            if (slotPlayers[i] == null)
            {
                continue;
            }
            var data = slotPlayers[i].CustomProperties[PvPConst.gameFlowData] as Hashtable;
            if (data != null)
            {
                playerDatas[i] = PvPPlayerData.Parse(data);
            }
        }
        return playerDatas;
    }

    void UpdatePlayerSlots()
    {
        var players = PhotonNetwork.otherPlayers;
        if (slotPlayers == null || slotPlayers.Length != config.maxPlayer)
        {
            slotPlayers = new PhotonPlayer[config.maxPlayer];
        }
        slotPlayers[0] = PhotonNetwork.player;
        for (int i = 1; i < slotPlayers.Length; i++)
        {
            if (slotPlayers[i] != null && Array.IndexOf(players, slotPlayers[i]) < 0)
            {
                slotPlayers[i] = null;
            }
        }
        foreach (var player in players)
        {
            if (Array.IndexOf(slotPlayers, player) >= 0)
            {
                continue;
            }
            int freeSlot = Array.IndexOf(slotPlayers, null);
            if (freeSlot > 0)
            {
                slotPlayers[freeSlot] = player;
            }
        }
    }

    bool IsFlagOn(PhotonPlayer player, string key)
    {
        var flag = player.CustomProperties[key];
        return flag != null && (int)flag == 1;
    }

    //--------------------------------------- COUNTDOWN ------------------

    void StartCountDownClock()
    {
        CheckStopCorountine(ref mICountDown);
        mICountDown = StartCoroutine(ICountDown());
    }

    void StopCountDownClock()
    {
        countDownTarget = null;
        if (mICountDown != null)
        {
            CheckStopCorountine(ref mICountDown);
            TickCountDown(string.Empty);
        }
    }

    void TickCountDown(string remainTimeInSeconds)
    {
        if (gameCallback != null)
        {
            gameCallback.OnCountDownTickEvent(remainTimeInSeconds);
        }
    }

    //--------------------------------------- COROUTINE ------------------

    IEnumerator IStartLoadingGame(float delay)
    {
        yield return new WaitForSeconds(delay);
        mIStartLoadingGame = null;
        if (PhotonNetwork.isMasterClient)
        {
            // -1 matches no filter, so random joiners no longer find the room.
            PvPSington<PvPPhotonEventHandler>.Instance.UnpublishRoom(-1, config.maxPlayer);
        }
        isBetTaken = true;
        SubOrAddBet(-config.bet);
        DispatchGameFlowEvent(PvPGameFlowEvent.StartLoadingGameScene);
        // The local game scene has this long to load; FireGameEvent then gives the others as long.
        CheckStopCorountine(ref mIWaitLoading);
        mIWaitLoading = StartCoroutine(IWaitLoading(PvPGameFlowEvent.LoadGamePlayFaildCauseTimeOut));
    }

    IEnumerator IWaitLoading(PvPGameFlowEvent timeOutEvent)
    {
        yield return new WaitForSeconds(PvPConst.OPPONENT_WAIT_LOADING_TIME_OUT);
        mIWaitLoading = null;
        CancelGame(timeOutEvent);
    }

    IEnumerator IWaitReplay()
    {
        yield return new WaitForSeconds(PvPConst.OPPONENT_WAIT_REPLAY_TIME_OUT);
        mIWaitReplay = null;
        DispatchGameFlowEvent(PvPGameFlowEvent.WaitOptReplayTimeOut);
    }

    /// <summary>
    /// Ticks the remaining seconds each second. Only the dead leader who started it wins when it
    /// runs out; the others wait for that win.
    /// </summary>
    IEnumerator ICountDown()
    {
        for (int remainSeconds = PvPConst.COUNT_DOWN_ON_DEATH; remainSeconds > 0; remainSeconds--)
        {
            TickCountDown(remainSeconds.ToString());
            yield return new WaitForSeconds(1f);
        }
        mICountDown = null;
        TickCountDown(string.Empty);
        if (isCountDownOwner && !isGameEnded)
        {
            localPlayerData.winReason = WinReason.WinOnCountdown;
            SendLocalPlayerData(PvPSyncDataCode.WinOnCountDownTimeOut);
            EndGame(true);
        }
    }

    void CheckStopCorountine(ref Coroutine coroutine)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }
}
