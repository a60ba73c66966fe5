using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns the wave's Enemy children, each after its EnemyFly start delay, then removes the wave once
/// every enemy is dead, so LevelManager starts the next one.
/// </summary>
public class SpawnEnemy : MonoBehaviour {
	public static int count;
	public bool isTournament;
	public bool startCheckEnd;
	private Transform mTransform;
	private int hpTournament;
	private int numEnemy;
	private int numSpawned;

	void Awake(){
		mTransform = transform;
		// The enemies stay hidden until their spawn time.
		for (int i=0;i<mTransform.childCount;i++) {
			if(mTransform.GetChild(i).GetComponent<Enemy>()!=null){
				mTransform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	void Start(){
		// A boss counts itself and leaves without taking itself off, so each wave starts from 0.
		count = 0;
		for (int i=0;i<mTransform.childCount;i++) {
			Enemy e = mTransform.GetChild(i).GetComponent<Enemy>();
			if(e!=null){
				numEnemy++;
				StartCoroutine(Spawn(e));
			}
		}
	}

	void Update(){
		// Dead enemies go back to the pool and take themselves off count in Enemy.Des.
		if(startCheckEnd && count <= 0){
			Destroy(gameObject);
		}
	}

	IEnumerator Spawn(Enemy e){
		EnemyFly fly = e.GetComponent<EnemyFly>();
		if(fly != null){
			yield return new WaitForSeconds(fly.delayTimeStart);
		}
		if(isTournament){
			e.hp = hpTournament;
		}
		e.gameObject.SetActive(true);
		// Enemies with a BossMove count themselves in Enemy.Start.
		if(e.GetComponent<BossMove>() == null){
			count++;
		}
		if(fly != null){
			// Firing waits until the path is flown.
			e.StartNew(fly.durationMove);
			fly.StartFly(fly.paths,fly.loopPath,fly.isCuver,fly.durationMove,fly.hitTofly,fly.durationHit,fly.jumpToChar,
				fly.delayJump,fly.moveToChar,fly.durationMoveToChar,fly.newType,fly.delayTimeStart,fly.flyEndless,fly.delayFlyEndless);
		}else{
			e.StartNew(0);
		}
		numSpawned++;
		// The wave may move and end only once all its enemies are out.
		if(numSpawned == numEnemy){
			startCheckEnd = true;
		}
	}

	/// <summary>
	/// Tournament waves give every enemy the same hp when it spawns.
	/// </summary>
	public void ForceChangeHP(int hp){
		hpTournament = hp;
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
			if(transform.GetChild(i).GetComponent<Enemy>()!=null){
				transform.GetChild(i).GetComponent<Enemy>().UpHp(b);
			}
		}
	}
}
