// Part of the Photon PUN classic stand-in: the answers of the in-process server arrive on the
// frames after a call, as PUN's do, from a hidden persistent GameObject ("PhotonMono"); PUN's
// callbacks (OnJoinedRoom, OnPhotonPlayerConnected ...) are called by name on every active
// MonoBehaviour, any visibility, with or without their argument.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

internal class PhotonCallbacks : MonoBehaviour
{
    static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
    static readonly Dictionary<(Type, string), List<MethodInfo>> cache = new Dictionary<(Type, string), List<MethodInfo>>();
    static PhotonCallbacks runner;

    /// <summary>Runs the step on a later frame, after the steps posted before it.</summary>
    internal static void Post(Action step)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<PhotonCallbacks>();
        }
        pending.Add(new KeyValuePair<int, Action>(Time.frameCount, step));
    }

    void Update()
    {
        while (pending.Count > 0 && pending[0].Key < Time.frameCount && PhotonNetwork.isMessageQueueRunning)
        {
            Action step = pending[0].Value;
            pending.RemoveAt(0);
            try
            {
                step();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>Calls the named callback on every active MonoBehaviour; arg null means none.</summary>
    internal static void Send(string method, object arg = null)
    {
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            foreach (MethodInfo m in Methods(mb.GetType(), method))
            {
                if (mb == null) break;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    if (arg == null || !ps[0].ParameterType.IsInstanceOfType(arg)) continue;
                    args = new object[] { arg };
                }
                try
                {
                    IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
                    if (routine != null) mb.StartCoroutine(routine);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }
    }

    static List<MethodInfo> Methods(Type type, string name)
    {
        List<MethodInfo> found;
        if (cache.TryGetValue((type, name), out found)) return found;
        found = new List<MethodInfo>();
        var seen = new HashSet<MethodInfo>();
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.GetParameters().Length > 1 || m.ContainsGenericParameters) continue;
                // An override and the method it overrides are one callback.
                if (seen.Add(m.GetBaseDefinition())) found.Add(m);
            }
        }
        cache[(type, name)] = found;
        return found;
    }
}
