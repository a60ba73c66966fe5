/// <summary>
/// FiBAnalytic's event names; no member is named in the game.
/// </summary>
public enum GameEvent
{
}
