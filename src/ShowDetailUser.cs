/*
 * Clicking a leaderboard row copies its leaderboad data into the ButonClose panel that is the
 * first child of the object named Show. It then tweens that panel's Y position to 0 over 0.3
 * seconds and plays the click sound if a SoundClick object exists.
 */
using DG.Tweening;
using UnityEngine;

public class ShowDetailUser : MonoBehaviour {
	private GameObject show;
	public ButonClose detail;
	public leaderboad infor;

	// Use this for initialization
	void Start () {
		show = GameObject.Find ("Show");
		detail = show.transform.GetChild (0).GetComponent<ButonClose> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnMouseDown() {
		// Filled before the tween starts, so the panel slides in already showing this row.
		load ();
		show.transform.DOMoveY (0, 0.3f).SetEase (Ease.OutQuad);
		if(GameObject.Find("SoundClick") != null)
		{
			GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
		}
	}
	void load(){
		detail.name.text = infor.username ;
		detail.star.text = infor.sumstart.ToString ();
		detail.Endlesss.text = infor.highwave.ToString ();
		detail.Level.text = infor.level.ToString();
		detail.avatar .sprite = infor.ava;
		detail.limit.text = infor.limit;
		detail.power.text = infor.power;
		detail.Combat.text = infor.powercombat;
		detail.space = infor.spaceship;
	}

}
