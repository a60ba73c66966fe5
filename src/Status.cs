/// <summary>
/// A PvP player's status, cast from the Photon property "Status"; no member is named in the game.
/// </summary>
public enum Status
{
}
