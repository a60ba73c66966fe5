using UnityEngine;

/// <summary>
/// The game's log: a message goes to Debug.Log, or to Debug.LogError when isError is set.
/// </summary>
public static class BPDebug
{
    public static void LogMessage(string message, bool isError = false)
    {
        if (isError)
        {
            Debug.LogError(message);
        }
        else
        {
            Debug.Log(message);
        }
    }
}
