/*
 * Asks the player to confirm a purchase. Show stores the yes and no callbacks and displays the
 * item sprite and gold price. Each button plays a click, hides the popup and then runs its
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogBuyItem : SingletonPopup<UIDialogBuyItem>
{
	public Text txtGold;
	public Image imgItem;
	public List<Sprite> listSprItem;
	Action YesAction;
    Action NoAction;

	public void Show(int item,int gold,Action OnYesAction,Action OnNoAction = null)
	{
		YesAction = OnYesAction;
        NoAction = OnNoAction;
		// item indexes listSprItem, so it must be below that list's count.
		imgItem.sprite = listSprItem[item];
		imgItem.SetNativeSize ();
		txtGold.text = gold.ToString();
		this.Show ();
	}

	public void OnClickNo()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		Hide(()=>{
            if(NoAction !=null){
                NoAction();
            }
		});
	}

	public void OnClickYes()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		Hide(()=>{
			if(YesAction !=null){
				YesAction();
			}
		});
	}

}
