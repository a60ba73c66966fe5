using System.Collections;
using UnityEngine;

/// <summary>
/// Drops the wave's Stone children in from y = 8 at the time each would pass there falling from its
/// place in the wave, then removes the wave once no rock is left.
/// </summary>
public class SpawnRock : MonoBehaviour {
	private Transform mTransform;
	private int numStone;
	private int numSpawned;

	void Awake(){
		mTransform = transform;
		// The rocks stay hidden until their spawn time.
		for (int i=0;i<mTransform.childCount;i++) {
			if(mTransform.GetChild(i).GetComponent<Stone>()!=null){
				mTransform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	void Start(){
		for (int i=0;i<mTransform.childCount;i++) {
			Stone s = mTransform.GetChild(i).GetComponent<Stone>();
			if(s!=null){
				numStone++;
				StartCoroutine(Spawn(s));
			}
		}
	}

	void Update(){
		// A rock destroys itself when it is shot down or falls off the screen.
		if(numSpawned == numStone && GetComponentInChildren<Stone>() == null){
			Destroy(gameObject);
		}
	}

	IEnumerator Spawn(Stone s){
		Transform t = s.transform;
		// As CreateDataRock writes it: the time to fall from the wave's place down to y = 8.
		yield return new WaitForSeconds((t.localPosition.y-8)/s.speed);
		t.localPosition = new Vector3(t.localPosition.x,8,t.localPosition.z);
		s.gameObject.SetActive(true);
		numSpawned++;
	}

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
