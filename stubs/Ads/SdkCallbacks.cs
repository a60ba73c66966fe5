// Part of the ad and billing stand-ins: a hidden object kept across scenes whose MonoBehaviour
// delivers the SDKs' callbacks on the following frames, as a device's SDK answers later, not
// inside the game's call.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

internal class SdkCallbacks : MonoBehaviour
{
    static SdkCallbacks instance;
    readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

    /// <summary>Runs the action on the next frame.</summary>
    public static void Next(Action action)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("SdkCallbacks");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<SdkCallbacks>();
        }
        instance.queue.Add(new KeyValuePair<int, Action>(EngineLoop.FrameCount + 1, action));
    }

    /// <summary>Calls each handler of a game's event or callback; one that throws does not stop the others.</summary>
    public static void Call(Delegate handlers, params object[] args)
    {
        if (handlers == null) return;
        foreach (Delegate handler in handlers.GetInvocationList())
        {
            try
            {
                handler.DynamicInvoke(args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    void Update()
    {
        foreach (KeyValuePair<int, Action> item in queue.ToArray())
        {
            if (item.Key > EngineLoop.FrameCount) continue;
            queue.Remove(item);
            Call(item.Value);
        }
    }
}
