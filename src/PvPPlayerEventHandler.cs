/*
 * Keeps one cached table of the local player's Photon custom properties and republishes the whole
 * table on every sync event. Flags set by earlier events therefore travel with later ones until
 * ResetState clears them. On receipt, the event code taken from a player's changed properties
 * chooses which payload key to parse and which eventInterface callback to raise. InitData must run
 * before SetData or SendSyncData, and eventInterface must be assigned before properties arrive.
 */
using ExitGames.Client.Photon;
using System.Collections;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PvPPlayerEventHandler : TSingleton<PvPPlayerEventHandler>
{
    public IPvPEventInterface eventInterface;

    Hashtable cachedPlayerProps;

    public void InitData()
    {
        // Every flag starts at 0 and every payload slot at null.
        cachedPlayerProps = new Hashtable();
        cachedPlayerProps.Add(PvPConst.isReplayRequested, 0);
        cachedPlayerProps.Add(PvPConst.isLoadDone, 0);
        cachedPlayerProps.Add(PvPConst.isDead, 0);
        cachedPlayerProps.Add(PvPConst.startCountDown, 0);
        cachedPlayerProps.Add(PvPConst.stopCountDown, 0);
        cachedPlayerProps.Add(PvPConst.eventData, null);
        cachedPlayerProps.Add(PvPConst.gameFlowData, null);
        cachedPlayerProps.Add(PvPConst.winResultData, null);
    }

    public void SetData(Hashtable initPlayerData)
    {
        // Replaces or adds the gameFlowData entry without publishing it; the next SendSyncData
        // carries it.
        if (cachedPlayerProps.ContainsKey(PvPConst.gameFlowData))
        {
            cachedPlayerProps[PvPConst.gameFlowData] = initPlayerData;
        }
        else
        {
            cachedPlayerProps.Add(PvPConst.gameFlowData, initPlayerData);
        }
    }

    public void SendSyncData(PvPSyncDataCode eventCode, object data = null)
    {
        // The code is written first so that receivers can tell which event this publish stands
        // for, even though every other key is sent again as well.
        cachedPlayerProps[PvPConst.eventCode] = (byte)eventCode;
        switch (eventCode)
        {
            case PvPSyncDataCode.RequestReplay:
                {
                    cachedPlayerProps[PvPConst.isReplayRequested] = data;
                }
                break;
            case PvPSyncDataCode.LoadGamePlayCompleted:
                {
                    cachedPlayerProps[PvPConst.isLoadDone] = data;
                }
                break;
            case PvPSyncDataCode.WinOnCountDownTimeOut:
            case PvPSyncDataCode.WinOnReachTargetFirst:
                {
                    cachedPlayerProps[PvPConst.winResultData] = data;
                }
                break;
            case PvPSyncDataCode.Death:
                {
                    // When no new data is given, Death keeps the earlier gameFlowData, so the
                    // receiver still has a payload to parse.
                    cachedPlayerProps[PvPConst.isDead] = 1;
                    if (data != null)
                    {
                        cachedPlayerProps[PvPConst.gameFlowData] = data;
                    }
                }
                break;
            case PvPSyncDataCode.StartCountDown:
                cachedPlayerProps[PvPConst.startCountDown] = 1;
                cachedPlayerProps[PvPConst.eventData] = data;
                break;
            case PvPSyncDataCode.StopCountDown:
                // The startCountDown flag stays at 1 here; only ResetState lowers it.
                cachedPlayerProps[PvPConst.stopCountDown] = 1;
                cachedPlayerProps[PvPConst.eventData] = null;
                break;
            case PvPSyncDataCode.RoomDataChange:
            case PvPSyncDataCode.GameDataChange:
            case PvPSyncDataCode.DumpGameDataChange:
                {
                    if (data != null)
                    {
                        cachedPlayerProps[PvPConst.gameFlowData] = data;
                    }
                }
                break;
            case PvPSyncDataCode.ResetState:
				{
                    // Returns every flag to 0 and every payload to null, matching the state that
                    // InitData creates.
                    cachedPlayerProps[PvPConst.isLoadDone] = 0;
                    cachedPlayerProps[PvPConst.isDead] = 0;
                    cachedPlayerProps[PvPConst.isReplayRequested] = 0;
                    cachedPlayerProps[PvPConst.stopCountDown] = 0;
                    cachedPlayerProps[PvPConst.gameFlowData] = null;
                    cachedPlayerProps[PvPConst.startCountDown] = 0;
                    cachedPlayerProps[PvPConst.winResultData] = null;
                    cachedPlayerProps[PvPConst.gameFlowData] = null;
                    cachedPlayerProps[PvPConst.eventData] = null;
                }
                break;
        }
        // The full cached table goes out each time, not just the keys changed above.
        PhotonNetwork.player.SetCustomProperties(cachedPlayerProps, null, false);
    }

    public void OnReceivedSyncData(PhotonPlayer player, PvPSyncDataCode pvpEventCode, Hashtable props)
    {
        // A null table raises nothing.
        if (props != null)
        {
            switch (pvpEventCode)
            {
                case PvPSyncDataCode.LoadGamePlayCompleted:
                    eventInterface.OnOpponentLoadGameCompleted();
                    break;
                case PvPSyncDataCode.WinOnCountDownTimeOut:
                case PvPSyncDataCode.WinOnReachTargetFirst:
                    // Win, death and countdown start each parse a different key, namely
                    // winResultData, gameFlowData and eventData, cast to a Hashtable first.
                    var winPlayerData = PvPPlayerData.Parse((Hashtable)props[PvPConst.winResultData]);
                    eventInterface.OnOpponentWin(player, winPlayerData);
                    break;
                case PvPSyncDataCode.Death:
                    var remotePlayerData = PvPPlayerData.Parse((Hashtable)props[PvPConst.gameFlowData]);
                    eventInterface.OnOpponentDeath(remotePlayerData);
                    break;
                case PvPSyncDataCode.GameDataChange:
                    eventInterface.OnOpponentDataChange(DataIn.Game);
                    break;
                // Dump changes reach listeners exactly like ordinary game data changes.
                case PvPSyncDataCode.DumpGameDataChange:
					eventInterface.OnOpponentDataChange(DataIn.Game);
                    break;
                case PvPSyncDataCode.RoomDataChange:
                    eventInterface.OnOpponentDataChange(DataIn.Room);
                    break;
                // A reset produces no callback.
                case PvPSyncDataCode.ResetState:
                    break;
                case PvPSyncDataCode.RequestReplay:
                    eventInterface.OnReplayRequestEvent();
                    break;
                case PvPSyncDataCode.StartCountDown:
                    var remolePlayerData = PvPPlayerData.Parse((Hashtable)props[PvPConst.eventData]);
                    eventInterface.OnStartCountDown(remolePlayerData);
                    break;
                case PvPSyncDataCode.StopCountDown:
                    eventInterface.OnStopCountDown();
                    break;
            }
        }
    }
}
