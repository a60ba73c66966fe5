/*
 * Animates the end-of-level gold count doubling. OnEnable seeds the shown amount from
 * GameManager.goldMake and halves it when the x2Gold preference is 1. RunDouble or X2Gold then
 * start a 1.5-second count in Update, which finishes on goldTmp doubled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GoldDoubleView : Singleton<GoldDoubleView>
{
	private float gold;
	private int goldTmp;
	private float sec;
	private bool run;
	public GameObject effX2Gold;
	public Text txtGold;
	public bool isEndless;
	private void OnEnable()
	{
		if (PlayerPrefs.GetInt("x2Gold") == 1)
		{
			this.goldTmp = GameManager.goldMake / 2;
			this.gold = (float)this.goldTmp;
		}
		else
		{
			this.gold = (float)GameManager.goldMake;
		}
		if (this.isEndless)
		{
			this.txtGold.text = this.gold + string.Empty;
		}
	}
	public void RunDouble()
	{
		this.goldTmp = GameManager.goldMake;
		this.gold = (float)this.goldTmp;
		this.X2Gold();
	}
	public void X2Gold()
	{
		this.effX2Gold.gameObject.SetActive(true);
		this.run = true;
		this.sec = 0f;
	}
	private void Update()
	{
		if (this.run)
		{
			this.sec += Time.deltaTime;
			// The rate is goldTmp/1.5 per second over 1.5 seconds, so the count adds exactly
			// goldTmp. For example, 100 counts up to 200, the doubled value written when the timer
			// ends.
			this.gold += Time.deltaTime * ((float)this.goldTmp / 1.5f);
			this.txtGold.text = (int)this.gold + string.Empty;
			if (this.sec >= 1.5f)
			{
				this.goldTmp *= 2;
				this.txtGold.text = this.goldTmp + string.Empty;
				this.run = false;
			}
		}
	}
}
