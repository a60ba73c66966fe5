/// <summary>
/// Where changed player data was read from: the game's or the room's sync.
/// </summary>
public enum DataIn
{
    Game,
    Room
}
