// Stand-in for the IronSource ad SDK's IronSourceEvents, IronSourceError and IronSourcePlacement:
// the static events the game subscribes to, raised on the following frames in the SDK's order
// (opened, then rewarded for videos, then closed) and logged.
using System;
using UnityEngine;

public static class IronSourceEvents
{
    // The failure and click events are never raised: ads here always load, show and go unclicked.
#pragma warning disable CS0067
    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
#pragma warning restore CS0067

    static void Raise(string name, Delegate handlers, params object[] args)
    {
        Debug.Log("IronSource: " + name + (args.Length > 0 ? " " + args[0] : ""));
        SdkCallbacks.Call(handlers, args);
    }

    internal static void InterstitialReady()
    {
        SdkCallbacks.Next(() => Raise("onInterstitialAdReadyEvent", onInterstitialAdReadyEvent));
    }

    internal static void InterstitialShown()
    {
        SdkCallbacks.Next(() =>
        {
            Raise("onInterstitialAdOpenedEvent", onInterstitialAdOpenedEvent);
            Raise("onInterstitialAdShowSucceededEvent", onInterstitialAdShowSucceededEvent);
            SdkCallbacks.Next(() => Raise("onInterstitialAdClosedEvent", onInterstitialAdClosedEvent));
        });
    }

    internal static void RewardedVideoAvailable()
    {
        SdkCallbacks.Next(() => Raise("onRewardedVideoAvailabilityChangedEvent", onRewardedVideoAvailabilityChangedEvent, true));
    }

    internal static void RewardedVideoShown(IronSourcePlacement placement)
    {
        SdkCallbacks.Next(() =>
        {
            Raise("onRewardedVideoAdOpenedEvent", onRewardedVideoAdOpenedEvent);
            Raise("onRewardedVideoAdStartedEvent", onRewardedVideoAdStartedEvent);
            SdkCallbacks.Next(() =>
            {
                Raise("onRewardedVideoAdEndedEvent", onRewardedVideoAdEndedEvent);
                Raise("onRewardedVideoAdRewardedEvent", onRewardedVideoAdRewardedEvent, placement);
                Raise("onRewardedVideoAdClosedEvent", onRewardedVideoAdClosedEvent);
            });
        });
    }
}

/// <summary>What the game's failure handlers take; this stand-in never fails to load or show.</summary>
public class IronSourceError
{
}

/// <summary>The placement a rewarded video was shown for, handed to the game's reward handler.</summary>
public class IronSourcePlacement
{
    readonly string placementName;

    public IronSourcePlacement(string placementName)
    {
        this.placementName = placementName;
    }

    public override string ToString()
    {
        return placementName;
    }
}
