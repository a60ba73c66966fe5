/// <summary>
/// Takes a save, a success flag and a callback that receives a bool.
/// </summary>
public delegate void SysnFacebookDataEvent(SyncData data, bool success, System.Action<bool> callback);
