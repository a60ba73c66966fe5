using UnityEngine;

public class DataManager : Singleton<DataManager>
{
    /// <summary>
    /// The player's active days, kept in "ActiveDay" and synced with the cloud save.
    /// </summary>
    public int GetActive()
    {
        return PlayerPrefs.GetInt("ActiveDay", 0);
    }
}
