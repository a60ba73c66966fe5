/*
 * Shows the boss name banner. Show enables the sprite, writes the name with a difficulty word and
 * slides the text to x=0 over two seconds. After four seconds EndShow hides the sprite and puts
 * the text back at the position saved in Start.
 */
using UnityEngine;
using DG.Tweening;

public class NameBossView : Singleton<NameBossView> {
	public TextMesh nameBoss;
	public string[] listName;
	Vector3 savePos;
	public int typeBossNow=0;
	public int levelBossNow=0;
	void Start(){
		savePos = nameBoss.transform.localPosition;
		GetComponent<SpriteRenderer>().enabled = false;
	}

	public void Show(int index,int type){
		typeBossNow = type;
		levelBossNow = index;
		GetComponent<SpriteRenderer>().enabled = true;
		string level = string.Empty;
		if(type == 1){
			level = "Easy";
		}else if(type == 2){
			level = "Medium";
		}else{
			level = "Hard";
		}
    // Values below 1 are treated as 1, so listName[0] is used; levelBossNow keeps the unclamped
    // value.
    if (index - 1 < 0)
    {
      index = 1;
    }
		if (GameContext.Instance.isTutorial) {
						nameBoss.text = "Soklo Guardian";
				} else {
						nameBoss.text = listName [index - 1] + " - " + level;
				}
		nameBoss.transform.DOLocalMoveX(0,2);
		Invoke("EndShow",4f);
	}

	void EndShow(){
		GetComponent<SpriteRenderer>().enabled = false;
		nameBoss.transform.localPosition = savePos;
	}
}
