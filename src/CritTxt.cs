/*
 * Shows a pooled text with a leading "!", floats it one unit up over 0.7 seconds, then despawns
 * it.
 */
using UnityEngine;
using DG.Tweening;

public class CritTxt : MonoBehaviour {

	private Transform mTransform;
	
	void Awake(){
		mTransform=transform;
	}

	public void SetText(string txt){
		GetComponent<TextMesh>().text="!" + txt;
		mTransform.DOMoveY(mTransform.position.y+1f,0.7f).OnComplete(EndShow);
	}

	void EndShow(){
		PoolUtils.Despawn(mTransform, false);
	}
}
