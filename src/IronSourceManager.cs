/*
 * Wraps the IronSource SDK for interstitial and rewarded video ads. Init subscribes handlers to
 * the SDK events, keeps the object across scene loads, starts the SDK with the platform key and
 * loads the first ads. While a rewarded video plays, the game's time and audio are paused. The
 * callbacks restore them and run the one queued coroutine that the caller registered through
 * AddAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class IronSourceManager : Singleton<IronSourceManager> {
	#region API IRONSOURCE

	/// <summary>
	/// Both keys are filled in the inspector; each init passes the key for the running platform.
	/// </summary>
	[Header("ANDROID")]
	public string MY_APP_KEY_ANDROID;
	public string placeIdAndroid;

	[Header("IOS")]
	public string MY_APP_KEY_IOS;
	public string placeIdiOS;

	string AppKey {
		// Any platform other than an iPhone player, the editor included, uses the Android key.
		get { return Application.platform == RuntimePlatform.IPhonePlayer ? MY_APP_KEY_IOS : MY_APP_KEY_ANDROID; }
	}

	void Start() {
		this.Init ();
	}

	/// <summary>
	/// Each call subscribes the handlers again, so a second call would fire every handler twice.
	/// </summary>
	public void Init() {
		Debug.Log ("+++ IronSourceManager.Init()");
			
		ItemManager.typeAds = ItemManager.TypeAds.IRONSOURCE;
		BPDebug.LogMessage("Init...", false);
		// Debug IronSource
		IronSource.Agent.validateIntegration();
		// Set User Id
		IronSource.Agent.setUserId(SystemInfo.deviceUniqueIdentifier);

		// Intersitian Ads
		IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
		IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

		// Video Ads
		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

		// Keeps the SDK callbacks' target alive when scenes change.
		DontDestroyOnLoad(gameObject);
		// Init AppID
		IronSource.Agent.init (AppKey);
		// Load Ad for the first time
		this.LoadInterAd();
		this.LoadVideoAds ();

		ShowMain ();
	}

	void OnApplicationPause(bool isPaused){
		IronSource.Agent.onApplicationPause(isPaused);
	}

	// Inter Ad
	public void LoadInterAd(){
		IronSource.Agent.loadInterstitial();
	}

	public void ShowInterAd(){
		BPDebug.LogMessage ("ShowInterAd called!", false);

		// Skipped when RemoveAdsNew is 1 or no interstitial is loaded; nothing is requested in
		// either case.
		if (PlayerPrefs.GetInt ("RemoveAdsNew", 0) != 1) {
			if (IronSource.Agent.isInterstitialReady()) {
				BPDebug.LogMessage ("ShowInterAd called ==== !", false);
				IronSource.Agent.showInterstitial();
			}
		}
	}

	// Video Ad
	private IEnumerator endVideoAction;
	/// <summary>
	/// Only one pending coroutine is held; a later call replaces an earlier one.
	/// </summary>
	public void AddAction(IEnumerator action){
		endVideoAction = action;
	}

	public void LoadVideoAds() {
		// Requests rewarded video by initializing the SDK for that unit and turning on network
		// state tracking.
		BPDebug.LogMessage ("Requesting...", false);

		// Init AppID
		IronSource.Agent.init (AppKey, IronSourceAdUnits.REWARDED_VIDEO);
		IronSource.Agent.shouldTrackNetworkState (true);
	}

	void RewardedVideoAdOpenedEvent ()
	{
		// Freezes gameplay and sound while the video is open.
		Time.timeScale = 0;
		AudioListener.pause = true;

		BPDebug.LogMessage ("Load iron done!", false);
	}

	void RewardedVideoAdClosedEvent ()
	{
		Debug.Log( "+++ RewardedVideoAdRewardedEvent(IronSourcePlacement) : Void" );
		// Asks for the next video right away so one is ready for the next offer.
		LoadVideoAds ();

		if (UISaveMe.instance != null) {
			UISaveMe.instance.ResumeCountDown ();
		}

		Time.timeScale = 1;
		AudioListener.pause = false;

	}

	void RewardedVideoAvailabilityChangedEvent (bool available)
	{
	}

	void RewardedVideoAdStartedEvent ()
	{
	}

	void RewardedVideoAdEndedEvent ()
	{
		// Whichever of ended or rewarded fires first runs the queued coroutine; clearing it stops
		// the other from running it again.
		if (endVideoAction != null) {
			StartCoroutine(endVideoAction);
			endVideoAction = null;
		}

		Time.timeScale = 1;
		AudioListener.pause = false;
	}

	void RewardedVideoAdRewardedEvent (IronSourcePlacement placement)
	{
		Time.timeScale = 1;
		if (endVideoAction != null) {
			StartCoroutine(endVideoAction);
			endVideoAction = null;
		}

		AudioListener.pause = false;
	}

	void RewardedVideoAdShowFailedEvent (IronSourceError error)
	{
		// A failed show resumes the save-me countdown and restores time and audio, as a close
		// does.
		if (UISaveMe.instance != null) {
			UISaveMe.instance.ResumeCountDown ();
		}

		Time.timeScale = 1;
		AudioListener.pause = false;
	}
	#endregion

	#region Interstitial callback handlers
	// IRONSOURCE CALLBACK
	void InterstitialAdLoadFailedEvent(IronSourceError error) {
	}

	void InterstitialAdShowSucceededEvent() {
	}

	void InterstitialAdShowFailedEvent(IronSourceError error) {
	}

	void InterstitialAdClickedEvent() {
	}

	void InterstitialAdClosedEvent() {
	}

	void InterstitialAdReadyEvent() {
	}

	void InterstitialAdOpenedEvent() {
	}
	#endregion
}
