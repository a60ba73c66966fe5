/*
 * Sends Firebase Analytics events for player actions across campaign, endless, PvP and boss modes,
 * ships, chests, currencies and social features. Every method is a stateless wrapper around
 * FirebaseAnalytics.LogEvent. It builds an event name, often by appending an enum member name or
 * number to a fixed prefix. It then attaches either one named parameter or an array of Parameter
 * objects. The class has no fields, so its methods can be called in any order.
 */
using System;
using Firebase.Analytics;
using UnityEngine;

public class AnalysticManager : Singleton<AnalysticManager>
{
    #region Mode Campaign

    public void WinCamPaign(LevelCaimpaign _mode, int _levelCamPaign)
    {
        // String concatenation inserts the enum member's name, so mode Normal gives the event
        // "Campaign_Normal_Win" with the level in the "Level" parameter.
        FirebaseAnalytics.LogEvent("Campaign_" + _mode + "_Win", "Level", _levelCamPaign);
        if (_mode == LevelCaimpaign.Normal)
        {
            // Only Normal mode at levels 5, 10, 15 and 20 logs an extra parameterless milestone
            // event. The number is appended with no separator, e.g. level 10 gives
            // "Campaign_Level_Pass10".
            if (_levelCamPaign == 5 || _levelCamPaign == 10 || _levelCamPaign == 15 || _levelCamPaign == 20)
            {
                FirebaseAnalytics.LogEvent("Campaign_Level_Pass" +_levelCamPaign);
            }
        }
    }
    public void LoseCamPaign(LevelCaimpaign _level,int _levelCamPaign)
    {
        FirebaseAnalytics.LogEvent("Campaign_" + _level + "_Lose", "Level", _levelCamPaign);
    }

    public void EndLess(int _wave)
    {
        FirebaseAnalytics.LogEvent("Endless", "Wave", _wave);
    }

    #endregion

    #region PvP

    public void WinPVP(TypePvP _typePvP,int _reward)
    {
        // The event name is the TypePvP member name plus "_Win"; LosePVP mirrors it with "_Lose".
        FirebaseAnalytics.LogEvent(_typePvP + "_Win", "Reward", _reward);
    }
    public void LosePVP(TypePvP _typePvP, int _reward)
    {
        FirebaseAnalytics.LogEvent(_typePvP + "_Lose", "Reward", _reward);
    }
    #endregion

    public void BossMode(TypeBossMode _typeBossMode,int _levelBoss)
    {
        // There is no separator here, so the event name is "BossMode" directly followed by the
        // member name.
        FirebaseAnalytics.LogEvent("BossMode"+ _typeBossMode ,"Level",_levelBoss);
    }

    public void PlayModePVP2(int _CP)
    {
        // Of the two CP methods, only this one also writes the CP value to the Unity console.
        Debug.Log("PlayModePVP2 with CP ===== "+ _CP);
        FirebaseAnalytics.LogEvent("PlayModePVP2", "CP", _CP);
    }

    public void PlayModePVP4(int _CP)
    {
        FirebaseAnalytics.LogEvent("PlayModePVP4", "CP", _CP);
    }

    public void PlayMode(ModePlay _mode)
    {
        // The mode is sent as its member name string, not as its integer value.
        FirebaseAnalytics.LogEvent("PlayMode", "Mode", _mode.ToString());
    }

    public void DailyGift(int _day)
    {
        FirebaseAnalytics.LogEvent("DailyGift", "Day", _day);
    }

    public void DailyTask(int _tasKid)
    {
        FirebaseAnalytics.LogEvent("DailyTask", "Taskid", _tasKid);
    }

    public void DailyTaskCombo(int Combo)
    {
        FirebaseAnalytics.LogEvent("DailyTaskCombo", "Combo", Combo);
    }

    public void Achievement(string _type,int _time)
    {
        FirebaseAnalytics.LogEvent("Achievement_" + _type, "Time", _time);
    }

    public void EndLessReWard(int _waveTarget)
    {
        FirebaseAnalytics.LogEvent("Endless_Reward", "Wave", _waveTarget);
    }

    public void TournamentClaim(int _top)
    {
        FirebaseAnalytics.LogEvent("Tournament_Claim", "Top", _top);
    }

    public void ShipBuy(ShipType _shipType)
    {
        // Each purchase sends two events. "Ship_Buy" carries the ship's integer value as a
        // parameter, and a parameterless event embeds the same number in its name, e.g. ship value
        // 3 gives "Ship_Unlock3".
        FirebaseAnalytics.LogEvent("Ship_Buy", "Ship", (int) _shipType);
        FirebaseAnalytics.LogEvent("Ship_Unlock" + (int) _shipType);
    }

    public void ShipBuyNoCash(ShipType _shipType)
    {
        FirebaseAnalytics.LogEvent("Ship_BuyNoCash", "Ship", (int) _shipType);
        // This sends the same unlock event as ShipBuy, so the unlock counts cover ships gained
        // with and without cash.
        FirebaseAnalytics.LogEvent("Ship_Unlock" + (int) _shipType);
    }

