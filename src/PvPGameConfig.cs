using UnityEngine;

public class PvPGameConfig
{
    public int bet;             //bet amount
    public BetType betType;     //bet type
    public int[] roomFilters;   //room filter list
    /// <summary>
    /// Index into roomFilters used to widen the search to the next room.
    /// </summary>
    public int roomFilterIndex; // Mở rộng đến room tiếp theo
    public string password;     //room password
    public int maxPlayer;       //max player in room
}
