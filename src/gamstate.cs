using System;

/// <summary>
/// The player's profile as the database knows it: the level reached and the player's key.
/// </summary>
[Serializable]
public class gamstate
{
    public int Level;
    public string Key;
}
