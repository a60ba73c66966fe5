/*
 * Counts down in real-time steps. StartCount sets the step length, the starting value and the
 * callback. Each Update that finds a full step elapsed calls back with the current count and then
 * decrements it.
 */
using UnityEngine;

public delegate void CountDownEvent(int seconds);

public class CountDownNumber : MonoBehaviour
{
	private float tick = 0;
	private float lastTimeTick = 0;
	private bool isStarted = false;
	private int seconds;
	public CountDownEvent callbackEvent = null;

	public static CountDownNumber CreateClockInstance(bool dontDestroy)
	{
		GameObject _clockContainer = new GameObject("[CountDownNumber]");
		if(dontDestroy)GameObject.DontDestroyOnLoad(_clockContainer);
		return _clockContainer.AddComponent<CountDownNumber>();
	}
	
	public void StartCount(float tick, int seconds, CountDownEvent callback)
	{
		this.tick = tick;
		this.callbackEvent = callback;
		this.seconds = seconds;
		this.isStarted = true;
	}

	void Update ()
	{
		if(!isStarted)return;
		// realtimeSinceStartup ignores Time.timeScale, so the count keeps going under timescale
		// pauses. Example: StartCount(1, 3, cb) calls back with 3, 2, 1, 0 and -1 about a second
		// apart, then stops at -2.
		if(isStarted && Time.realtimeSinceStartup - lastTimeTick >= tick)
		{
			lastTimeTick = Time.realtimeSinceStartup;
			if(callbackEvent != null) callbackEvent(seconds);
			seconds--;
            if (seconds < -1)
            {
                isStarted = false;
            }
		}
	}

	public void PauseCount()
	{
		this.isStarted = false;
	}

	public void ResumeCount()
	{
		this.isStarted = true;
	}

	public bool IsCounting
	{
		get{ return this.isStarted; }
	}

	public void StopCount()
	{
		this.isStarted = false;
	}
}
