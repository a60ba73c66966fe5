/*
 * Registers itself as the flow handler's room callback while enabled and gives no-op defaults for
 * every IRoomCallback member, so a derived screen overrides only what it needs.
 */
using UnityEngine;

public class PvPRoomMonoBehaviour : MonoBehaviour, IRoomCallback
{
    public virtual void OnEnable()
    {
        PvPGameFlowHandler.Instance.roomCallback = this;
    }

    public virtual void OnDisable()
    {
        // Clears the callback only if this screen is still the registered one.
        if (PvPGameFlowHandler.Instance.roomCallback == this)
        {
            PvPGameFlowHandler.Instance.roomCallback = null;
        }
    }

    public virtual PvPPlayerData InitLocalPlayerData()
    {
        return null;
    }

    public virtual void OnGameFlowEvent(PvPGameFlowEvent eventType)
    { }

    public virtual void OnReceivedSyncLevelDataEvent(string jsonLevelData)
    { }

    public virtual void OnSubOrAddBetEvent(int betAmount, BetType betType)
    { }

    public virtual void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace)
    { }

    /// <summary>
    /// By default no level data is produced unless a derived screen overrides this method.
    /// </summary>
    public virtual string CreateLevelData()
    {
        return string.Empty;
    }
}