    public void UpdateShipLimit(ShipType _shipType, int _time)
    {
        // The ship number goes into the event name, while the "Ship" parameter carries _time
        // rather than the ship.
        FirebaseAnalytics.LogEvent("Ship_Update_Limit" + (int) _shipType, "Ship", _time);
    }

    public void UpdateShipPower(ShipType _shipType, int _time)
    {
        FirebaseAnalytics.LogEvent("Ship_Upgrade_Power" + (int) _shipType, "Ship", _time);
    }

    public void BuySkin(ShipType _shipType, int _typeKin)
    {
        FirebaseAnalytics.LogEvent("Ship_Skin_Buy" + (int) _shipType, "Type", _typeKin);
    }

    public void IAP(string _sku)
    {
        FirebaseAnalytics.LogEvent("InappGame", "sku", _sku);
    }

    public void Spin(int type)
    {
        FirebaseAnalytics.LogEvent("Spin", "Type", type);
    }

    public void ChestEpicOpen()
    {
        // A fixed "Nothing" parameter of 0 is attached; the event itself is the signal.
        FirebaseAnalytics.LogEvent("Chest_Epic_Open", "Nothing", 0);
    }

    public void CollectEpicChest(CollectChest _collectChest)
    {
        FirebaseAnalytics.LogEvent("Chest_Epic_Collect", "Where", _collectChest.ToString());
    }

    public void CollectNormalChest(CollectChest _collectChest)
    {
        FirebaseAnalytics.LogEvent("Chest_Normal_Collect", "Where", _collectChest.ToString());
    }

    public void ChestNormalOpen()
    {
        FirebaseAnalytics.LogEvent("Chest_Normal_Open", "Nothing", 0);
    }

    public void SubMenuAction(int _position)
    {
        FirebaseAnalytics.LogEvent("SubMenu_Action", "Where", _position);
    }

    public void FacebookLogin()
    {
        FirebaseAnalytics.LogEvent("FaceBook_Login", "Noting", 0);
    }

    public void FriendClaim(int countFr)
    {
        FirebaseAnalytics.LogEvent("Friend_Claim", "value", countFr);
    }

    public void VideoWatching(string _where)
    {
        FirebaseAnalytics.LogEvent("Video_Watching", "Where",_where);
    }

    public void CustomItem(string _Type)
    {
        FirebaseAnalytics.LogEvent("CustomItem", "Type", _Type);
    }

    public void VipGet(int _vip)
    {
        FirebaseAnalytics.LogEvent("Vip_Get", "Vip", _vip);
        // The level is logged twice: once as a parameter and once appended to the name, e.g. VIP 2
        // gives "Vip_Get2".
        FirebaseAnalytics.LogEvent("Vip_Get"+ _vip);
    }

    public void UnlockCard(int _type,string _typeCard)
    {
        FirebaseAnalytics.LogEvent("Card_Unlock_"+ _typeCard, "type",_type);
    }
	
	public void CollectGold(CollectGold collectGold, int value)
    {
        // The Parameter[] overload sends several values in one event: the enum member name under
        // "Chanel" and the amount under "Value". The other currency methods share this shape.
        Parameter[] parameter = new[]
        {
            new Parameter("Chanel", collectGold.ToString()),
            new Parameter("Value", value)
        };
        FirebaseAnalytics.LogEvent("Earn_Gold", parameter);
    }

    public void SpendGold(SpendGold spendGold, int value)
    {
        Parameter[] parameter = new[]
        {
            new Parameter("Chanel", spendGold.ToString()),
            new Parameter("Value", value)
        };
        FirebaseAnalytics.LogEvent("Spend_Gold", parameter);
    }
    public void PVPRoomMatchEvent(string pvpMode, int startFindRoomFilter, int numberFind)
    {
        Parameter[] parameter = new[]
        {
            new Parameter("StartFilter",startFindRoomFilter),
            new Parameter("FindQuality", numberFind)
        };
        // The event name is whatever string the caller passes, so this method has no fixed event
        // name of its own.
        FirebaseAnalytics.LogEvent(pvpMode, parameter);
    }
    public void CollectCrystal(CollectCrystal collectCrystal, int value)
    {
        Parameter[] parameter = new[]
        {
            new Parameter("Chanel", collectCrystal.ToString()),
            new Parameter("Value", value)
        };
        FirebaseAnalytics.LogEvent("Earn_Crystal", parameter);
    }

    public void SpendCrystal(SpendCrystal spendCrystal, int value)
    {
        Parameter[] parameter = new[]
        {
            new Parameter("Chanel", spendCrystal.ToString()),
            new Parameter("Value", value)
        };
        FirebaseAnalytics.LogEvent("Spend_Crystal", parameter);
    }
}
