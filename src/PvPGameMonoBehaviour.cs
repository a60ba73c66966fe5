/*
 * Registers itself as the game flow handler's game callback while enabled, and gives neutral
 * defaults for every IGameCallback member so a derived screen overrides only what it needs. The
 * result checks answer false, true and true, and every event handler does nothing.
 */
using UnityEngine;

public class PvPGameMonoBehaviour : MonoBehaviour, IGameCallback
{
    public virtual void OnEnable()
    {
        PvPGameFlowHandler.Instance.gameCallback = this;
    }

    public virtual void OnDisable()
    {
        // The slot is cleared unconditionally, so disabling this component also removes any
        // callback registered after it.
        PvPGameFlowHandler.Instance.gameCallback = null;
    }

    public virtual bool IsLoseSoFarCompareWithLeader(PvPPlayerData localPlayer, PvPPlayerData leader)
    {
        return false;
    }

    public virtual bool IsValidOpponentWinResult(PvPPlayerData winPlayer, PvPPlayerData localPlayer)
    {
        return true;
    }

    public virtual void OnCountDownTickEvent(string remainTimeInSeconds)
    { }

    public virtual bool IsFirstHigherSecondResult(PvPPlayerData first, PvPPlayerData second)
    {
        return true;
    }

    public virtual void OnGameFlowEvent(PvPGameFlowEvent eventType)
    { }

    public virtual void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace)
    { }

    public virtual void OnSubOrAddBetEvent(int betAmount, BetType betType)
    { }

    public virtual void OnChangeLeaderEvent(int positionIndex)
    { }
}
