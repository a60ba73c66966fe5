using UnityEngine;

/// <summary>
/// Manager of the boss-world scene (BossWorldLoopy). While the player is in the boss world they are
/// listed as an active user; leaving (EventBackButton) or quitting (ItemManager) removes them, and
/// UiWinBossWorld turns boss-world mode off at the end of a turn.
/// </summary>
public class GameManagerBossWord : MonoBehaviour {
	public static GameManagerBossWord instance;
	public GameObject listReward;

	void Awake(){
		instance = this;
	}

	void Start(){
		GAMESTATE.isBossWorld = true;
		FirebaseManager.Instance.PushDataUserActive(new UserData(GAMESTATE.user_id, GAMESTATE.user_firts_name), GAMESTATE.user_id);
	}
}
