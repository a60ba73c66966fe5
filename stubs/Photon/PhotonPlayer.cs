// Stand-in for Photon PUN classic's PhotonPlayer: the local client or another player in the room,
// with its actor number, nick name, user id and custom properties.
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    readonly bool isLocal;
    readonly Hashtable customProperties = new Hashtable();
    internal int actorNumber = -1;
    internal string userId;
    internal Room room;

    internal PhotonPlayer(bool isLocal, string nickName)
    {
        this.isLocal = isLocal;
        NickName = nickName;
    }

    /// <summary>The actor number in the current room, -1 outside a room.</summary>
    public int ID
    {
        get { return actorNumber; }
    }

    public string NickName { get; set; }

    public bool IsLocal
    {
        get { return isLocal; }
    }

    public bool IsMasterClient
    {
        get { return room != null && room.masterClientId == actorNumber; }
    }

    /// <summary>Known for the local player; for others only in a room created with PublishUserId.</summary>
    public string UserId
    {
        get { return isLocal || (room != null && room.publishUserId) ? userId : null; }
    }

    public Hashtable CustomProperties
    {
        get { return customProperties; }
    }

    public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        return PhotonNetwork.SetProperties(room, this, propertiesToSet, expectedValues);
    }

    public override string ToString()
    {
        return string.Format("#{0:00} '{1}'", ID, NickName);
    }
}
