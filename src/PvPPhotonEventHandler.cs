/*
 * Drives the Photon room lifecycle for PvP matches. Public join, create and leave calls start
 * coroutines that wait until the client is connected and ready, then issue the matching
 * PhotonNetwork request. Photon's callbacks report the outcomes to PvPGameFlowHandler, and player
 * property changes go to PvPPlayerEventHandler. The isJoiningRoom flag links the two sides: it is
 * raised when a join starts, cleared by the join success or failure callbacks, and holds back a
 * pending leave until then. Random matchmaking uses one room property, keyed by player count,
 * whose value comes from the config's room filter list.
 */
using ExitGames.Client.Photon;
using Firebase.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PvPPhotonEventHandler : PvPSington<PvPPhotonEventHandler>
{
    /// <summary>
    /// Stored by LeaveRoom and invoked from OnLeftRoom, or directly when the leave request is not
    /// accepted.
    /// </summary>
    Action leaveRoomCallback;
    /// <summary>
    /// True from the moment a join or create starts until OnJoinedRoom, OnPhotonCreateRoomFailed or
    /// OnPhotonJoinRoomFailed clears it; ILeaveRoom waits on it.
    /// </summary>
    bool isJoiningRoom;
    bool isLeftRoom;
    bool isJoiningRoomWithCode;
    /// <summary>
    /// Handles of running coroutines, kept so that a repeated call can stop the previous run before
    /// starting a new one.
    /// </summary>
    Coroutine mILeaveRoom;
    Coroutine mIConnect;
    Coroutine mIJoinRandomRoom;
    Coroutine mICreateRoomWithCode;
    Coroutine mIJoinRoomWithCode;

    //--------------------------------------- PUBLIC FUNC-------------------------

    public void JoinRandomRoom(PvPGameConfig config)
    {
        isJoiningRoom = true;
        // The delegate is assigned rather than added, so this handler replaces any other
        // raised-event listener.
        PhotonNetwork.OnEventCall = OnEventCall;
        CheckStopCorountine(ref mIJoinRandomRoom);
        mIJoinRandomRoom = StartCoroutine(IJoinRandomRoom(config));
    }

    public void CreateRoomWithCode(PvPGameConfig config)
    {
        isJoiningRoom = true;
        PhotonNetwork.OnEventCall = OnEventCall;
        CheckStopCorountine(ref mICreateRoomWithCode);
        mICreateRoomWithCode = StartCoroutine(ICreateRoomWithCode(config));
    }

    public void JoinRoomWithCode(PvPGameConfig config)
    {
        isJoiningRoom = true;
        PhotonNetwork.OnEventCall = OnEventCall;
        CheckStopCorountine(ref mIJoinRoomWithCode);
        mIJoinRoomWithCode = StartCoroutine(IJoinRoomWithCode(config));
    }

    public void Connect()
    {
        PhotonNetwork.ConnectUsingSettings(PvPConst.version);
    }

    public void LeaveRoom(Action leaveRoomCallback = null)
    {
        // With no network the callback runs at once, and nothing is stored or started, because no
        // LeaveRoom request is issued that could lead to OnLeftRoom.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (leaveRoomCallback != null)
            {
                leaveRoomCallback();
            }
            return;
        }

        this.leaveRoomCallback = leaveRoomCallback;
        CheckStopCorountine(ref mILeaveRoom);
        mILeaveRoom = StartCoroutine(ILeaveRoom());
    }

    IEnumerator ILeaveRoom()
    {
        // A leave requested during a join is deferred until the join settles, checked once per
        // frame.
        while (isJoiningRoom)
        {
            yield return new WaitForEndOfFrame();
        }

        // When Photon does not accept the leave request, no OnLeftRoom follows, so the callback is
        // invoked here instead.
        var isLeftRoom = PhotonNetwork.LeaveRoom();
        if (!isLeftRoom && leaveRoomCallback != null)
        {
            leaveRoomCallback();
        }
    }

    public void Disconnect()
    {
        PhotonNetwork.Disconnect();
    }

    public void KickPlayer(PhotonPlayer player)
    {
        PhotonNetwork.CloseConnection(player);
    }

    public void UnpublishRoom(int privateKey, int maxPlayer)
    {
        var room = PhotonNetwork.room;
        if (room == null)
        {
            return;
        }

        // Overwrites the lobby-visible filter key (for example "a2" when maxPlayer is 2) with
        // privateKey. Random joins that expect a filter value then no longer match this room,
        // unless privateKey equals that value.
        var roomProps = room.CustomProperties;
        TrySetValue(ref roomProps, MakeRoomFilterKeyByMaxPlayer(maxPlayer), privateKey);
        room.SetCustomProperties(roomProps, null, false);
    }

    public bool IsLeftRoom
    {
        get { return isLeftRoom; }
    }

    //-------------------------------------- EVENT FUNC ----------------------

    public void OnEventCall(byte eventCode, object content, int senderId)
    {
        var pvpEventCode = (PvPSyncDataCode)eventCode;
        switch (pvpEventCode)
        {
            case PvPSyncDataCode.LevelData:
                // Only non-master clients act on level data: they parse it, announce that all
                // players joined and start loading. Codes other than LevelData are ignored.
                if (!PhotonNetwork.isMasterClient)
                {
                    TSingleton<PvPGameFlowHandler>.Instance.OnParseJsonLevelData(content);
                    TSingleton<PvPGameFlowHandler>.Instance.DispatchGameFlowEvent(PvPGameFlowEvent.AllPlayerJoinedRoomDone);
                    TSingleton<PvPGameFlowHandler>.Instance.StartLoadingGame(3f);
                }
                break;
        }
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer other)
    {
        BPDebug.LogMessage("OnPhotonPlayerConnected");
        // Only the master checks, on each arrival, whether the match can begin.
        if (PhotonNetwork.isMasterClient)
        {
            TSingleton<PvPGameFlowHandler>.Instance.CheckStartGame();
        }
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        BPDebug.LogMessage("OnMasterClientSwitched");
        // KickAllPlayer runs only when this client has just become master and the flow handler has
        // ForceChangeMasterClient set.
        if (PhotonNetwork.isMasterClient && TSingleton<PvPGameFlowHandler>.Instance.ForceChangeMasterClient)
        {
            TSingleton<PvPGameFlowHandler>.Instance.KickAllPlayer();
        }
    }

    public override void OnPhotonMaxCccuReached()
    {
        BPDebug.LogMessage("OnPhotonMaxCccuReached");
        FirebaseAnalytics.LogEvent("PhotonMaxCCUReach");
    }

    public virtual void OnPhotonRandomJoinFailed()
    {
        BPDebug.LogMessage("OnPhotonRandomJoinFailed");
        // Each failure moves one step along the filter list and retries; after the last filter, a
        // room is created using the first filter. Example: with three filters and index 0, two
        // failures move the index to 1 and then 2, and a third failure creates a room tagged with
        // roomFilters[0].
        var config = TSingleton<PvPGameFlowHandler>.Instance.Config;
        if (config.roomFilterIndex < config.roomFilters.Length - 1)
        {
            config.roomFilterIndex += 1;
            PhotonNetwork.JoinRandomRoom(CreateRoomProps(config, config.roomFilterIndex), (byte)config.maxPlayer);
        }
        else
        {
            BPDebug.LogMessage("Creating romm.....................................");
            RoomOptions ro = new RoomOptions();
            // Exposing the filter key to the lobby lets later JoinRandomRoom calls with expected
            // properties find this room; the null name lets Photon assign one.
            ro.CustomRoomPropertiesForLobby = new string[] { MakeRoomFilterKeyByMaxPlayer(config.maxPlayer) };
            ro.PublishUserId = true;
            ro.MaxPlayers = (byte)config.maxPlayer;
            ro.CustomRoomProperties = CreateRoomProps(config, 0);
            PhotonNetwork.CreateRoom(null, ro, TypedLobby.Default);
            // Analytics counts any maxPlayer other than 2 as a four-player match.
            Singleton<AnalysticManager>.Instance.PVPRoomMatchEvent(config.maxPlayer == 2 ? "PVPMatchTwoPlayer" : "PVPMatchFourPlayer", config.roomFilters[0], config.roomFilterIndex);
        }
    }

    public override void OnDisconnectedFromPhoton()
    {
        BPDebug.LogMessage("OnDisconnectedFromPhoton");
        TSingleton<PvPGameFlowHandler>.Instance.OnDisconnectFromPhoton();
        // All raised-event listeners are dropped, not just this handler.
        PhotonNetwork.OnEventCall = null;
	}

    public override void OnLeftRoom()
    {
        BPDebug.LogMessage("OnLeftRoom");
        isLeftRoom = true;
        // Only this handler is unsubscribed, and the flow handler is informed before the stored
        // leave callback runs.
        PhotonNetwork.OnEventCall -= OnEventCall;
        TSingleton<PvPGameFlowHandler>.Instance.OnLeftRoom();
        if (leaveRoomCallback != null)
        {
            leaveRoomCallback();
        }
    }

    public override void OnJoinedRoom()
    {
        if (PhotonNetwork.isMasterClient)
        {
            BPDebug.LogMessage("MasterClient");
        }
        isLeftRoom = false;
        isJoiningRoom = false;
        BPDebug.LogMessage("OnJoinedRoom");
        isJoiningRoomWithCode = true;
        TSingleton<PvPGameFlowHandler>.Instance.PublishLocalPlayerData(false);
    }

    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        BPDebug.LogMessage("OnPhotonCreateRoomFailed");
        // Clearing the flag releases a leave waiting in ILeaveRoom.
        isJoiningRoom = false;
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        TSingleton<PvPGameFlowHandler>.Instance.JoinRoomFaild();
        isJoiningRoom = false;
        isJoiningRoomWithCode = false;
	}

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        BPDebug.LogMessage("OnFailedToConnectToPhoton");
    }

    public override void OnCreatedRoom()
    {
        BPDebug.LogMessage("OnCreatedRoom");
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        TSingleton<PvPGameFlowHandler>.Instance.OnOpponentDisconnected(otherPlayer);
    }

    public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        // Element 0 is the player whose properties changed and element 1 holds the changed
        // properties; the event code inside them decides which event is raised.
        var player = playerAndUpdatedProps[0] as PhotonPlayer;
        var data = playerAndUpdatedProps[1] as Hashtable;
        var pvpEventCode = ParseEventCode(data);
        TSingleton<PvPPlayerEventHandler>.Instance.OnReceivedSyncData(player, pvpEventCode, data);
    }

    //--------------------------------------- COROUTINE ------------------

    IEnumerator IJoinRoomWithCode(PvPGameConfig config)
    {
        if (!PhotonNetwork.connectedAndReady)
        {
            Connect();
        }

        while (!PhotonNetwork.connectedAndReady)
        {
            yield return new WaitForEndOfFrame();
        }
	    BPDebug.LogMessage("Joining Room with code ...");
        // The code serves as the room name, the same name that ICreateRoomWithCode gives the room.
        PhotonNetwork.JoinRoom(config.password);
	}

    /// <summary>
    /// Returns defaulValue both when the key is absent and when it maps to null.
    /// </summary>
    object TryGetValue(ref Hashtable hashtable, string key, object defaulValue)
    {
        object value = null;
        hashtable.TryGetValue(key, out value);
        return value != null ? value : defaulValue;
    }

    void PublishRoom(PvPGameConfig config)
    {
        var room = PhotonNetwork.room;
        if (room == null)
        {
            return;
        }
        var roomProps = CreateRoomProps(config, config.roomFilterIndex);
        room.SetCustomProperties(roomProps, null, false);
    }

    PvPSyncDataCode ParseEventCode(Hashtable props)
    {
        // A missing "c" key yields code 0; a present value must be a boxed byte, because the
        // unboxing cast accepts no other type.
        byte eventCode = 0;
        if (props.ContainsKey("c"))
        {
            eventCode = (byte)props["c"];
        }
        return (PvPSyncDataCode)eventCode;
    }

    IEnumerator IJoinRandomRoom(PvPGameConfig config)
    {
        if (!PhotonNetwork.connectedAndReady)
        {
            Connect();
        }

        while (!PhotonNetwork.connectedAndReady)
        {
            yield return new WaitForEndOfFrame();
        }
        BPDebug.LogMessage("Joining Random Room ...");
        // The join starts at the configured filter index, and each failure continues in
        // OnPhotonRandomJoinFailed.
        PhotonNetwork.JoinRandomRoom(CreateRoomProps(config, config.roomFilterIndex), (byte)config.maxPlayer);
    }

    IEnumerator ICreateRoomWithCode(PvPGameConfig config)
    {
        if (!PhotonNetwork.connectedAndReady)
        {
            Connect();
        }

        while (!PhotonNetwork.connectedAndReady)
        {
            yield return new WaitForEndOfFrame();
        }
        BPDebug.LogMessage("Creating Room with code ...");
        // The room gets no custom properties, so the random joins made here, which always expect a
        // filter value, never match it.
        RoomOptions ro = new RoomOptions();
        ro.MaxPlayers = (byte)config.maxPlayer;
        PhotonNetwork.CreateRoom(config.password, ro, TypedLobby.Default);
    }

    void CheckStopCorountine(ref Coroutine coroutine)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }

    string MakeRoomFilterKeyByMaxPlayer(int maxPlayer)
    {
        // The key is "a" followed by the player count, for example 4 gives "a4", so two- and
        // four-player rooms never share a filter key.
        return string.Format("{0}{1}", "a", maxPlayer);
    }

    Hashtable CreateRoomProps(PvPGameConfig config, int roomFilterIndex)
    {
        var roomProps = new Hashtable();
        BPDebug.LogMessage("roomFilterIndex = " + roomFilterIndex);
        BPDebug.LogMessage("config.roomFilters[roomFilterIndex] = " + config.roomFilters[roomFilterIndex]);
        // An index outside roomFilters throws here.
        TrySetValue(ref roomProps, MakeRoomFilterKeyByMaxPlayer(config.maxPlayer), config.roomFilters[roomFilterIndex]);
        return roomProps;
    }

    void TrySetValue(ref Hashtable hashtable, string key, object value)
    {
        // An existing entry is replaced instead of calling Add, which throws on a duplicate key.
        if (hashtable.ContainsKey(key))
        {
            hashtable[key] = value;
        }
        else
        {
            hashtable.Add(key, value);
        }
    }
}
