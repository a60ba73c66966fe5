/*
 * Ranking row for the current tournament: shows the player's nickname, wave and time, plus the
 * chest count, score and currency amount of the reward for that rank.
 */
using UnityEngine;
using UnityEngine.UI;
using ElbeRix;

public class TourUserRankItem : BaseRankItem
{
	public Text wave;
	public Text time;
	public Text reward;
	public Text rewardScore;
	public Text chess;
	public ImageChange chessType;
	public Image rewardUnitIcon;
	public Sprite[] rewardIconSprites;
	public override void SetData(UserBase _data, RewardInfo rewardInfos, int _rank)
	{
		// Expects a PlayerInfo and a non-null RewardInfo; both are read directly.
		var data = (PlayerInfo)_data;

		nickName.text = data.nickname;
		chess.text = string.Format ("{0}X", rewardInfos.rewardChess);
		rewardScore.text = string.Format ("{0}", rewardInfos.rewardScore);
		reward.text = string.Format ("{0}", rewardInfos.rewardGoldOrCrystal);
		wave.text = string.Format ("{0}", data.wave);
		time.text = string.Format ("{0}", data.maTime);
		rewardUnitIcon.sprite = GetRewardIconSprite (TSingleton<TournamentHandler>.Instance.RewardBonusType);
		// Epic chests use image 1 and every other type uses image 0.
		chessType.ChangeImageUI (rewardInfos.chessType == ChessType.Epic ? 1 : 0);
		base.SetData (_data, rewardInfos, _rank);
	}

	public Sprite GetRewardIconSprite(BonusType type)
	{
		// The reverse of the panel's mapping: Gold is index 0 and every other type is index 1.
		return type == BonusType.Gold ? rewardIconSprites [0] : rewardIconSprites [1];
	}
}
