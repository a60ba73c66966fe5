/*
 * Extends the ongoing-tournament panel for the reward phase: the same ranking rows and totals,
 * plus the local player's claimable currency amount and chest count and type. When Show calls the
 * overridden OnReceivedData, the rows are filled first. The claim values are then cached from
 * TournamentHandler and pushed to the claim widgets by UpdateClaimInfo. OnClaimClick later uses
 * those cached values to credit currency and chests and to show reward popups.
 */
using UnityEngine;
using ElbeRix;
using UnityEngine.UI;
using System.Collections.Generic;

namespace ElbeRix
{
    public class OnRewardingTournament : OnGoingTournament
    {
        public Text claimRewardText;
        public Image claimRewardUnitIcon;
        public Text contentChest;

        public Image typeChest;
        public Sprite[] allChest;
        public GameObject claimButton;

        private float claimRewardQuality;
        private float claimRewardScore;
        private int claimRewardChess;
        private int topIndex;
        private ChessType claimRewardChessType;

        /// <summary>
        /// Drives the inherited clock from the end-time tick rather than the reward-time tick.
        /// </summary>
        void OnEnable()
        {
            TournamentHandler.Instance.onEndTimeTickEvent += onTick;
        }

        void OnDisable()
        {
            TournamentHandler.Instance.onEndTimeTickEvent -= onTick;
        }

        public override void OnReceivedData(List<PlayerInfo> data, List<RewardInfo> rewards)
        {
            base.OnReceivedData(data, rewards);
            // Cached because OnClaimClick reuses them; a claim pays what was read at the last data
            // refresh.
            claimRewardScore = TournamentHandler.Instance.MyClaimScore;
            claimRewardQuality = TournamentHandler.Instance.MyClaimReward;
            claimRewardChess = TournamentHandler.Instance.MyClaimRewardChess;
            claimRewardChessType = TournamentHandler.Instance.MyClaimRewardChessType;

            topIndex = TournamentHandler.Instance.MyTopPosition;

            UpdateClaimInfo();
        }

        /// <summary>
        /// claim 按钮事件
        /// </summary>
        public void OnClaimClick()
        {
            Singleton<AnalysticManager>.Instance.TournamentClaim(topIndex);
            // The button is hidden before anything is credited, so a second click cannot run the
            // claim again while this panel stays open.
            claimButton.SetActive(false);
            TournamentHandler.Instance.Claim();
            if (TournamentHandler.Instance.RewardBonusType == BonusType.Gold)
            {
                // claimRewardQuality is a float that the int cast truncates: 12.7 credits 12 gold,
                // and the popup shows the same 12.
                Singleton<GoldInapp>.Instance.UpdateGold((int)claimRewardQuality, CollectGold.Tournament);
                UIRewardAll.instance.ShowGold((int)claimRewardQuality);
            }
            else
            {
                Singleton<GoldInapp>.Instance.UpdateCrystal((int)claimRewardQuality, CollectCrystal.Tourament);
                UIRewardAll.instance.ShowCrystal((int)claimRewardQuality);
            }
            // Only Normal chests take this branch; every other chest type is added as epic.
            if (claimRewardChessType == ChessType.Normal)
            {
                Singleton<ItemManager>.Instance.AddNormalChest(claimRewardChess, CollectChest.Tournament);

                int[] idItems = new int[] { (int)ItemID.chess_cuper };
                int[] quantityItems = new int[] { claimRewardChess };
                // The popup takes parallel arrays: one item id and its quantity.
                UIRewardAll.instance.ShowItem(idItems, quantityItems);
            }
            else
            {
                Singleton<ItemManager>.Instance.AddEpicChest(claimRewardChess, CollectChest.Tournament);


                int[] idItems = new int[] { (int)ItemID.chess_golden };
                int[] quantityItems = new int[] { claimRewardChess };
                UIRewardAll.instance.ShowItem(idItems, quantityItems);
            }
        }

        public void UpdateClaimInfo()
        {
            claimButton.SetActive(TournamentHandler.Instance.IsShowClaimButton());
            claimRewardText.text = claimRewardQuality.ToString();
            claimRewardUnitIcon.sprite = GetRewardIconSprite(TournamentHandler.Instance.RewardBonusType);
            // E.g. 3 chests show as "3 X".
            contentChest.text = claimRewardChess.ToString() + " X";
            // allChest is indexed by the chest type's enum value, so its order must follow
            // ChessType.
            typeChest.sprite = allChest[(int)claimRewardChessType];
        }
    }
}
