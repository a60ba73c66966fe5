/*
 * Shows a seven-slot daily reward popup and pays out the slot for the current day when the accept
 * button is pressed. Show(dayReturn) sets the received sprite on earlier slots and starts the
 * animator on the current slot. The accept handler reads HomeController.dayReturn, not the value
 * passed to Show, so the two must agree. It grants gold, VIP extras and one day-specific item,
 * stores today's day of year, and hides the popup; the sale pack and the analytics event run only
 * after the hide finishes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class UIDailyGift : SingletonPopup<UIDailyGift>
{
	public Image[]	listChange;

	public Button	btnAccept;

	public Sprite sprReceived;

	/// <summary>
	/// Set by the first accepted press. Every later press only plays the click sound and grants
	/// nothing.
	/// </summary>
	private bool showDaily;

	/// <summary>
	/// Gold amount for each day, indexed by HomeController.dayReturn. The accept handler reads it
	/// once, and a second time when VIP is above 8.
	/// </summary>
	private int[] goldGift;

	private void Start()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START, false);
		btnAccept.onClick.AddListener(delegate
		{
			HanderAcceptButton();
		});
	}

	public void Show(int dayReturn)
	{
		// Needs at least seven images in listChange. For dayReturn 3, slots 0-2 get the received
		// sprite and slot 3 starts animating.
		for (int i = 0; i < 7; i++)
		{
			if (i < dayReturn)
			{
				listChange[i].sprite = sprReceived;
			}
			if (i == dayReturn)
			{
				listChange[i].gameObject.GetComponent<Animator>().enabled = true;
			}
		}
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START, false);
		Show();
	}

	private void HanderAcceptButton()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		if (showDaily)
		{
			return;
		}
		showDaily = true;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_SUCCESS, false);
		listChange[HomeController.dayReturn].gameObject.GetComponent<Animator>().enabled = false;
		listChange[HomeController.dayReturn].sprite = sprReceived;
		// Records the claim as the local clock's day of year.
		PlayerPrefs.SetInt("Day", DateTime.Now.DayOfYear);
		GoldInapp.Instance.UpdateGold(goldGift[HomeController.dayReturn], CollectGold.DailyGift);
		// VIP bonuses stack. Above 0 adds 1000 gold, above 3 adds one crystal, and above 8 pays
		// the day's gold a second time and doubles the item in the switch below.
		if (ItemManager.vip > 0)
		{
			GoldInapp.Instance.UpdateGold(1000, CollectGold.DailyGift);
		}
		if (ItemManager.vip > 3)
		{
			GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyGift);
		}
		if (ItemManager.vip > 8)
		{
			GoldInapp.Instance.UpdateGold(goldGift[HomeController.dayReturn], CollectGold.DailyGift);
		}
		// Day indices 0-6 each pick an item. Any other value grants only the gold paid above.
		switch (HomeController.dayReturn)
		{
			case 0:
				if (ItemManager.vip > 8)
				{
					PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 2);
				}
				else
				{
					PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
				}
				break;
			case 1:
				ItemManager.numPower++;
				if (ItemManager.vip > 8)
				{
					ItemManager.numPower++;
				}
				ItemManager.Instance.UpdateNumPower(false);
				break;
			case 2:
				ItemManager.numSuper++;
				if (ItemManager.vip > 8)
				{
					ItemManager.numSuper++;
				}
				ItemManager.Instance.UpdateNumSuper(false);
				break;
			case 3:
				GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyGift);
				ItemManager.numShield++;
				if (ItemManager.vip > 8)
				{
					ItemManager.numShield++;
					GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyGift);
				}
				ItemManager.Instance.UpdateNumShield(false);
				break;
			case 4:
				ItemManager.numBoom++;
				if (ItemManager.vip > 8)
				{
					ItemManager.numBoom++;
				}
				ItemManager.Instance.UpdateNumBoom(false);
				break;
			case 5:
				PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
				if (ItemManager.vip > 8)
				{
					PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
				}
				break;
			case 6:
				GoldInapp.Instance.UpdateCrystal(2, CollectCrystal.DailyGift);
				ItemManager.numLife++;
				if (ItemManager.vip > 8)
				{
					GoldInapp.Instance.UpdateCrystal(2, CollectCrystal.DailyGift);
					ItemManager.numLife++;
				}
				ItemManager.Instance.UpdateNumLife(false);
				break;
		}
		// The sale-pack activation and the analytics event run in the hide callback, so they fire
		// after the popup has closed.
		Hide(delegate
		{
			HomeController.Instance.ActiveSalePack();
            FirebaseAnalytics.LogEvent("DailyGift", "Value", HomeController.dayReturn);
		});
	}
}
