/*
 * Shows the result of a spin. Show activates the panel, picks the sprite at index in listGift,
 * sets the message and spins the light one full turn over three seconds. When the turn ends, End
 * hides this object and re-enables SpinController's spin button. ShowFailed sets the same sprite
 * and text but hides the light and starts no tween, so End is never reached from it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GiftSpinController : MonoBehaviour
{
	public List<Sprite> listGift;
	public Image imgItemGift;
	public Text txtGift;
	public Transform lightTrans;
	public GameObject content;
	public GameObject headLaserGun;
	public void Show(int index, string messs)
	{
		this.content.SetActive(true);
		this.lightTrans.gameObject.SetActive(true);
		this.imgItemGift.sprite = this.listGift[index];
		this.imgItemGift.SetNativeSize();
		this.txtGift.text = messs;
		this.lightTrans.DOLocalRotate(new Vector3(0f, 0f, -360f), 3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.End));
	}
	public void ShowFailed(int index, string messs)
	{
		this.lightTrans.gameObject.SetActive(false);
		this.txtGift.text = messs;
		this.imgItemGift.sprite = this.listGift[index];
		this.imgItemGift.SetNativeSize();
	}
	private void End()
	{
		base.gameObject.SetActive(false);
		SingletonPopup<SpinController>.Instance.btnSpin.gameObject.SetActive(true);
	}
}
