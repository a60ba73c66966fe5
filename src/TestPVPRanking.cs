/*
 * Test button handlers: one loads the PvPRanking scene, the other fills the pvpRankUser field with
 * a new user holding a random id, nickname, points, stars and badge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class TestPVPRanking : MonoBehaviour {
	PvPRankUser pvpRankUser;
	// Use this for initialization
	void Start () {
	
	}
	
	public void ClickPVPRanking(){
		SceneManager.LoadScene("PvPRanking");
	}
	public void ClickAddUser(){
		pvpRankUser = new PvPRankUser ();
		pvpRankUser.id = "DJSndfh" + Random.Range (0, 100000).ToString();
		pvpRankUser.nickname = "Tester1" + Random.Range (0, 100000).ToString();
		pvpRankUser.pvpPoint = Random.Range(10,1000);
		// Integer Random.Range excludes its upper bound, so stars runs from 1 to 3.
		pvpRankUser.stars = Random.Range (1, 4);
		// The roll is 0 to 5, matching the six cases, so a badge is always set; 0 gives None.
		switch (Random.Range (0, 6)) {
		case 0:
			pvpRankUser.badge = PvPBadge.None;
			break;
		case 1:
			pvpRankUser.badge = PvPBadge.Bronze;
			break;
		case 2:
			pvpRankUser.badge = PvPBadge.Silver;
			break;
		case 3:
			pvpRankUser.badge = PvPBadge.Gold;
			break;
		case 4:
			pvpRankUser.badge = PvPBadge.Platinum;
			break;
		case 5:
			pvpRankUser.badge = PvPBadge.Diamond;
			break;
		}
		pvpRankUser.userId = string.Empty;
	}
}
