/*
 * Clicking starts a Facebook login; each frame then checks whether FBManager reports a login and
 * FirebaseManager reports success. The first time both hold, it shows the manager object, hides
 * the parent and opens the global leaderboard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loginfacebook : MonoBehaviour {

	public GameObject parent;
	public GameObject manager;
	bool checkFirst;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		check ();

		}

	private void OnMouseDown() {

		if (GameObject.Find ("SoundClick") != null) {
			GameObject.Find ("SoundClick").GetComponent<SoundFollow> ().PlaySound ();
		}
		SingletonGame<FBManager>.Instance.OnLoginClick (null);

	}
	void check(){

    	if (SingletonGame<FBManager>.Instance.isLogin && !checkFirst && TSingleton<FirebaseManager>.Instance.success){
			Debug.Log("log===========================================================");

			 manager.SetActive (true);
			 parent.SetActive (false);
			 // Set so that the swap and ClickGlobal run only once rather than on every later
			 // frame.
			 checkFirst = true;
			 Singleton<LeaderBoardManager>.Instance.ClickGlobal ();
		}
	}
}
