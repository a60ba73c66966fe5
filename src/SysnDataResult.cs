/// <summary>
/// Gets the loaded save, or null when the request timed out.
/// </summary>
public delegate void SysnDataResult(SyncData data);
