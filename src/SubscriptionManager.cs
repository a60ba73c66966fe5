using System;
using UnityEngine;

/// <summary>
/// The three subscriptions. Each lasts 30 days from its purchase and pays one daily award a day,
/// claimed through UIRewardAll after the daily gift. Per tier it keeps the flag (1 while active),
/// the day of the subscription last awarded (TotalDayIn*Subscription, 1 to 30) and, under the
/// SubscriptionState member's name, the end of the period.
/// </summary>
public class SubscriptionManager : Singleton<SubscriptionManager>
{
    /// <summary>
    /// Indexed by SubscriptionState; the crystal flag is spelled "Subcription".
    /// </summary>
    private string[] keySubscription = new string[] { string.Empty, "Golden_Subscription", "Crystal_Subcription", "Legendary_Subscription" };
    private string[] keyTotalDay = new string[] { string.Empty, "TotalDayInGoldSubscription", "TotalDayInCrystalSubscription", "TotalDayInLegendarySubscription" };

    /// <summary>
    /// The subscription to offer: the first tier, golden to legendary, the player does not hold.
    /// NONE when all three are held.
    /// </summary>
    public static ShowSubscription showSubscription
    {
        get
        {
            if (PlayerPrefs.GetInt("Golden_Subscription", 0) != 1)
            {
                return ShowSubscription.GoldenSubscription;
            }
            if (PlayerPrefs.GetInt("Crystal_Subcription", 0) != 1)
            {
                return ShowSubscription.CrystalSubcription;
            }
            if (PlayerPrefs.GetInt("Legendary_Subscription", 0) != 1)
            {
                return ShowSubscription.LegendarySubscription;
            }
            return ShowSubscription.NONE;
        }
    }

    /// <summary>
    /// Starts a bought subscription: 30 days from now, nothing awarded yet.
    /// </summary>
    public void GetSubscription(SubscriptionState state)
    {
        PlayerPrefs.SetInt(keySubscription[(int)state], 1);
        PlayerPrefs.SetInt(keyTotalDay[(int)state], 0);
        WriteTimestamp(state.ToString(), DateTime.Now.AddDays(30));
    }

    /// <summary>
    /// True when today's award is due. A subscription past its end is switched off, which ends
    /// its perks too.
    /// </summary>
    public bool CheckSubscription(SubscriptionState state)
    {
        if (DateTime.Now >= ReadTimestamp(state.ToString(), DateTime.Now))
        {
            PlayerPrefs.SetInt(keySubscription[(int)state], 0);
            return false;
        }
        return PlayerPrefs.GetInt(keyTotalDay[(int)state], 0) < GetDayInSubscription(state);
    }

    /// <summary>
    /// The amounts UIRewardAll shows: 1000 gold, one power and one super.
    /// </summary>
    public void GetDailyAwardByGoldenSubscription()
    {
        Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.IAP);
        ItemManager.numPower += 1;
        Singleton<ItemManager>.Instance.UpdateNumPower(false);
        ItemManager.numSuper += 1;
        Singleton<ItemManager>.Instance.UpdateNumSuper(false);
        PlayerPrefs.SetInt("TotalDayInGoldSubscription", GetDayInSubscription(SubscriptionState.GoldenSubscription));
    }

    /// <summary>
    /// 5 crystals, one bomb and one shield.
    /// </summary>
    public void GetDailyAwardByCrystalSubscription()
    {
        Singleton<GoldInapp>.Instance.UpdateCrystal(5, CollectCrystal.IAP);
        ItemManager.numBoom += 1;
        Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        ItemManager.numShield += 1;
        Singleton<ItemManager>.Instance.UpdateNumShield(false);
        PlayerPrefs.SetInt("TotalDayInCrystalSubscription", GetDayInSubscription(SubscriptionState.CrystalSubcription));
    }

    /// <summary>
    /// One normal chest, one epic chest and one life.
    /// </summary>
    public void GetDailyAwardLegendarySubscription()
    {
        Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.IAP);
        Singleton<ItemManager>.Instance.AddEpicChest(1, CollectChest.IAP);
        ItemManager.numLife += 1;
        Singleton<ItemManager>.Instance.UpdateNumLife(false);
        PlayerPrefs.SetInt("TotalDayInLegendarySubscription", GetDayInSubscription(SubscriptionState.LegendarySubscription));
    }

    /// <summary>
    /// The day of the subscription today: 1 on the day of the purchase, 30 on its last day.
    /// </summary>
    private int GetDayInSubscription(SubscriptionState state)
    {
        return 30 - (ReadTimestamp(state.ToString(), DateTime.Now) - DateTime.Now).Days;
    }

    /// <summary>
    /// Stored as DateTime.ToBinary in a string; "0" or a missing key gives defaultValue.
    /// </summary>
    public DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (temp == 0)
        {
            return defaultValue;
        }
        else
        {
            return DateTime.FromBinary(temp);
        }
    }

    private void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}
