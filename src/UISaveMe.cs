/*
 * A revive popup offering a gold, crystal or video revive, or a skip, with an optional countdown.
 * The revive click handlers live on UIGameplay.instance, and this class decides which buttons
 * appear and runs the timer. OnEnable reads offCountSaveMe from the CrossAdsManager config; a null
 * config shows static text and no countdown. When the countdown runs, CountDownNumber's callback
 * updates the digits and Update drains the imgAround ring, and reaching -1 triggers ClickSkip.
 * Deactivating the object runs OnDisable, which resets time, the ring and the buttons so the next
 * opening starts clean.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using CrossAdPlugin;

public class UISaveMe : MonoBehaviour {
    public static UISaveMe instance;
    public CountDownNumber countDownNumber;
    public Button btnRelifeGold;
	public Button btnRelifeCrystal;
	public Button btnRelifeVideo;
	public Button btnSkip;
	public GameObject txtResurrect;
	public GameObject obCountSave;
	public Image imgAround;
	public Text txtCountdown;
	/// <summary>
	/// The length of the countdown, and also the divisor for the ring fill.
	/// </summary>
	int totalSecond = 5;
	float timeRun = 0;
	bool isActiveAround = false;
	void Awake ()
	{
		instance = this;
	}
	void Start ()
	{
		// This needs UIGameplay.instance to be assigned before this Start runs.
		btnRelifeGold.onClick.AddListener (UIGameplay.instance.ClickRelifeGold);
		btnRelifeCrystal.onClick.AddListener (UIGameplay.instance.ClickRelifeCrystal);
		btnRelifeVideo.onClick.AddListener (UIGameplay.instance.ClickRelifeVideo);
		btnSkip.onClick.AddListener (ClickSkip);
	}
	void OnEnable ()
	{
        if (CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config != null) {
            if (CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config.offCountSaveMe) {
                txtResurrect.SetActive(true);
                obCountSave.gameObject.SetActive(false);
            } else {
                txtResurrect.SetActive(false);
                obCountSave.gameObject.SetActive(true);
            }
        }
		else {
            txtResurrect.SetActive(true);
            obCountSave.gameObject.SetActive(false);
        }

		// Buttons are only switched on here and switched off in OnDisable. Before the first revive
		// in a level, gold and video show; after it, only crystal shows.
		if (GameManager.relifeInlevel == false) {
			btnRelifeGold.gameObject.SetActive (true);
			btnRelifeVideo.gameObject.SetActive (true);
		} else {
			btnRelifeCrystal.gameObject.SetActive (true);
		}
        
        CrossAdPlugin.Singleton<CrossAdsManager>.Instance.ShowFloatAds();

        if (CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config != null && !CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config.offCountSaveMe) {
            countDownNumber.StartCount(1, totalSecond, delegate (int second) {
                txtCountdown.text = second.ToString();
                // On a tick of -1, the text is clamped to "0" and the popup skips to the lose or
                // endless screen.
                if (second < 0) {
                    txtCountdown.text = "0";
                }
                if (second <= -1) {
                    ClickSkip();
                }
            });
            // The ring starts full. For example, 2.5 seconds later timeRun is 2.5 and the fill is
            // 2.5 / 5 = 0.5.
            timeRun = totalSecond;
            isActiveAround = true;

        }

		
	}

	IEnumerator WaitPause(){
		yield return new WaitForSeconds (1);
		Time.timeScale = 0;
	}

	void OnDisable ()
	{
		Time.timeScale = 1;
		countDownNumber.StopCount ();
		imgAround.fillAmount = 1;
		isActiveAround = false;
		btnRelifeGold.gameObject.SetActive (false);
		btnRelifeVideo.gameObject.SetActive (false);
		btnRelifeCrystal.gameObject.SetActive (false);
	}
	public void StopCountDown(){
		countDownNumber.StopCount ();
		// Stop and Resume pause the digits and the ring together, and timeRun is kept so the ring
		// resumes where it stopped.
		isActiveAround = false;
	}
	public void ResumeCountDown(){
		countDownNumber.ResumeCount ();
		isActiveAround = true;
	}
	void ClickSkip ()
	{
		Time.timeScale = 1;
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
		// Deactivating the object here triggers OnDisable, which stops the count and hides the
		// revive buttons.
		gameObject.SetActive (false);
		if(GameManager.Instance.endless){
			GameManager.Instance.ShowEndLess ();
		}
		else
			GameManager.Instance.ShowLose ();
	}
	void Update() {
		if (isActiveAround) {
			timeRun -= Time.deltaTime;
			imgAround.fillAmount = timeRun / totalSecond;
			}

	}
}
