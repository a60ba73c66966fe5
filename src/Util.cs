using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Util
{
    public static List<T> ArrayToList<T>(T[] array)
    {
        return new List<T>(array);
    }

    public static T[] ListToArrays<T>(List<T> list)
    {
        return list.ToArray();
    }

    /// <summary>
    /// A missing key or a null value gives an empty string.
    /// </summary>
    public static string TryGetDictString(Dictionary<string, object> dict, string key)
    {
        object obj = null;
        dict.TryGetValue(key, out obj);
        if (obj != null)
        {
            return obj.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// A missing key or a value that is not a whole number gives 0.
    /// </summary>
    public static int TryGetDictInt(Dictionary<string, object> dict, string key)
    {
        object obj = null;
        dict.TryGetValue(key, out obj);
        int re = 0;
        if (obj != null)
        {
            int.TryParse(obj.ToString(), out re);
        }
        return re;
    }

    /// <summary>
    /// Waits the seconds of game time, then runs the action. Started with StartCoroutine.
    /// </summary>
    public static IEnumerator IDelayForSecond(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        if (action != null)
        {
            action();
        }
    }
}
