/*
 * On start, tells the game flow handler the room has finished loading.
 */
using UnityEngine;

public class PvPWaitRoomDemo : PvPRoomMonoBehaviour
{
    private void Start ()
    {
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.LoadRoomCompleted);
    }
}
