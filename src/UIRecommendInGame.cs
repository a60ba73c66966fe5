/*
 * In-game panel that shows a recommended ship icon, chosen 1-based from listIcon, and loads the
 * "Upgrade" scene when tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIRecommendInGame : MonoBehaviour
{

	public GameObject panelRecommend;
	public Button btnRecommend;
	public Image iconRecommend;
	public List<Sprite> listIcon;

    void Start()
    {
		btnRecommend.onClick.AddListener(ClickRecommend);
    }

	public void ShowRecommend(int indexShip){
		panelRecommend.SetActive (true);
		// indexShip 1 selects listIcon[0].
		iconRecommend.sprite = listIcon [indexShip-1];
		iconRecommend.SetNativeSize ();
	}

	void ClickRecommend(){
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		WaitScene.Instance.LoadScene ("Upgrade");
	}
}
