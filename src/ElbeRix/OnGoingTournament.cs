/*
 * Displays a running tournament: total players and rewards, a clock fed by the handler's
 * reward-time tick, one row per ranked player with that rank's reward, the local player's own
 * entry, and a play button that charges the entry fee. Show is the entry point. It activates the
 * panel, which hooks the clock in OnEnable, then fills the tour info, the ranking rows and the
 * local row, in that order. Rows are never created at runtime: they are the existing children of
 * layoutGroupTrans, collected once in Awake and then shown or hidden as data arrives.
 * OnPlayNowButtonClick reads the fee and currency from TournamentHandler, not from the UITourInfo
 * passed to Show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElbeRix;
using UnityEngine.UI;
using Localization;
using UnityEngine.SceneManagement;

namespace ElbeRix
{
    public class OnGoingTournament : MonoBehaviour
    {
        public Text players;
        public Text rewards;
        public Text clock;
        public Image rewardUnitIcon;
        public Sprite[] rewardIconSprites;
        public Text myName;
        public Text myWave;
        public Text myTime;
        public GameObject Me;
        public Text playButtonText;
        public Image playButtonRewardUnitIcon;
        public GameObject playButton;
        public Transform layoutGroupTrans;
        /// <summary>
        /// Rank rows in child order; row i of this list shows the player at rank i + 1.
        /// </summary>
        ArrayList listRankItem = new ArrayList();
        UITourInfo uiTourInfo;

        void Awake()
        {
            // If the panel starts inactive, Awake runs inside Show's SetActive(true), so the rows
            // are still gathered before they are filled; children added later are not picked up.
            for (int i = 0; i < layoutGroupTrans.childCount; ++i)
            {
                listRankItem.Add(layoutGroupTrans.GetChild(i).GetComponent<BaseRankItem>());
            }
        }
        void OnEnable()
        {
            // Subscribed only while active, and OnDisable removes the same handler, so a hidden
            // panel's clock is not updated.
            TournamentHandler.Instance.onRewardTimeTickEvent += onTick;
        }

        void OnDisable()
        {
            TournamentHandler.Instance.onRewardTimeTickEvent -= onTick;
        }

        public void Show(UITourInfo tourInfo)
        {
            uiTourInfo = tourInfo;
            // Activation must come first so that OnEnable has hooked the clock and, on first
            // activation, Awake has gathered the rows.
            gameObject.SetActive(true);
            UpdateTourInfo(tourInfo);
            // Virtual: in OnRewardingTournament this also loads and shows the claim data.
            OnReceivedData(tourInfo.players, tourInfo.playerRewardInfos);
            // The local row comes from the handler's AsynUserInfo, not from tourInfo.
            UpdateMyInfo(TournamentHandler.Instance.AsynUserInfo);
        }

        public void UpdateMyInfo(PlayerInfo user)
        {
            myName.text = user.nickname;
            myWave.text = user.wave.ToString();
            myTime.text = user.maTime;
            Me.SetActive(true);
        }
        /// <summary>
        /// 更新玩家信息面板
        /// </summary>
        /// <param name="data">Player数组</param>
        public virtual void OnReceivedData(List<PlayerInfo> data, List<RewardInfo> rewardInfos)
        {
            // reset
            for (int i = 0; i < listRankItem.Count; ++i)
            {
                // Every row is hidden first, so rows beyond the new count stay hidden; e.g. 10
                // rows and 3 players leave rows 4 to 10 hidden.
                BaseRankItem userRankItem = (BaseRankItem)listRankItem[i];
                userRankItem.gameObject.SetActive(false);
            }

            if (null != data)
            {
                for (int i = 0; i < data.Count; ++i)
                {
                    // binding event  
                    TourUserRankItem userRankItem = (TourUserRankItem)listRankItem[i];
                    userRankItem.gameObject.SetActive(true);
                    // Players and rewards are paired by index and the rank is 1-based; data may
                    // not hold more entries than there are rows, and rewardInfos needs at least as
                    // many entries as data.
                    userRankItem.SetData(data[i], rewardInfos[i], i + 1);
                }
            }
        }

        /// <summary>
        /// 更新赛事信息
        /// </summary>
        /// <param name="tourinfo">赛事信息</param>
        public virtual void UpdateTourInfo(UITourInfo tourinfo)
        {
            if (null != tourinfo)
            {
                players.text = tourinfo.totalUsers.ToString();
                rewards.text = tourinfo.totalRewards.ToString();
                if (playButton != null)
                {
                    playButton.SetActive(true);
                }
                if (playButtonText != null)
                {
                    // The play button shows the entry requirement together with the icon of the
                    // tournament's currency.
                    playButtonText.text = tourinfo.requiredQuality.ToString();
                    playButtonRewardUnitIcon.sprite = GetRewardIconSprite(tourinfo.bonusType);
                }
            }
            rewardUnitIcon.sprite = GetRewardIconSprite(tourinfo.bonusType);
        }

        public Sprite GetRewardIconSprite(BonusType type)
        {
            // Index 1 is the crystal icon and index 0 serves every other bonus type, so
            // rewardIconSprites needs at least two entries.
            return type == BonusType.Crystal ? rewardIconSprites[1] : rewardIconSprites[0];
        }

        /// <summary>
        /// 伴随更新
        /// </summary>
        /// <param name="data">date time</param>
        public void onTick(string data)
        {
            // The handler sends text that is already formatted; it is shown as is.
            clock.text = data;
        }
        public void OnPlayNowButtonClick()
        {
            // Gold tournaments charge gold; every other bonus type takes the crystal path.
            if (TournamentHandler.Instance.RewardBonusType == BonusType.Gold)
            {
                // The fee is deducted only after CheckGold succeeds; the play button is then
                // hidden, the player joins, and the tournament game scene loads.
                if (Singleton<GoldInapp>.Instance.CheckGold(TournamentHandler.Instance.RequireGoldOrCrystal))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-TournamentHandler.Instance.RequireGoldOrCrystal, SpendGold.Tournament);
                    if (playButton != null)
                    {
                        playButton.SetActive(false);
                    }
                    TournamentHandler.Instance.JoinTournament();
                    Singleton<WaitScene>.Instance.LoadScene("LoadingGameTournament");
                }
                else
                {
                    // Not enough gold: a confirm dialog whose accept action opens the gold shop;
                    // nothing is charged and nothing is joined.
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                    {
                        SingletonPopup<DialogInapp>.Instance.Show((int)InappType.Gold, true);
                    }, null);
                }
            }
            else
            {
                // Same sequence as the gold branch, using crystals and the crystal spend reason.
                if (Singleton<GoldInapp>.Instance.CheckCrystal(TournamentHandler.Instance.RequireGoldOrCrystal))
                {
                    Singleton<GoldInapp>.Instance.UpdateCrystal(-TournamentHandler.Instance.RequireGoldOrCrystal, SpendCrystal.Tournament);
                    if (playButton != null)
                    {
                        playButton.SetActive(false);
                    }
                    TournamentHandler.Instance.JoinTournament();
                    Singleton<WaitScene>.Instance.LoadScene("LoadingGameTournament");
                }
                else
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
                    {
                        SingletonPopup<DialogInapp>.Instance.Show((int)InappType.Gold, true);
                    }, null);
                }

            }
        }
    }
}
