// Stand-in for Photon PUN classic's RoomOptions, TypedLobby and LobbyType: what a room is created
// with and the lobby it is listed in.
using ExitGames.Client.Photon;

public class RoomOptions
{
    public bool IsVisible = true;
    public bool IsOpen = true;
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
    /// <summary>The room property keys that JoinRandomRoom can match on.</summary>
    public string[] CustomRoomPropertiesForLobby = new string[0];
    /// <summary>When set, everyone in the room sees the others' UserId.</summary>
    public bool PublishUserId;
}

public enum LobbyType : byte
{
    Default = 0,
    SqlLobby = 2
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
    public string Name;
    public LobbyType Type;

    public TypedLobby()
    {
        Name = string.Empty;
        Type = LobbyType.Default;
    }

    public TypedLobby(string name, LobbyType type)
    {
        Name = name;
        Type = type;
    }

    internal bool IsDefault
    {
        get { return string.IsNullOrEmpty(Name) && Type == LobbyType.Default; }
    }

    internal static bool Same(TypedLobby a, TypedLobby b)
    {
        if (a == null || a.IsDefault) return b == null || b.IsDefault;
        return b != null && a.Name == b.Name && a.Type == b.Type;
    }

    public override string ToString()
    {
        return "lobby '" + Name + "'[" + Type + "]";
    }
}
