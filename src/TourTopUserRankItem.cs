/*
 * Row for the top-players list: it expects a TopPlayerInfo, shows its nickname and score, and
 * never reads the reward argument, which the leaderboard passes as null.
 */
using UnityEngine;
using UnityEngine.UI;
using ElbeRix;

public class TourTopUserRankItem : BaseRankItem
{
	public Text totalScore;

	public override void SetData(UserBase _data, RewardInfo rewardInfos, int _rank)
	{
		TopPlayerInfo data = (TopPlayerInfo)_data;
		nickName.text = data.nickname;
		totalScore.text = string.Format ("{0}", data.score);

		base.SetData (_data, rewardInfos, _rank);
	}
}
