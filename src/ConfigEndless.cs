/*
 * Applies an endless-mode level to a wave object. A SpawnEnemy or SpawnRock on the same object
 * takes the level itself; otherwise each child Enemy or Stone gets an HP bonus derived from the
 * level.
 */
using UnityEngine;

public class ConfigEndless : MonoBehaviour {

	private SpawnEnemy se;
	private SpawnRock sr;
	private Transform mTransform;
	void Awake(){
		mTransform = transform;
	}
	public void IsEndLess(int check){
		se= GetComponent<SpawnEnemy>();
		sr= GetComponent<SpawnRock>();
		if(se!=null){
			se.IsEndLess(check);
		}else if(sr!=null){
			sr.IsEndLess(check);
		}else{
			UpBonus(check);
		}
	}

	public void IsEndLess2(int check){
		se= GetComponent<SpawnEnemy>();
		sr= GetComponent<SpawnRock>();
		if(se!=null){
			se.IsEndLess2(check);
		}else if(sr!=null){
			sr.IsEndLess2(check);
		}else{
			UpBonus2(check);
		}
	}
	private void UpBonus(int lvl){ //for boss
		// Level 25 gives 10 + (1 * 3 - 5) = 8, and level 10 gives 10.
		int b= 10 + ((lvl/10-1)*3 - (lvl%10)); //+boss
		for (int i=0;i<mTransform.childCount;i++) {
			if(mTransform.GetChild(i).GetComponent<Enemy>()!=null){
				mTransform.GetChild(i).GetComponent<Enemy>().UpHp(b);
			}else if(mTransform.GetChild(i).GetComponent<Stone>()!=null){
				mTransform.GetChild(i).GetComponent<Stone>().UpHp(b);
			}
		}
	}

	//second boss
	private void UpBonus2(int lvl){ //for boss
		// Level 10 gives 8 - 4 = 4; levels below 4 give a negative value, for example 3 gives -6.
		int b= (lvl/4)*4 - 2*(lvl%4); //+ HalfBoss
		for (int i=0;i<mTransform.childCount;i++) {
			if(mTransform.GetChild(i).GetComponent<Enemy>()!=null){
				mTransform.GetChild(i).GetComponent<Enemy>().UpHp(b);
			}else if(mTransform.GetChild(i).GetComponent<Stone>()!=null){
				mTransform.GetChild(i).GetComponent<Stone>().UpHp(b);
			}
		}
	}
	
}
