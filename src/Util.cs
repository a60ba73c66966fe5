/*
 * Static helpers that convert between arrays and lists, read dictionary entries through TourUtil,
 * and run an action after a delay in a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Util
{
    public static List<T> ArrayToList<T>(T[] array)
    {
        // The list is a new copy, so later changes to either one don't reach the other.
        return new List<T>(array);
    }

    public static T[] ListToArrays<T>(List<T> list)
    {
        return list.ToArray();
    }

    public static string TryGetDictString(Dictionary<string, object> dict, string key)
    {
        return TourUtil.TryGetDictString(dict, key);
    }

    public static int TryGetDictInt(Dictionary<string, object> dict, string key)
    {
        return TourUtil.TryGetDictInt(dict, key);
    }

    /// <summary>
    /// Waits the seconds of game time, then runs the action. Started with StartCoroutine.
    /// </summary>
    public static IEnumerator IDelayForSecond(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        // A null action only waits.
        if (action != null)
        {
            action();
        }
    }
}
