/*
 * Button handler that asks the PvP flow handler to leave the room, passing a callback that loads
 * the EndLessChose scene.
 */
using PathologicalGames;
using UnityEngine;

public class ClickLeaveRoom : MonoBehaviour
{
    public ClickLeaveRoom()
    {
    }

    public void ClickLeave()
    {
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(delegate {
            Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
        });
    }
}
