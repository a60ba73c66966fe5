using UnityEngine;

/// <summary>
/// Toggles the daily-task badge once on Start from the static gold totals.
/// </summary>
public class DailyTaskController : MonoBehaviour {
	public GameObject notification;
	// Use this for initialization
	void Start () {
		notification.SetActive( DailyTaskManager.GetNotifiCation());
	}
}
