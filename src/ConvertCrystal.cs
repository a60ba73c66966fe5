/*
 * A hover-scaled button that trades index crystals from the stored TotalCrystal count for index *
 * 1000 gold. If ship 8 is not unlocked, the trade waits for a confirm dialog. With too few
 * crystals, a dialog offers the crystal shop instead.
 */
using UnityEngine;

public class ConvertCrystal : MonoBehaviour {

	public SoundFollow sound;
	public int index;
	public TextMesh txtCoutCrystal;
	
	void Awake(){
		mTransform=transform;
	}
	private Transform mTransform;
	/// <summary>
	/// Refreshes the shown count each time the object becomes active.
	/// </summary>
	void OnEnable(){
		txtCoutCrystal.text="x"+PlayerPrefs.GetInt("TotalCrystal",0);
	}
	
	public void OnMouseEnter(){
		mTransform.localScale= Vector3.one+new Vector3(0.1f,0.1f,0.1f);
	}
	public void OnMouseExit(){
		mTransform.localScale= Vector3.one;
	}
	public void OnMouseUpAsButton(){
		if(sound!=null){
			sound.PlaySound();
		}
		mTransform.localScale= Vector3.one;
		// index is both the crystal cost and the gold multiplier, so index 5 spends 5 crystals for
		// 5000 gold.
		if(PlayerPrefs.GetInt("TotalCrystal",0)>=index){
			if(PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(8),0)==1){
				PlayerPrefs.SetInt("TotalCrystal",PlayerPrefs.GetInt("TotalCrystal",0)-index);
				txtCoutCrystal.text="x"+PlayerPrefs.GetInt("TotalCrystal",0);
				Singleton<GoldInapp>.Instance.UpdateGold(index*1000, CollectGold.WatchVideo);
			}else{
				SingletonPopup<DialogConfirm>.Instance.Show("Warning: Pirate King is not unlocked! Exchange?",()=>{
					PlayerPrefs.SetInt("TotalCrystal",PlayerPrefs.GetInt("TotalCrystal",0)-index);
					txtCoutCrystal.text="x"+PlayerPrefs.GetInt("TotalCrystal",0);
					Singleton<GoldInapp>.Instance.UpdateGold(index*1000, CollectGold.WatchVideo);
				},null);
			}	
		}else{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("msg_not_enough_crystal"), () =>
			{
				//show popup shop buy more crystal
				SingletonPopup<DialogInapp>.Instance.Show(3, true);
			}, null);
		}
	}
}
