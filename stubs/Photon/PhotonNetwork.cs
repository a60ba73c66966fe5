// Stand-in for Photon PUN classic's PhotonNetwork: the client API, with the game's server kept in
// this process instead of Photon's cloud. It holds the rooms, matches JoinRandomRoom on the
// filters the game sets, keeps room and player properties and delivers events to the local client
// where the receivers include it. Answers and callbacks come on the following frames, in PUN's
// order. No other client exists unless PhotonTestPeers adds one.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
    enum State { Disconnected, Connecting, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Returning, Disconnecting }

    public delegate void EventCallback(byte eventCode, object content, int senderId);

    /// <summary>Receives the events raised in the room that reach the local client.</summary>
    public static EventCallback OnEventCall;
    public static bool autoJoinLobby = true;
    /// <summary>While false, answers and events wait in the queue.</summary>
    public static bool isMessageQueueRunning = true;

    static State state;
    static Room current;
    static readonly List<Room> rooms = new List<Room>();
    static readonly PhotonPlayer localPlayer = new PhotonPlayer(true, string.Empty);
    /// <summary>
    /// Seeded with a fixed value, so NewId gives the same user ids and room names in the same order
    /// on every run. Photon's server hands out ids that differ each time.
    /// </summary>
    static readonly System.Random idSource = new System.Random(1);

    public static bool connected
    {
        get { return state != State.Disconnected && state != State.Connecting; }
    }

    public static bool connectedAndReady
    {
        get { return state == State.ConnectedToMaster || state == State.JoinedLobby || state == State.Joined; }
    }

    public static bool inRoom
    {
        get { return state == State.Joined; }
    }

    public static Room room
    {
        get { return current; }
    }

    public static PhotonPlayer player
    {
        get { return localPlayer; }
    }

    public static PhotonPlayer[] playerList
    {
        get { return current == null ? new PhotonPlayer[0] : current.players.OrderBy(p => p.ID).ToArray(); }
    }

    public static PhotonPlayer[] otherPlayers
    {
        get { return playerList.Where(p => !p.IsLocal).ToArray(); }
    }

    public static bool isMasterClient
    {
        get { return current != null && localPlayer.IsMasterClient; }
    }

    /// <summary>Server time in seconds, the same for every client of this process.</summary>
    public static double time
    {
        // PUN derives this from the Photon server's clock, shared across machines. Here it is the
        // local realtimeSinceStartup, so it starts near zero when the app launches.
        get { return Time.realtimeSinceStartup; }
    }

    /// <summary>
    /// gameVersion is ignored here, so every caller can meet any other. PUN puts it into the app
    /// version sent to the server, which keeps clients of different game versions apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != State.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        state = State.Connecting;
        if (localPlayer.userId == null) localPlayer.userId = NewId();
        PhotonCallbacks.Post(() =>
        {
            if (state != State.Connecting) return;
            state = State.ConnectedToMaster;
            PhotonCallbacks.Send("OnConnectedToPhoton");
            ArriveOnMaster();
        });
        return true;
    }

    public static bool JoinLobby()
    {
        if (state != State.ConnectedToMaster && state != State.JoinedLobby)
        {
            Debug.LogError("JoinLobby() failed. Client is not on the Master Server. State: " + state);
            return false;
        }
        PhotonCallbacks.Post(() =>
        {
            if (state != State.ConnectedToMaster && state != State.JoinedLobby) return;
            state = State.JoinedLobby;
            PhotonCallbacks.Send("OnJoinedLobby");
        });
        return true;
    }

    public static bool CreateRoom(string roomName)
    {
        return CreateRoom(roomName, null, null);
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!ReadyToMatch("CreateRoom")) return false;
        State back = state;
        state = State.Joining;
        PhotonCallbacks.Post(() =>
        {
            if (state != State.Joining) return;
            if (roomName != null && FindRoom(roomName) != null)
                Fail(back, "OnPhotonCreateRoomFailed", 32766, "A game with the specified id already exist.");
            else
                Enter(new Room(roomName ?? NewId(), roomOptions, typedLobby), true);
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!ReadyToMatch("JoinRoom")) return false;
        if (string.IsNullOrEmpty(roomName))
        {
            Debug.LogError("JoinRoom() failed. A room name is required.");
            return false;
        }
        State back = state;
        state = State.Joining;
        PhotonCallbacks.Post(() =>
        {
            if (state != State.Joining) return;
            JoinExisting(FindRoom(roomName), back);
        });
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!ReadyToMatch("JoinOrCreateRoom")) return false;
        if (string.IsNullOrEmpty(roomName))
        {
            Debug.LogError("JoinOrCreateRoom() failed. A room name is required.");
            return false;
        }
        State back = state;
        state = State.Joining;
        PhotonCallbacks.Post(() =>
        {
            if (state != State.Joining) return;
            Room found = FindRoom(roomName);
            if (found == null)
                Enter(new Room(roomName, roomOptions, typedLobby), true);
            else
                JoinExisting(found, back);
        });
        return true;
    }

    /// <summary>
    /// Joins the oldest open, visible room of the default lobby that has room left, the given
    /// max players (0 for any) and every expected property among its lobby properties.
    /// </summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!ReadyToMatch("JoinRandomRoom")) return false;
        Hashtable expected = (Hashtable)Copy(expectedCustomRoomProperties) ?? new Hashtable();
        State back = state;
        state = State.Joining;
        PhotonCallbacks.Post(() =>
        {
            if (state != State.Joining) return;
            Room found = rooms.FirstOrDefault(r => r.MatchesRandom(expected, expectedMaxPlayers, TypedLobby.Default));
            if (found == null)
                Fail(back, "OnPhotonRandomJoinFailed", 32760, "No match found");
            else
                Enter(found, false);
        });
        return true;
    }

    public static bool LeaveRoom()
    {
        if (state != State.Joined)
        {
            Debug.LogWarning("PhotonNetwork.LeaveRoom() failed. Not in a room. State: " + state);
            return false;
        }
        state = State.Leaving;
        PhotonCallbacks.Post(() =>
        {
            if (state != State.Leaving) return;
            ExitRoom();
            state = State.Returning;
            PhotonCallbacks.Send("OnLeftRoom");
            PhotonCallbacks.Post(() =>
            {
                if (state == State.Returning) ArriveOnMaster();
            });
        });
        return true;
    }

    public static void Disconnect()
    {
        if (state == State.Disconnected) return;
        state = State.Disconnecting;
        PhotonCallbacks.Post(() =>
        {
            if (state != State.Disconnecting) return;
            if (current != null) ExitRoom();
            state = State.Disconnected;
            PhotonCallbacks.Send("OnDisconnectedFromPhoton");
        });
    }

    /// <summary>
    /// Sends an event to the room. The local client gets it through OnEventCall when the receivers
    /// include it: All, MasterClient while it is the master, or its actor number among
    /// TargetActors; Others (the default) leaves it out.
    /// </summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        // sendReliable is ignored: every event that reaches the local client arrives, in order. In
        // PUN an unreliable event may be lost.
        if (state != State.Joined)
        {
            Debug.LogWarning("RaiseEvent() failed. Your event is not being sent! Check if you are in a room.");
            return false;
        }
        if (eventCode >= 200)
        {
            Debug.LogWarning("RaiseEvent() failed. Event codes 200 and up are kept for Photon's own events: " + eventCode);
            return false;
        }
        Deliver(current, localPlayer, eventCode, eventContent, options);
        return true;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        if (!inRoom || !localPlayer.IsMasterClient)
        {
            Debug.LogWarning("SetMasterClient() failed. Only the master client of a room can pass the role on.");
            return false;
        }
        if (masterClientPlayer == null || masterClientPlayer.room != current)
        {
            Debug.LogWarning("SetMasterClient() failed. The player is not in this room: " + masterClientPlayer);
            return false;
        }
        Room r = current;
        PhotonCallbacks.Post(() =>
        {
            if (masterClientPlayer.room != r) return;
            r.masterClientId = masterClientPlayer.ID;
            if (current == r) PhotonCallbacks.Send("OnMasterClientSwitched", masterClientPlayer);
        });
        return true;
    }

    /// <summary>The master client asks a player to disconnect; the player leaves the room.</summary>
    public static bool CloseConnection(PhotonPlayer kickPlayer)
    {
        if (!inRoom || !localPlayer.IsMasterClient)
        {
            Debug.LogError("CloseConnection() failed. Only the master client can kick another player.");
            return false;
        }
        if (kickPlayer == null || kickPlayer.room != current)
        {
            Debug.LogError("CloseConnection() failed. The player is not in this room: " + kickPlayer);
            return false;
        }
        Room r = current;
        PhotonCallbacks.Post(() =>
        {
            if (kickPlayer.room != r) return;
            if (kickPlayer.IsLocal)
                Disconnect();
            else
                PlayerLeft(r, kickPlayer);
        });
        return true;
    }

    // --- the in-process server ---

    static bool ReadyToMatch(string operation)
    {
        if (state == State.ConnectedToMaster || state == State.JoinedLobby) return true;
        Debug.LogError(operation + "() failed. Client is not on the Master Server or not yet ready. Wait for OnJoinedLobby or OnConnectedToMaster. State: " + state);
        return false;
    }

    static void ArriveOnMaster()
    {
        if (autoJoinLobby)
        {
            state = State.JoinedLobby;
            PhotonCallbacks.Send("OnJoinedLobby");
        }
        else
        {
            state = State.ConnectedToMaster;
            PhotonCallbacks.Send("OnConnectedToMaster");
        }
    }

    static Room FindRoom(string roomName)
    {
        return rooms.FirstOrDefault(r => r.Name == roomName);
    }

    static void Fail(State back, string callback, short code, string message)
    {
        state = back;
        PhotonCallbacks.Send(callback, new object[] { code, message });
    }

    static void JoinExisting(Room r, State back)
    {
        if (r == null)
            Fail(back, "OnPhotonJoinRoomFailed", 32758, "Game does not exist");
        else if (!r.IsOpen)
            Fail(back, "OnPhotonJoinRoomFailed", 32764, "Game closed");
        else if (r.IsFull)
            Fail(back, "OnPhotonJoinRoomFailed", 32765, "Game full");
        else
            Enter(r, false);
    }

    static void Enter(Room r, bool created)
    {
        if (created) rooms.Add(r);
        r.Add(localPlayer);
        current = r;
        state = State.Joined;
        if (created) PhotonCallbacks.Send("OnCreatedRoom");
        PhotonCallbacks.Send("OnJoinedRoom");
    }

    static void ExitRoom()
    {
        Room r = current;
        current = null;
        r.Remove(localPlayer);
        localPlayer.actorNumber = -1;
        if (r.PlayerCount == 0) rooms.Remove(r);
    }

    /// <summary>A player other than the local one leaves the room.</summary>
    internal static void PlayerLeft(Room r, PhotonPlayer p)
    {
        bool masterLeft = r.Remove(p);
        if (r.PlayerCount == 0) rooms.Remove(r);
        PhotonPlayer newMaster = r.Master;
        PhotonCallbacks.Post(() =>
        {
            if (current != r) return;
            PhotonCallbacks.Send("OnPhotonPlayerDisconnected", p);
            if (masterLeft) PhotonCallbacks.Send("OnMasterClientSwitched", newMaster);
        });
    }

    /// <summary>A player joins the room the local client is in.</summary>
    internal static void PlayerJoined(Room r, PhotonPlayer p)
    {
        r.Add(p);
        PhotonCallbacks.Post(() =>
        {
            if (current == r && p.room == r) PhotonCallbacks.Send("OnPhotonPlayerConnected", p);
        });
    }

    internal static void Deliver(Room r, PhotonPlayer sender, byte eventCode, object content, RaiseEventOptions options)
    {
        if (options == null) options = RaiseEventOptions.Default;
        bool toLocal;
        if (options.TargetActors != null)
            toLocal = Array.IndexOf(options.TargetActors, localPlayer.ID) >= 0;
        else if (options.Receivers == ReceiverGroup.All)
            toLocal = true;
        else if (options.Receivers == ReceiverGroup.MasterClient)
            toLocal = r.masterClientId == localPlayer.ID;
        else
            toLocal = !sender.IsLocal;
        if (!toLocal || current != r) return;
        object sent = Copy(content);
        int senderId = sender.ID;
        PhotonCallbacks.Post(() =>
        {
            if (current == r && OnEventCall != null) OnEventCall(eventCode, sent, senderId);
        });
    }

    /// <summary>
    /// Sets room properties (player null) or a player's. A null value removes the key. With expected
    /// values the server applies the change only if they still hold; without, the local cache
    /// changes at once. Everyone in the room then gets the properties-changed callback.
    /// </summary>
    internal static bool SetProperties(Room r, PhotonPlayer p, Hashtable propertiesToSet, Hashtable expectedValues)
    {
        if (propertiesToSet == null || propertiesToSet.Count == 0) return false;
        Hashtable target = p != null ? p.CustomProperties : r.CustomProperties;
        if (r == null)
        {
            if (!p.IsLocal) return false;
            Merge(target, (Hashtable)Copy(propertiesToSet));
            return true;
        }
        if (current != r)
        {
            Debug.LogWarning("SetCustomProperties() failed. The local client is not in that room.");
            return false;
        }
        Hashtable sent = (Hashtable)Copy(propertiesToSet);
        Hashtable expected = expectedValues == null || expectedValues.Count == 0 ? null : (Hashtable)Copy(expectedValues);
        if (expected == null) Merge(target, (Hashtable)Copy(sent));
        PhotonCallbacks.Post(() =>
        {
            if (expected != null)
            {
                if (expected.Any(e => !Equals(target[e.Key], e.Value)))
                {
                    Debug.LogWarning("SetCustomProperties() was refused: the expected values no longer hold.");
                    return;
                }
                Merge(target, (Hashtable)Copy(sent));
            }
            if (current != r) return;
            if (p != null)
                PhotonCallbacks.Send("OnPhotonPlayerPropertiesChanged", new object[] { p, sent });
            else
                PhotonCallbacks.Send("OnPhotonCustomRoomPropertiesChanged", sent);
        });
        return true;
    }

    static void Merge(Hashtable target, Hashtable changes)
    {
        foreach (KeyValuePair<object, object> pair in changes)
        {
            if (pair.Value == null)
                target.Remove(pair.Key);
            else
                target[pair.Key] = pair.Value;
        }
    }

    /// <summary>What the receiver gets of sent data: a copy, as Photon serializes it.</summary>
    internal static object Copy(object value)
    {
        Hashtable table = value as Hashtable;
        if (table != null)
        {
            Hashtable copy = new Hashtable(table.Count);
            foreach (KeyValuePair<object, object> pair in table)
                copy[pair.Key] = Copy(pair.Value);
            return copy;
        }
        Array array = value as Array;
        if (array != null && array.Rank == 1)
        {
            Array copy = (Array)array.Clone();
            if (!array.GetType().GetElementType().IsPrimitive)
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i)), i);
            return copy;
        }
        // Any other value, such as a custom class or a Dictionary, reaches the receiver as the
        // same reference. Photon serializes such data, so the receiver gets a separate instance,
        // and it fails on types it cannot serialize.
        return value;
    }

    internal static string NewId()
    {
        byte[] bytes = new byte[16];
        idSource.NextBytes(bytes);
        return new Guid(bytes).ToString();
    }
}
