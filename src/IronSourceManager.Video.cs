using UnityEngine;

public partial class IronSourceManager {
	#region SHOW ADS

	/// <summary>
	/// Plays a rewarded video. The action queued with AddAction runs from the ended or rewarded
	/// handler; when no video is ready, nothing is shown and a new one is requested.
	/// </summary>
	public void ShowVideoAds() {
		BPDebug.LogMessage ("ShowVideoAds called!", false);

		if (IronSource.Agent.isRewardedVideoAvailable ()) {
			IronSource.Agent.showRewardedVideo ();
		} else {
			this.LoadVideoAds ();
		}
	}

	/// <summary>
	/// The first ad once the agent is set up: the interstitial loaded in Init, under the same
	/// RemoveAdsNew rule as every other interstitial.
	/// </summary>
	public void ShowMain() {
		BPDebug.LogMessage ("ShowMain called!", false);

		this.ShowInterAd ();
	}
	#endregion
}
