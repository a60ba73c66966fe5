/// <summary>
/// A shown set 1 entry's id and amount; a struct, so ManagerGift's array needs no filling.
/// </summary>
public struct indexset1
{
    public int index;
    public int data;
}
