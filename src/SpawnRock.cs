using UnityEngine;

/// <summary>
/// A wave of rocks: in endless mode its Stone children get their hp boosts here.
/// </summary>
public class SpawnRock : MonoBehaviour {
	// Same boosts as ConfigEndless gives the children of a wave without a spawner.
	public void IsEndLess(int lvl){
		UpHp(10 + ((lvl/10-1)*3 - (lvl%10)));
	}

	public void IsEndLess2(int lvl){
		UpHp((lvl/4)*4 - 2*(lvl%4));
	}

	void UpHp(int b){
		for (int i=0;i<transform.childCount;i++) {
			if(transform.GetChild(i).GetComponent<Stone>()!=null){
				transform.GetChild(i).GetComponent<Stone>().UpHp(b);
			}
		}
	}
}
