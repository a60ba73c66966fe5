/// <summary>
/// Two chest kinds: NormalChest is 0 and EpicChest is 1.
/// </summary>
public enum TypeChest
{
    NormalChest,
    EpicChest
}
