using UnityEngine;

/// <summary>
/// Counts the seconds of play in timebonus while the game is playing.
/// </summary>
public class TimeController : Singleton<TimeController>
{
	public int timebonus;
	private float sec;

	void Update()
	{
		if (GameManager.state != GameManager.State.Playing) return;
		sec += Time.deltaTime;
		if (sec >= 1f)
		{
			sec -= 1f;
			timebonus++;
		}
	}
}
