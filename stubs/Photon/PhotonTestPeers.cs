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
}
