/*
 * Tracks the gold earned per mode today in static fields mirrored to PlayerPrefs, each capped at
 * 1000. Start compares the stored day and year with the clock. A later day or year clears the
 * totals and click flags, the same day reloads them, and an unset day skips the check.
 */
using UnityEngine;
using System;

public class DailyTaskManager : MonoBehaviour
{
	public static int goldCampaign;
	public static int goldEndless;
	public static int goldBoss;
	public static int goldPVP;

	public static int coutMake = 0;

	void Start()
	{
		if (PlayerPrefs.GetInt("Day", 0) != 0)
		{
			StartCheck();
		}
	}

	private void StartCheck()
	{
		if (DateTime.Now.Year == PlayerPrefs.GetInt("Year", 0))
		{
			// An earlier stored day within the same year matches neither test and leaves the
			// fields unchanged.
			if (DateTime.Now.DayOfYear > PlayerPrefs.GetInt("Day", 0))
			{
				StartNew();
			}
			if (DateTime.Now.DayOfYear == PlayerPrefs.GetInt("Day", 0))
			{
				UpdateValue();
			}
		}
		else if (DateTime.Now.Year > PlayerPrefs.GetInt("Year", 0))
		{
			PlayerPrefs.SetInt("Day", 0);
			PlayerPrefs.SetInt("Year", DateTime.Now.Year);
			StartNew();
		}
	}

	void StartNew()
	{
		goldPVP = 0;
		goldEndless = 0;
		goldCampaign = 0;
		goldBoss = 0;
		UpdateData(0, 0, 0, 0);
        coutMake = 0;
		// update click button to 0
		PlayerPrefs.SetInt("ClickOne", 0);
		PlayerPrefs.SetInt("ClickTwo", 0);
		PlayerPrefs.SetInt("ClickThree", 0);
		PlayerPrefs.SetInt("ClickFour", 0);
		PlayerPrefs.SetInt("CoutMake", 0);
	}

	public static void UpdateValue()
	{
		goldCampaign = PlayerPrefs.GetInt("DTCampaign", 0);
		goldEndless = PlayerPrefs.GetInt("DTEndless", 0);
		goldBoss = PlayerPrefs.GetInt("DTBoss", 0);
		goldPVP = PlayerPrefs.GetInt("DTPVP", 0);
		coutMake = PlayerPrefs.GetInt("CoutMake", 0);
	}

	public static void UpdateData(int gCampaign, int gEndless, int gBoss, int gPVP)
	{
		goldCampaign += gCampaign;
		// Capping each mode at 1000 bounds the combined total at 4000.
		if (goldCampaign > 1000)
		{
			goldCampaign = 1000;
		}
		PlayerPrefs.SetInt("DTCampaign", goldCampaign);

		goldEndless += gEndless;
		if (goldEndless > 1000)
		{
			goldEndless = 1000;
		}
		PlayerPrefs.SetInt("DTEndless", goldEndless);

		goldBoss += gBoss;
		if (goldBoss > 1000)
		{
			goldBoss = 1000;
		}
		PlayerPrefs.SetInt("DTBoss", goldBoss);

		goldPVP += gPVP;
		if (goldPVP > 1000)
		{
			goldPVP = 1000;
		}
		PlayerPrefs.SetInt("DTPVP", goldPVP);
	}

	public static bool GetNotifiCation()
	{
		// True once the total reaches 1000 + coutMake * 1000, so a total of 2500 gives true with
		// coutMake 1 and false with coutMake 2.
		if (goldBoss + goldCampaign + goldEndless + goldPVP - (1000 ) >= coutMake*1000)
		{
			return true;
		}
		return false;
	}

	public static int GetAllGoldMake()
	{
		return goldBoss + goldCampaign + goldEndless + goldPVP;
	}
}
