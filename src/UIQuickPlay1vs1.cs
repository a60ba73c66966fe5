/*
 * Drives the two-player online bet popup. Show binds each bet button to either matchmaking or
 * private-room creation. The click handlers then check stored campaign level, connection and
 * balance before building a PvPGameConfig and passing it to PvPGameFlowHandler. In matchmaking the
 * CP filter may be raised, and the match then starts only after the player confirms a
 * recommendation dialog. If the balance check fails, the popup hides and a confirm dialog leads to
 * the in-app store.
 */
using CrossAdPlugin;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIQuickPlay1vs1 : SingletonPopup<UIQuickPlay1vs1>
{
    public Button btnClose, btnGold1000, btnGold3000, btnGold5000, btnCrystal5;
    public Text txtTittle;

    private void Start()
    {
        // The close listener is added once, while Show rebinds the bet buttons on every call.
        btnClose.onClick.AddListener(() => { ClickClose(); });
    }

    /// <summary>
    /// The listeners of the last call are removed first, so each button runs only the mode shown now.
    /// </summary>
    public void Show(bool isCreate)
    {
        btnGold1000.onClick.RemoveAllListeners();
        btnGold3000.onClick.RemoveAllListeners();
        btnGold5000.onClick.RemoveAllListeners();
        btnCrystal5.onClick.RemoveAllListeners();
       // False binds matchmaking with the quick-play title; true passes isCreate on, so the same
       // bets create a coded room under the create-room title. In both modes the third button bets
       // 10000 gold, not 5000.
       if(!isCreate)
        {
            btnGold1000.onClick.AddListener(() => { ClickGoldQuickPlay(1000, 1); });
            btnGold3000.onClick.AddListener(() => { ClickGoldQuickPlay(3000, 3); });
            btnGold5000.onClick.AddListener(() => { ClickGoldQuickPlay(10000, 10); });
            btnCrystal5.onClick.AddListener(() => { ClickOnlineCrystal5(5); });

            txtTittle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_quick_play);
        }
        else
        {
            btnGold1000.onClick.AddListener(() => { ClickGoldQuickPlay(1000, 1, true); });
            btnGold3000.onClick.AddListener(() => { ClickGoldQuickPlay(3000, 3, true); });
            btnGold5000.onClick.AddListener(() => { ClickGoldQuickPlay(10000, 10, true); });
            btnCrystal5.onClick.AddListener(() => { ClickOnlineCrystal5(5, true); });

            txtTittle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_create_room);
        }
        // Opens the popup through the base overload only after the listeners and title are set for
        // the chosen mode.
        Show(true, false, false);
    }

    /// <summary>
    /// Copies its arguments into a new PvPGameConfig; UIQuickPlay1vs3 also calls it, with maxPlayer
    /// 4, and only create-room calls pass a password.
    /// </summary>
    public static PvPGameConfig CreateGameConfig(int maxPlayer, int bet, BetType betType, int[] roomFilters, string pasword = "")
    {
        var config = new PvPGameConfig() {
            roomFilters = roomFilters,
            maxPlayer = maxPlayer,
            bet = bet,
            betType = betType,
            password = pasword
        };
        return config;
    }

    private void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide();
    }

    private void ClickGoldQuickPlay(int gold, int index, bool isCreate = false)
    {
        // The checks run in this order. A stored Level below 5 shows a message and stops. A false
        // from CheckConnection then returns with nothing more done here. Finally the balance check
        // chooses between play and the store prompt.
        if (PlayerPrefs.GetInt("Level") < 5)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 4));
            return;
        }
        if (!RoomManager.CheckConnection()) return;

        if (Singleton<GoldInapp>.Instance.CheckGold(gold) == true)
        {
            GameManager.difficultLevelCampaign = 0;

            if (!isCreate)
            {
                // The CP band is computed once, and the analytics event records this value even
                // when the code below raises it.
                int cp = (int)RoomManager.CalcCPRange(true);
                int[] roomFilters = RoomManager.CalcDeviceCPRange(true, cp);
                Singleton<AnalysticManager>.Instance.PlayModePVP2(cp);
                // Only the 10000 bet passes gold > 5000. Example: cp 1 becomes 3 and the filters
                // are recomputed for 3. The popup hides and a confirm shows entry 2 of the
                // two-player CP ranges, and QuickPlay runs only on confirm, using the raised
                // filters.
                if (gold > 5000 && cp < 3)
                {
                    cp = 3;
                    roomFilters = RoomManager.CalcDeviceCPRange(true, cp);
                    Hide(() => {
                        ShowRecommendCP(() =>
                        {
                            var config = CreateGameConfig(maxPlayer: 2, bet: gold, betType: BetType.Gold, roomFilters: roomFilters);
                            PvPGameFlowHandler.Instance.QuickPlay(config);
                        }, (int)CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config.combatPowerPvPRangesTwoPlayers[2]);
                    });
                }
                else
                {
                    var config = CreateGameConfig(maxPlayer: 2, bet: gold, betType: BetType.Gold, roomFilters: roomFilters);
                    PvPGameFlowHandler.Instance.QuickPlay(config);
                }
            }
            else
            {
                // Create mode never raises CP: the filter uses the computed band, and the room
                // code derived from the bet becomes the password.
                int roomCode = RoomCodeFactory.CoinToRoomCode(gold);

                var config = CreateGameConfig(maxPlayer: 2, bet: gold, betType: BetType.Gold,
                    roomFilters: RoomManager.CalcDeviceCPRange(true, (int)RoomManager.CalcCPRange(true)),
                    pasword: roomCode.ToString());
                PvPGameFlowHandler.Instance.CreateRoomWithCode(config);
            }

            // Runs in both modes right after the flow call; in the raised-CP branch it runs before
            // the player answers the recommendation.
            Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.PvP2);
            Hide();
        }
        else
        {
            Hide(() => {
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("msg_not_enough_gold"), () =>
                {
                    SingletonPopup<DialogInapp>.Instance.Show(0, true);
                });
            });
        }
    }

    /// <summary>
    /// Formats the localized text with recommendedCP and runs yesCallback only from the confirm
    /// action; a null callback is skipped.
    /// </summary>
    private void ShowRecommendCP(System.Action yesCallback, int recommendedCP) {
        string msg = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_recommend_cp, recommendedCP);
        SingletonPopup<DialogConfirm>.Instance.Show(msg, () => {
            yesCallback?.Invoke();
        });
    }

    private void ClickOnlineCrystal5(int crystal, bool isCreate = false)
    {
        // Follows ClickGoldQuickPlay, but uses CheckCrystal, BetType.Crystal and the
        // not-enough-crystal prompt.
        if (PlayerPrefs.GetInt("Level") < 5)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 4));
            return;
        }
        if (!RoomManager.CheckConnection()) return;

        if (Singleton<GoldInapp>.Instance.CheckCrystal(crystal) == true)
        {
            GameManager.difficultLevelCampaign = 0;
            if (!isCreate)
            {
                int cp = (int)RoomManager.CalcCPRange(true);
                Singleton<AnalysticManager>.Instance.PlayModePVP2(cp);
                int[] roomFilters = RoomManager.CalcDeviceCPRange(true, cp);
                // The crystal floor is 4, with no bet condition: cp 2 becomes 4 and the confirm
                // shows entry 3 of the two-player CP ranges.
                if (cp < 4)
                {
                    cp = 4;
                    roomFilters = RoomManager.CalcDeviceCPRange(true, cp);
                    Hide(() => {
                        ShowRecommendCP(()=>
                        {
                            var config = CreateGameConfig(maxPlayer: 2, bet: crystal, betType: BetType.Crystal, roomFilters: roomFilters);
                            PvPGameFlowHandler.Instance.QuickPlay(config);
                        }, (int)CrossAdPlugin.Singleton<CrossAdsManager>.Instance.Config.combatPowerPvPRangesTwoPlayers[3]);
                    });
                }
                else
                {
                    var config = CreateGameConfig(maxPlayer: 2, bet: crystal, betType: BetType.Crystal, roomFilters: roomFilters);
                    PvPGameFlowHandler.Instance.QuickPlay(config);
                }
            }
            else
            {
                // As with gold, the room code comes from the crystal amount and the filter from
                // the unraised band.
                int roomCode = RoomCodeFactory.CoinToRoomCode(crystal);

                var config = CreateGameConfig(maxPlayer: 2, bet: crystal, betType: BetType.Crystal,
                    roomFilters: RoomManager.CalcDeviceCPRange(true, (int)RoomManager.CalcCPRange(true)),
                    pasword: roomCode.ToString());
                PvPGameFlowHandler.Instance.CreateRoomWithCode(config);
            }
            Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.PvP2);
            Hide();
        }
        else
        {
            Hide(() => {
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("msg_not_enough_crystal"),
                    () => { SingletonPopup<DialogInapp>.Instance.Show(3, true); });
            });
        }

    }
}
