/*
 * Popup that recommends upgrading the ship in ItemManager.shipRecommend. It shows the ship's icon
 * from a 1-based list and a name for values 4 to 10. Upgrading records where to return and loads
 * the "Upgrade" scene. Closing resets the recommendation after hiding and starts the campaign
 * through UICustomItem.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Firebase.Analytics;

public class UIRecommnedGun : SingletonPopup<UIRecommnedGun>
{
	public Button btnUpgrade;
	public Button btnClose;
	public Image iconShip;
	public Text txtName;
	public List<Sprite> listIconShip;
	public GameObject gun5;
    void Start()
    {
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
		btnUpgrade.onClick.AddListener (ClickUpgrade);
		btnClose.onClick.AddListener (ClickClose);
		iconShip.sprite = listIconShip [ItemManager.shipRecommend - 1];
		// Values outside 4 to 10 leave txtName unchanged. Only value 5 also shows the gun5 object.
		switch (ItemManager.shipRecommend) {
		case 4:
			txtName.text = "Thunder Blade";
			break;
		case 5:
			txtName.text = "Light Phantom";
			gun5.SetActive (true);
			break;
		case 6:
			txtName.text = "Sound Breaker";
			break;
		case 7:
			txtName.text = "Phantom Assassin";
			break;
		case 8:
			txtName.text = "Pirate King";
			break;
		case 9:
			txtName.text = "Terminator";
			break;
		case 10:
			txtName.text = "Legendary";
			break;
		}
    }
	public void Show(){
		base.Show(true, false, false);
	}
	void ClickUpgrade(){
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		ItemManager.isBackSelectLV = true;
		// Saves the current level scene before the scene load, so the level selection can be
		// returned to afterwards.
		ItemManager.levelShowRecommend = GameManager.levelScene;
        WaitScene.Instance.LoadScene("Upgrade");
		Hide (delegate {
			SingletonPopup<UICustomItem>.Instance.Hide();
		});
	}
	public void ClickClose(){	
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		Hide (delegate {
			ItemManager.shipRecommend = 0;
		});	
		// PlayCampaign is called directly, not inside the Hide callback that resets shipRecommend.
		SingletonPopup<UICustomItem>.Instance.PlayCampaign ();
	}

}
