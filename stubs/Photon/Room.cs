// Stand-in for Photon PUN classic's Room: a room of the in-process server, with its players, master
// client, settings and custom properties (the ones listed for the lobby are what JoinRandomRoom
// matches on).
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;

public class Room
{
    readonly string name;
    readonly Hashtable customProperties = new Hashtable();
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal readonly TypedLobby lobby;
    internal readonly string[] lobbyProperties;
    internal readonly bool publishUserId;
    internal int masterClientId;
    int nextActorNumber = 1;

    internal Room(string name, RoomOptions options, TypedLobby lobby)
    {
        if (options == null) options = new RoomOptions();
        this.name = name;
        this.lobby = lobby;
        MaxPlayers = options.MaxPlayers;
        IsOpen = options.IsOpen;
        IsVisible = options.IsVisible;
        lobbyProperties = options.CustomRoomPropertiesForLobby ?? new string[0];
        publishUserId = options.PublishUserId;
        if (options.CustomRoomProperties != null)
            foreach (KeyValuePair<object, object> pair in (Hashtable)PhotonNetwork.Copy(options.CustomRoomProperties))
                if (pair.Value != null) customProperties[pair.Key] = pair.Value;
    }

    public string Name
    {
        get { return name; }
    }

    public int PlayerCount
    {
        get { return players.Count; }
    }

    /// <summary>0 means no limit.</summary>
    public byte MaxPlayers { get; set; }

    /// <summary>
    /// Setting IsOpen, IsVisible or MaxPlayers only changes the field here. PUN's setters also send
    /// the change to the server for the other clients.
    /// </summary>
    public bool IsOpen { get; set; }

    public bool IsVisible { get; set; }

    public Hashtable CustomProperties
    {
        get { return customProperties; }
    }

    /// <summary>
    /// webForward is ignored here. PUN forwards the change to the application's web hooks when it
    /// is true.
    /// </summary>
    public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        return PhotonNetwork.SetProperties(this, null, propertiesToSet, expectedValues);
    }

    internal PhotonPlayer Master
    {
        get { return players.FirstOrDefault(p => p.ID == masterClientId); }
    }

    internal bool IsFull
    {
        get { return MaxPlayers > 0 && players.Count >= MaxPlayers; }
    }

    internal void Add(PhotonPlayer p)
    {
        p.actorNumber = nextActorNumber++;
        p.room = this;
        players.Add(p);
        if (players.Count == 1) masterClientId = p.ID;
    }

    /// <summary>Takes the player out; true when it was the master and another player took over.</summary>
    internal bool Remove(PhotonPlayer p)
    {
        players.Remove(p);
        p.room = null;
        if (p.ID != masterClientId || players.Count == 0) return false;
        masterClientId = players.Min(x => x.ID);
        return true;
    }

    internal bool MatchesRandom(Hashtable expected, byte maxPlayers, TypedLobby inLobby)
    {
        if (!IsOpen || !IsVisible || IsFull || !TypedLobby.Same(lobby, inLobby)) return false;
        if (maxPlayers != 0 && MaxPlayers != maxPlayers) return false;
        foreach (KeyValuePair<object, object> pair in expected)
        {
            string key = pair.Key as string;
            if (key == null || !lobbyProperties.Contains(key) || !Equals(customProperties[key], pair.Value)) return false;
        }
        return true;
    }

    public override string ToString()
    {
        return string.Format("Room: '{0}' {1},{2} {3}/{4} players.", name, IsVisible ? "visible" : "hidden", IsOpen ? "open" : "closed", PlayerCount, MaxPlayers);
    }
}
