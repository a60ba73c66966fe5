// Stand-in for the AppsFlyer attribution SDK's static AppsFlyer class: nothing is sent; each call
// is logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The key, app ID and IMEI choice are logged but not kept, so no tracking call uses them.
/// </summary>
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Debug.Log("AppsFlyer: setAppsFlyerKey " + key);
    }

    public static void setAppID(string appId)
    {
        Debug.Log("AppsFlyer: setAppID " + appId);
    }

    public static void setCollectIMEI(bool collect)
    {
        Debug.Log("AppsFlyer: setCollectIMEI " + collect);
    }

    public static void init(string key)
    {
        Debug.Log("AppsFlyer: init " + key);
    }

    public static void trackAppLaunch()
    {
        Debug.Log("AppsFlyer: trackAppLaunch");
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer: trackRichEvent " + eventName + " " + string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value)));
    }
}
