using System;
using UnityEngine;

/// <summary>
/// A countdown on its own object, run on the engine's unscaled clock so a paused game does not stop
/// it. It ticks the remaining time as "hh:mm:ss" at the start and each second, then calls the end
/// action once. StartCountdown again restarts it, also from the end action.
/// </summary>
public class CountDownClock : MonoBehaviour
{
    private float remainSeconds;
    private int shownSeconds;
    private bool isCounting;
    private Action<string> onTick;
    private Action onEnd;

    /// <summary>
    /// keepAcrossScenes: the clock outlives scene loads, for an owner that does; otherwise it goes
    /// with the current scene.
    /// </summary>
    public static CountDownClock CreateClockInstance(bool keepAcrossScenes)
    {
        GameObject clockObject = new GameObject("[CountDownClock]");
        if (keepAcrossScenes)
        {
            DontDestroyOnLoad(clockObject);
        }
        return clockObject.AddComponent<CountDownClock>();
    }

    public void StartCountdown(int hours, int minutes, int seconds, Action<string> tick, Action end)
    {
        remainSeconds = hours * 3600 + minutes * 60 + seconds;
        shownSeconds = (int)remainSeconds;
        onTick = tick;
        onEnd = end;
        isCounting = true;
        Tick(shownSeconds);
    }

    void Update()
    {
        if (!isCounting)
        {
            return;
        }
        remainSeconds -= Time.unscaledDeltaTime;
        if (remainSeconds <= 0f)
        {
            // Stopped before the callbacks, so the end action may start a new countdown.
            isCounting = false;
            if (shownSeconds > 0)
            {
                Tick(0);
            }
            if (onEnd != null)
            {
                onEnd();
            }
            return;
        }
        int seconds = Mathf.CeilToInt(remainSeconds);
        if (seconds != shownSeconds)
        {
            shownSeconds = seconds;
            Tick(seconds);
        }
    }

    void Tick(int seconds)
    {
        if (onTick != null)
        {
            onTick(string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60));
        }
    }
}
