/*
 * Moves this object back and forth with DOTween once its SpawnEnemy, if it has one, reports
 * startCheckEnd. After delayTime it eases to min. It then bounces between min and max on the
 * chosen axis, or wanders to random corners when both axes are set.
 */
using UnityEngine;
using DG.Tweening;

public class MoveWave : MonoBehaviour {
	public float min;
	public float max;
	public float delayTime;
	public float speed;
	public bool moveX;
	public bool moveY;
	private Transform mTransform;
	private SpawnEnemy spe;
	private bool checkMove;

	void Awake(){
		mTransform = transform;
	}

	void Start(){
		spe = GetComponent<SpawnEnemy>();
	}

	void Update(){
		if(spe == null || spe.startCheckEnd){
			// checkMove keeps the delayed Move from being scheduled more than once.
			if(!checkMove){
				checkMove = true;
				Invoke("Move",delayTime);
			}
		}
	}

	void Move(){
		if(moveX){
			mTransform.DOLocalMoveX(min,speed).OnComplete(StartMove).SetEase(Ease.Linear);
		}
		if(moveY){
			// When both axes move, only the X tween calls StartMove, so StartMove runs once.
			mTransform.DOLocalMoveY(min,speed).OnComplete(moveX ? null : (TweenCallback)StartMove).SetEase(Ease.Linear);
		}
	}

	void StartMove(){
		if(moveX && moveY){
			AllMove();
			return;
		}
		if(moveX){
			// Each leg takes speed*2 seconds; e.g. speed 1 gives a 1 s first move to min, then 2 s
			// per leg.
			mTransform.DOLocalMoveX(max,speed*2).SetLoops(1000,LoopType.Yoyo).SetEase(Ease.Linear);
		}
		if(moveY){
			mTransform.DOLocalMoveY(max,speed*2).SetLoops(1000,LoopType.Yoyo).SetEase(Ease.Linear);
		}
	}

	void AllMove(){
		// Random.Range with ints excludes the upper bound, so direction is 0 or 1; the X tween's
		// completion starts the next hop.
		int direction = Random.Range(0,2);
		mTransform.DOLocalMoveX(direction == 1 ? max : min,speed*2).OnComplete(AllMove).SetEase(Ease.Linear);
		int direction2 = Random.Range(0,2);
		mTransform.DOLocalMoveY(direction2 == 1 ? max : min,speed*2).SetEase(Ease.Linear);
	}
}
