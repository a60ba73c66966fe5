// Part of the Photon PUN classic stand-in, for tests only: simulated other players in the local
// client's room, so a test can play the opponents the in-process server otherwise never has.
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonTestPeers
{
    /// <summary>
    /// For tests only: a simulated player joins the room the local client is in, with these custom
    /// properties; the local client gets OnPhotonPlayerConnected on the next frame. Null when not
    /// in a room or the room is closed or full.
    /// </summary>
    public static PhotonPlayer AddRemotePlayer(string nickName, Hashtable props)
    {
        Room r = PhotonNetwork.room;
        if (!PhotonNetwork.inRoom || !r.IsOpen || r.IsFull)
        {
            Debug.LogError("AddRemotePlayer failed: the local client is not in an open room with space left.");
            return null;
        }
        PhotonPlayer p = new PhotonPlayer(false, nickName);
        p.userId = PhotonNetwork.NewId();
        if (props != null)
            foreach (var pair in (Hashtable)PhotonNetwork.Copy(props))
                if (pair.Value != null) p.CustomProperties[pair.Key] = pair.Value;
        PhotonNetwork.PlayerJoined(r, p);
        return p;
    }

    /// <summary>For tests only: a simulated player raises an event, as PhotonNetwork.RaiseEvent does.</summary>
    public static void RaiseEvent(PhotonPlayer sender, byte eventCode, object content, RaiseEventOptions options)
    {
        if (sender == null || sender.IsLocal || sender.room == null)
        {
            Debug.LogError("RaiseEvent failed: the sender is not a simulated player in a room.");
            return;
        }
        PhotonNetwork.Deliver(sender.room, sender, eventCode, content, options);
    }

    /// <summary>For tests only: a simulated player leaves its room (OnPhotonPlayerDisconnected).</summary>
    public static void RemoveRemotePlayer(PhotonPlayer p)
    {
        if (p == null || p.IsLocal || p.room == null)
        {
            Debug.LogError("RemoveRemotePlayer failed: not a simulated player in a room.");
            return;
        }
        PhotonNetwork.PlayerLeft(p.room, p);
    }
}
