/*
 * On start, connects the shared game flow handler and at once asks it to quick-play a two-player
 * room with filter 4 and a 100-crystal bet. When the waiting room loads it switches to the Upgrade
 * scene; when a replay fails because a player left, it loads Home only from the leave-room
 * callback.
 */
using UnityEngine;

public class PvPQuickPlayDemo : PvPRoomMonoBehaviour
{
    private void Start ()
    {
        TSingleton<PvPGameFlowHandler>.Instance.Connect();
        OnClickQuickPlay();
    }

    public void OnClickQuickPlay ()
    {
        PvPGameConfig config = new PvPGameConfig();
        config.roomFilters = new int[] { 4};
        config.maxPlayer = 2;
        config.bet = 100;
        config.betType = BetType.Crystal; 
        TSingleton<PvPGameFlowHandler>.Instance.QuickPlay(config);
    }

    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
        BPDebug.LogMessage("OnGameFlowEvent: " + eventType.ToString());

        switch (eventType)
        {
            case PvPGameFlowEvent.LoadingWaitingRoom:
                Singleton<WaitScene>.Instance.LoadScene("Upgrade");
                break;
            case PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom:
                TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
                    {
                        Singleton<WaitScene>.Instance.LoadScene("Home");
                    });
                break;
        }
    }
}
