/*
 * Connects to the PvP flow handler when this scene starts and hides floating cross ads. It handles
 * two flow events: loading the 2- or 4-player waiting scene chosen by ItemManager.maxPlayer, and
 * leaving the room for Home when a replay fails because a player left.
 */
using UnityEngine;
using CrossAdPlugin;

public class PvPModeManager : PvPRoomMonoBehaviour {

    void Start()
    {
        TSingleton<PvPGameFlowHandler>.Instance.Connect();
        CrossAdsManager.Instance.HideFloatAds();
    }

    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
        BPDebug.LogMessage("OnGameFlowEvent: " + eventType.ToString(), false);
        switch (eventType)
        {
			case PvPGameFlowEvent.LoadingWaitingRoom:
				{
					if (ItemManager.maxPlayer == 2)
						Singleton<WaitScene>.Instance.LoadScene ("FindMatchMulti");
					if (ItemManager.maxPlayer == 4)
						Singleton<WaitScene>.Instance.LoadScene ("RoomPvP");
				}
				break;
			case PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom:
                    {
                        // "Home" loads only inside the callback, once leaving the room completes.
                        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
                        {
                            Singleton<WaitScene>.Instance.LoadScene("Home");
                        });
                        break;
                    }
		}
	}




}
