/// <summary>
/// A tournament chest; the value indexes the chest sprites.
/// </summary>
public enum ChessType
{
    Normal = 0,
    Epic = 1
}
