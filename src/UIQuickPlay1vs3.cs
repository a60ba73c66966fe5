/*
 * Drives the four-player online bet popup. Start hides and reflows the bet buttons once, reading
 * the decimal digits of AdmobManager.Instance.pvp4 as on/off flags, and picks a background sized
 * to the buttons left. Show rebinds each button to a fixed bet. The click handlers check
 * connection, stored Level and balance, then hide the popup and start four-player matchmaking
 * through UIQuickPlay1vs1.CreateGameConfig and PvPGameFlowHandler.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIQuickPlay1vs3 : SingletonPopup<UIQuickPlay1vs3>
{
    public Button btnClose, btnGold1000, btnGold5000, btnGold10000, btnCrystal5;
    public GameObject bgDialog4, bgDialog3, bgDialog2;

    private void Start()
    {
        btnClose.onClick.AddListener(() => { ClickClose(); });

        // Slot positions are read before any button moves, so the buttons that stay take over the
        // original layout slots.
        Vector3[] posStandard = new Vector3[] { btnGold1000.transform.position, btnGold5000.transform.position, btnGold10000.transform.position, btnCrystal5.transform.position};
       Transform[] buttons = new Transform[] { btnGold1000.transform, btnGold5000.transform, btnGold10000.transform, btnCrystal5.transform };
        int gold = AdmobManager.Instance.pvp4;
        // The digits, from thousands down to ones, map to the four buttons in order; a zero digit
        // hides its button.
        int[] active = new int[] { gold / 1000, gold / 100 % 10, gold % 100 / 10, gold % 10 };
        int[] newPos = new int[] { 0, 1, 2, 3 };
        // Only the first three digits are checked, so the crystal button is never hidden. Each
        // zero sets its own slot to -1 and moves every later button up one slot. Example: pvp4
        // 1011 gives active {1,0,1,1} and newPos {0,-1,1,2}, so three buttons fill slots 0 to 2
        // and c becomes 3.
        for(int i = 0; i < 3; i++)
        {
            if (active[i] == 0)
            {
                newPos[i] = -1;
                for (int j = i + 1; j < 4; j++) newPos[j]--;
            }
        }
        int c = 0;
        for(int i = 0; i < 4; i++)
        {
            Debug.Log(newPos[i]);
            if (newPos[i] != -1)
            {
                buttons[i].position = posStandard[newPos[i]];
                c++;
            }
            else buttons[i].gameObject.SetActive(false);
        }
        // Since the crystal button always stays, c is at least 1; a single visible button falls to
        // the default and uses bgDialog2.
        switch (c)
        {
            case 4: bgDialog4.SetActive(true); break;
            case 3: bgDialog3.SetActive(true); break;
            case 2: bgDialog2.SetActive(true); break;
            default: bgDialog2.SetActive(true); break;
        }
    }

    /// <summary>
    /// Each call replaces the bet button listeners.
    /// </summary>
    public void Show()
    {
        btnGold1000.onClick.RemoveAllListeners();
        btnGold5000.onClick.RemoveAllListeners();
        btnGold10000.onClick.RemoveAllListeners();
        btnCrystal5.onClick.RemoveAllListeners();
        btnGold1000.onClick.AddListener(() => { ClickGoldQuickPlay(1000, 1); });
        btnGold5000.onClick.AddListener(() => { ClickGoldQuickPlay(5000, 5); });
        btnGold10000.onClick.AddListener(() => { ClickGoldQuickPlay(10000, 10); });
        btnCrystal5.onClick.AddListener(() => { ClickOnlineCrystal5(5); });
        // Unlike the two-player popup there is no create mode and no title change; the third
        // button here really bets 10000.
        Show(true, false, false);
    }

    private void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide();
    }

    private void ClickGoldQuickPlay(int gold, int index)
    {
        // Connection is checked before the Level gate here, the reverse of the two-player order,
        // and a stored Level below 9 blocks play.
        if (!RoomManager.CheckConnection()) return;

        if (PlayerPrefs.GetInt("Level") < 9)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 8));
            return;
        }

        if (Singleton<GoldInapp>.Instance.CheckGold(gold) == true)
        {
            GameManager.difficultLevelCampaign = 0;

            // Matchmaking and both analytics calls run inside the hide callback, using the
            // four-player CP band without any raise or recommendation.
            Hide(() =>
            {
                int cp = (int)RoomManager.CalcCPRange(false);
                int[] roomFilters = RoomManager.CalcDeviceCPRange(false, cp);

                var config = UIQuickPlay1vs1.CreateGameConfig(maxPlayer: 4, bet: gold, betType: BetType.Gold, roomFilters: roomFilters);
                PvPGameFlowHandler.Instance.QuickPlay(config);

                Singleton<AnalysticManager>.Instance.PlayMode(ModePlay.PvP4);
                Singleton<AnalysticManager>.Instance.PlayModePVP4(cp);

            });
        }
        else
        {
            Hide(() => { SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("msg_not_enough_gold"), () =>
            {
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
            }); });
        }
    }

    private void ClickOnlineCrystal5(int crystal)
    {
        if (!RoomManager.CheckConnection()) return;

        if (PlayerPrefs.GetInt("Level") < 9)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 8));
            return;
        }

        if (Singleton<GoldInapp>.Instance.CheckCrystal(crystal) == true)
        {
            GameManager.difficultLevelCampaign = 0;
            // Same flow as the gold path with CheckCrystal and BetType.Crystal, except that no
            // analytics are logged.
            Hide(() =>
            {
                int cp = (int)RoomManager.CalcCPRange(false);
                int[] roomFilters = RoomManager.CalcDeviceCPRange(false, cp);

                var config = UIQuickPlay1vs1.CreateGameConfig(maxPlayer: 4, bet: crystal, betType: BetType.Crystal, roomFilters: roomFilters);
                PvPGameFlowHandler.Instance.QuickPlay(config);

            });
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
