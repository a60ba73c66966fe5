using UnityEngine;

/// <summary>
/// Moves the ship with the finger while the game plays. With touch control (ItemManager.isDrag)
/// the ship goes to the finger, or just above it with the bottom position (ItemManager.isBottom);
/// with drag control it moves as far as the finger travels. It stays on the screen. A finger down
/// runs time at full speed and hides the bomb and shield buttons; lifting it slows time to 0.1 and
/// shows them. While the game is paused (time at 0) it leaves the ship and the time alone.
/// </summary>
public class TouchController : MonoBehaviour
{
    public float offsetBottom = 1f;
    private Vector3 lastFinger;
    private bool fingerSeen;

    void OnDisable()
    {
        fingerSeen = false;
    }

    void Update()
    {
        Camera cam = Camera.main;
        Vector3 finger = cam.ScreenToWorldPoint(Input.mousePosition);
        finger.z = transform.position.z;
        Vector3 travel = fingerSeen ? finger - lastFinger : Vector3.zero;
        lastFinger = finger;
        fingerSeen = Input.GetMouseButton(0);
        if (GameManager.state != GameManager.State.Playing || Time.timeScale == 0) return;
        if (Input.GetMouseButtonDown(0))
        {
            Time.timeScale = 1;
            ItemInGamePlay.Instance.HiddenItem();
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 target = transform.position + travel;
            if (ItemManager.isDrag)
            {
                target = ItemManager.isBottom ? finger + Vector3.up * offsetBottom : finger;
            }
            Vector3 min = cam.ScreenToWorldPoint(Vector3.zero);
            Vector3 max = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            target.x = Mathf.Clamp(target.x, min.x, max.x);
            target.y = Mathf.Clamp(target.y, min.y, max.y);
            transform.position = target;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Time.timeScale = 0.1f;
            ItemInGamePlay.Instance.ShowItem();
        }
    }
}
