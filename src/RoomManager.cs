/*
 * Drives the PvP waiting-room screen. On start it reports the room as loaded, shows either the
 * room code with a join countdown or the public-room UI, and shows a league name from the
 * combat-power range. As the flow handler reports player changes, it fills the profile slots; once
 * every slot is filled it shows win/lose point previews, shows bet info in four-player rooms and
 * hides the leave buttons. Flow events load the game scene or leave the room behind a dialog.
 * Static helpers map rank points to levels, pick ship skins and read combat-power ranges from the
 * cross-ad config.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Facebook.Unity;
using Localization;
using System;
using CrossAdPlugin;

public class RoomManager : PvPRoomMonoBehaviour
{
    /// <summary>
    /// Written by both UpdateWinLosePoint overloads; being static, the last preview survives the
    /// scene change, and each stays 0 until a full room has been seen.
    /// </summary>
    public static int winPointEnd = 0;
    public static int losePointEnd = 0;
    public PvPPlayerProfile[] playerProfiles;
    public GameObject waitingOptText;
    public GameObject waitingFriendText;
    public GameObject roomCodeUIGroup;
    public GameObject noRoomCodeUIGroup;

    public Text roomCode;
    public Text winPoint;
    public Text losePoint;
    public Text champions;
    public Text countDownText;
    /// <summary>
    /// Mirrors leave-button visibility: ShowLeaveButton sets it true and HideLeaveButton sets it
    /// false.
    /// </summary>
    public static bool isCanLeaveRoom;
    public static int WAIT_JOIN_WITH_CODE_MINUTES = 5;
    /// <summary>
    /// Upper bounds per PvP level: GetLevelPvP returns the first index whose bound is at least the
    /// point total, so levels run from 0 to 15.
    /// </summary>
    public static int[] PointDatas = new int[] {0, 50, 100, 200, 500, 1000, 2000, 4000, 7000, 10000, 15000, 20000, 30000, 50000, 70000, 100000 };

    private int maxPlayer;

    public Text betAmount;
    public ImageChange betIcon;

    public GameObject leaveButton;
    public GameObject leaveButton2;

    public GameObject betAmoutObj;

    private Vector3 initBetPos = Vector3.zero;

    void Awake ()
    {
        // The slot count set in the inspector, not Config.maxPlayer, decides the room size used
        // for scene choice, life count and point formulas; it must be set here before Start and
        // any flow event.
        maxPlayer = playerProfiles.Length; 
        if (betIcon != null)
        {
            initBetPos = betIcon.transform.position;
        }

    }

    private void Start ()
    {
        CrossAdPlugin.Singleton<CrossAdsManager>.Instance.HideFloatAds();
        ShowLeaveButton();
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.LoadRoomCompleted);
        if (noRoomCodeUIGroup != null && roomCodeUIGroup != null)
        {
            // An empty password means a public room; otherwise the room code is shown and players
            // get WAIT_JOIN_WITH_CODE_MINUTES (5) minutes to join before OnCountDownTimeOut leaves
            // the room.
            if (string.IsNullOrEmpty(TSingleton<PvPGameFlowHandler>.Instance.Config.password))
            {
                noRoomCodeUIGroup.SetActive(true);
                roomCodeUIGroup.SetActive(false);
            }
            else
            {
                roomCodeUIGroup.SetActive(true);
                noRoomCodeUIGroup.SetActive(false);
                roomCode.text = TSingleton<PvPGameFlowHandler>.Instance.Config.password;

                CountDownClock clock = CountDownClock.CreateClockInstance(false);
                clock.StartCountdown(0, WAIT_JOIN_WITH_CODE_MINUTES, 0/*seconds*/, OnCountdownTick, OnCountDownTimeOut);

            }
        }
        // Uses Config.maxPlayer to pick the two-player ranges, while CreateLevelData uses the slot
        // count; CalcCPRange's result is cast to int and clamped by UpdateChampions.
        UpdateChampions((int)CalcCPRange(TSingleton<PvPGameFlowHandler>.Instance.Config.maxPlayer == 2));
    }

    public void OnCountdownTick(string time)
    {
        countDownText.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.pvp_time_wait, time);
    }

    public void OnCountDownTimeOut()
    {
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
        {
            Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
        });
    }

    /// <summary>
    /// Fills the shared level generator for the local combat-power range and returns its JSON; the
    /// receiving side rebuilds the same level through OnReceivedSyncLevelDataEvent.
    /// </summary>
    public override string CreateLevelData()
    {
        string json = string.Empty;

        CPRange cpRange = CalcCPRange(maxPlayer == 2);

        TSingleton<PvPLevelGenerator>.Instance.CreateLevelData(cpRange);

        json = TSingleton<PvPLevelGenerator>.Instance.ToJsonString();

        return json;
    }

    /// <summary>
    /// One addition serves both directions: a negative betAmount takes the stake away and a
    /// positive one gives it back. Crystal goes to TotalCrystal and every other type to Gold.
    /// </summary>
    public override void OnSubOrAddBetEvent(int betAmount, BetType type)
    {
        BPDebug.LogMessage("OnSubOrAddBetEvent: betAmount =" + betAmount + "BetType = " + type.ToString());

        if (type == BetType.Crystal)
        {
            PlayerPrefs.SetInt("TotalCrystal", PlayerPrefs.GetInt("TotalCrystal", 0) + betAmount);
        }
        else
        {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + betAmount);
        }
    }

    public override void OnReceivedSyncLevelDataEvent(string jsonLevelData)
    {
        BPDebug.LogMessage("OnReceivedSyncLevelDataEvent: " + jsonLevelData);

        TSingleton<PvPLevelGenerator>.Instance.ParseLevelData(jsonLevelData);
    }

    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
        string msg = string.Empty;

        BPDebug.LogMessage("OnGameFlowEvent: " + eventType.ToString());

        switch (eventType)
        {
            // Only slot counts of 2 and 4 load a scene, but the local data is still rebroadcast in
            // every case, after ownedShip is set to 1 and shipSkill to 0 on the shared
            // PvPGameManager.playerData.
            case PvPGameFlowEvent.StartLoadingGameScene:
                if (maxPlayer == 2)
                {
                    Singleton<WaitScene>.Instance.LoadScene("MultiPlayerGame");
                }
                if (maxPlayer == 4)
                {
                    Singleton<WaitScene>.Instance.LoadScene("4PlayerGame");
                }
                PvPGameManager.playerData.ownedShip = 1;
                PvPGameManager.playerData.shipSkill = 0;
                TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
                break;
            case PvPGameFlowEvent.AllPlayerJoinedRoomDone:
                if (waitingOptText != null)
                {
                    waitingOptText.SetActive(false);
                }
                if (waitingFriendText != null)
                {
                    waitingFriendText.SetActive(false);
                }
                break;
            // The four failure cases behave alike: leave the room without a callback, show a
            // localized dialog, and load EndLessChose only when the dialog is confirmed.
            case PvPGameFlowEvent.WaitOptReplayTimeOut:
                TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom();
                msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_wait_one_player_timeout);
                SingletonPopup<DialogConfirm>.Instance.Show(msg, null, () =>
                    {
                        Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    });
                break;
            case PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom:
                TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom();
                msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.pvp_one_player_left_room);
                SingletonPopup<DialogConfirm>.Instance.Show(msg, null, () =>
                    {
                        Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    });
                break;
            case PvPGameFlowEvent.JoinRoomFailed:
                TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom();
                msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_join_room_failed);
                SingletonPopup<DialogConfirm>.Instance.Show(msg, null, () =>
                    {
                        Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    });
                break;
            case PvPGameFlowEvent.Disconnected:
                TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom();
                msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_disconnected);
                SingletonPopup<DialogConfirm>.Instance.Show(msg, null, () =>
                    {
                        Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    });
                break;
        }
    }

    /// <summary>
    /// listPlayerDatas is read by slot index and needs at least as many entries as playerProfiles.
    /// A null entry clears its slot and animates the avatar. Point previews, bet info and a hidden
    /// leave button appear only once every slot is filled; otherwise the texts are blanked and
    /// leaving is allowed again.
    /// </summary>
    public override void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace)
    {
        BPDebug.LogMessage("OnRoomDataChangeEvent: " + dataPlace.ToString());

        bool isMaxCount = false;
        int playerCount = 0;

        for (int i = 0; i < playerProfiles.Length; i++)
        {
            if (listPlayerDatas[i] != null)
            {
                playerCount++;
                // Because Awake sets maxPlayer from playerProfiles.Length, the second check always
                // holds, and isMaxCount turns true only when the last slot completes the count.
                if (playerCount == playerProfiles.Length && playerProfiles.Length == maxPlayer)
                {
                    isMaxCount = true;
                }
                playerProfiles[i].SetData(listPlayerDatas[i]);
            }
            else
            {
                playerProfiles[i].StartAnimateAvatar();
                playerProfiles[i].ClearData();
            }
        }

        if (isMaxCount)
        {
            // In two-player rooms the opponent is taken to be the last entry. The else below pairs
            // with the four-player check, so this case also hides the bet object.
            if (maxPlayer == 2)
            {
                UpdateWinLosePoint(listPlayerDatas[listPlayerDatas.Length - 1].pvpPoint);
                HideLeaveButton();
            }
            if (maxPlayer == 4)
            {
                // In four-player rooms the first Length − 1 entries count as opponents and the
                // last entry is left out.
                int[] optPoints = new int[listPlayerDatas.Length - 1];
                for (int i = 0; i < optPoints.Length; i++)
                {
                    optPoints[i] = listPlayerDatas[i].pvpPoint;
                }
                UpdateWinLosePoint(optPoints);
                UpdateBetInfo();
                HideLeaveButton();
            } else
            {
                if (betAmoutObj != null)
                {
                    betAmoutObj.SetActive(false);
                }
            }
        } else
        {
            if (winPoint != null)
            {
                winPoint.text = string.Empty;
            }

            if (losePoint != null)
            {
                losePoint.text = string.Empty;
            }

            if (betAmount != null)
            {
                betAmount.text = string.Empty;
            }
            ShowLeaveButton();
        }
    }

    private void HideLeaveButton()
    {
        isCanLeaveRoom = false;
        if (leaveButton != null)
        {
            leaveButton.SetActive(false);
        }

        if (leaveButton2 != null)
        {
            leaveButton2.SetActive(false);
        }
    }

    private void ShowLeaveButton()
    {
        isCanLeaveRoom = true;
        if (leaveButton != null)
        {
            leaveButton.SetActive(true);
        }

        if (leaveButton2 != null)
        {
            leaveButton2.SetActive(true);
        }
    }


    /// <summary>
    /// Builds the local player from saved prefs: life is 3 in two-player rooms and 1 otherwise, and
    /// the ship is the highest owned index from 4 to 10, or 3 if none is owned. The result is also
    /// stored in PvPGameManager.playerData, which StartLoadingGameScene later rebroadcasts.
    /// </summary>
    public override PvPPlayerData InitLocalPlayerData()
    {
        PvPPlayerData playerData = new PvPPlayerData();

        playerData.isDefeat = false;
        playerData.name = PlayerPrefs.GetString("NameUser", "NoName");

        playerData.pvpPoint = PlayerPrefs.GetInt("RankPoint", 0);
        playerData.cp = ItemManager.combatPower;
        playerData.winPercent = Singleton<ItemManager>.Instance.GetWLPercent(maxPlayer);
        playerData.countryCode = TSingleton<FlagManager>.Instance.GetMyContryCode();
        playerData.wave = 0;
        playerData.waveTime = 0;

        playerData.life = maxPlayer == 2 ? 3 : 1;

        // Later matches overwrite earlier ones, so the highest owned index wins: if ships 5 and 8
        // are marked owned, idShip is 8 and the skin lookup gets index 7.
        int idShip = 3;
        for (int i = 4; i <= 10; i++)
        {
            if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0) == 1)
            {
                idShip = i;
            }
        }
        playerData.ownedShip = idShip;
        playerData.shipSkill = GetSkillSpaceShip(idShip - 1);
        PvPGameManager.playerData = playerData;
        return playerData;
    }

    /// <summary>
    /// Takes the zero-based ship index (ship id − 1). Indices 0 to 4 and 6 return their saved skin;
    /// index 5 and any value from 7 up return 0, so ships 6 and 8 to 10 get skin 0.
    /// </summary>
    public static int GetSkillSpaceShip(int typeBullIndex)
    {
        int skillShip = 0;
        switch (typeBullIndex)
        {
            case 0:
                skillShip = ItemManager.indexSkinSpaceship1;
                break;
            case 1:
                skillShip = ItemManager.indexSkinSpaceship2;
                break;
            case 2:
                skillShip = ItemManager.indexSkinSpaceship3;
                break;
            case 3:
                skillShip = ItemManager.indexSkinSpaceship4;
                break;
            case 4:
                skillShip = ItemManager.indexSkinSpaceship5;
                break;
            case 6:
                skillShip = ItemManager.indexSkinSpaceship7;
                break;
        }
        return skillShip;
    }

    /// <summary>
    /// With d = my level − opponent level, win = 20 − d and lose = 15 + d. Example: 120 rank points
    /// give level 3 and an opponent's 40 give level 1, so d = 2, win 18, lose 17. Since d lies
    /// between −15 and 15, win stays within 5–35 and lose within 0–30. winPoint and losePoint must
    /// be assigned here, as they have no null check.
    /// </summary>
    private void UpdateWinLosePoint(int optPoint)
    {
        int winPoints = 20 - (GetLevelPvP(PlayerPrefs.GetInt("RankPoint", 0)) - GetLevelPvP(optPoint));
        int losePoints = 15 + (GetLevelPvP(PlayerPrefs.GetInt("RankPoint", 0)) - GetLevelPvP(optPoint));
        winPointEnd = winPoints;
        losePointEnd = losePoints;
        winPoint.text = string.Format("Win: +{0} points", winPoints);
        losePoint.text = string.Format("Lose: -{0} points", losePoints);

        if (waitingOptText != null)
        {
            waitingOptText.SetActive(false);
        }

        if (waitingFriendText != null)
        {
            waitingFriendText.SetActive(false);
        }
    }

    /// <summary>
    /// Reads exactly three opponents, optPoint[0] to optPoint[2]. Wins are summed while losses are
    /// averaged by integer division; if every level matches, win is 60 and lose 45 / 3 = 15.
    /// </summary>
    private void UpdateWinLosePoint(int[] optPoint)
    {
        int winPoints = 0;
        int losePoints = 0;
        for (int i = 1; i < 4; i++)
        {
            winPoints += 20 - (GetLevelPvP(PlayerPrefs.GetInt("RankPoint", 0)) - GetLevelPvP(optPoint[i-1]));
            losePoints += 15 + (GetLevelPvP(PlayerPrefs.GetInt("RankPoint", 0)) - GetLevelPvP(optPoint[i-1]));
        }
        losePoints /= 3;
        winPointEnd = winPoints;
        losePointEnd = losePoints;
        winPoint.text = string.Format("Win: +{0} points", winPoints);
        losePoint.text = string.Format("Lose: -{0} points", losePoints);
    }

    /// <summary>
    /// The icon index is 0 for Crystal and 1 for any other bet type.
    /// </summary>
    private void UpdateBetInfo()
    {
        if (betAmoutObj != null)
        {
            betAmoutObj.SetActive(true);
        }

        if (betAmount != null && betIcon != null)
        {
            PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
            betAmount.text = config.bet.ToString();
            betIcon.ChangeImageUI(config.betType == BetType.Crystal ? 0 : 1);
        }
    }


    /// <summary>
    /// Clamps the range into the five league names, so a negative range shows the first name and a
    /// range of 5 or more shows the last.
    /// </summary>
    private void UpdateChampions(int cpRange)
    {
        string[] champinLeagues = new string[]
        {
            "Fly League", "Owl League", "Hawk League", "Phoenix League", "Dragon League"
        };
        int index = cpRange;
        if (index < 0)
        {
            index = 0;
        }
        if (index >= champinLeagues.Length)
        {
            index = champinLeagues.Length - 1;
        }
        champions.text = champinLeagues[index];

    }

    /// <summary>
    /// Starts from GetPvPRangeByCombat(null) and, only when the cross-ad config exists, replaces it
    /// with the two-player or general range table from that config.
    /// </summary>
    public static CPRange CalcCPRange(bool isTwoPlayer)
    {
        CombatPowerManager cpManager = new CombatPowerManager();
        int cpRange = cpManager.GetPvPRangeByCombat(null);
        CrossAdsConfig config = CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config;
        if (config != null)
        {
            if (isTwoPlayer)
            {
                cpRange = cpManager.GetPvPRangeByCombat(config.combatPowerPvPRangesTwoPlayers);
            }
            else
            {
                cpRange = cpManager.GetPvPRangeByCombat(config.combatPowerPvPRanges);
            }
        }

        CPRange result = (CPRange)cpRange;

        return result;
    }

    /// <summary>
    /// Unlike CalcCPRange, this method reads the cross-ad config without a null check, so the
    /// config must already be loaded. Each returned entry is logged.
    /// </summary>
    public static int[] CalcDeviceCPRange(bool isTwoPlayer, int range)
    {
        CombatPowerManager cpManager = new CombatPowerManager();
        int[] devicecCPRange = new int[0];
        CrossAdsConfig config = CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config;
        if (isTwoPlayer)
        {
            devicecCPRange = cpManager.GetDeviceCPRange(config.combatPowerPvPRangesTwoPlayers, range);
        }
        else
        {
            devicecCPRange = cpManager.GetDeviceCPRange(config.combatPowerPvPRanges, range);
        }

        for (int i = 0; i < devicecCPRange.Length; i++)
        {
            Debug.Log("roomTypes[" + i + "]" + devicecCPRange[i]);
        }

        return devicecCPRange;
    }

    /// <summary>
    /// The room password is parsed as an int, so this must only run in a room whose code is
    /// numeric; an empty or non-numeric code makes int.Parse throw.
    /// </summary>
    public void OnClickInvite()
    {
        SingletonGame<FBManager>.Instance.shareMessage(int.Parse(TSingleton<PvPGameFlowHandler>.Instance.Config.password), TSingleton<PvPGameFlowHandler>.Instance.Config.bet);
        FB.Mobile.AppInvite(new Uri("https://fb.me/" + FB.AppId));
    }

    /// <summary>
    /// Example: 100 points matches the bound at index 2 and gives level 2, 0 or fewer points give
    /// 0, and anything above 100000 gives 15.
    /// </summary>
    public static int GetLevelPvP(int point)
    {
        for (int i = 0; i < PointDatas.Length; i++)
        {
            if (point <= PointDatas[i])
            {
                return i;
            }
        }
        return PointDatas.Length - 1;
    }

    /// <summary>
    /// Only NotReachable counts as offline: it shows a dialog with no callbacks and returns false.
    /// Every other reachability state returns true.
    /// </summary>
    public static bool CheckConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            string msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet);
            SingletonPopup<DialogConfirm>.Instance.Show(msg, null, null);
            return false;
        }
        return true;
    }
}
