/// <summary>
/// A save sync node. The member name is part of the last-sync-time pref key.
/// </summary>
public enum SyncType
{
    AndroidDeviceId,
    IoSDeviceId,
    WindowDeviceId,
    FacebookId
}
