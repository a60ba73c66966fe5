/// <summary>
/// A player as the tournament boards list them: the id the entry is stored under and the name shown.
/// </summary>
public class UserBase
{
    public string id;
    public string nickname;

    public UserBase(string id, string nickname)
    {
        this.id = id;
        this.nickname = nickname;
    }
}
