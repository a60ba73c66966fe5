/*
 * Starter-pack offer popup. Start fills the normal and sale price labels of five packs from
 * InAppManager, falling back to the hardcoded price arrays when no store price is returned. Show
 * activates the chosen pack, shows its discount and wires the buy button. A successful purchase or
 * a close hides the popup and then runs closeAction. ItemManager.isStarterPackShow stays true from
 * Start until the popup closes or is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIRecommendStartpack : SingletonPopup<UIRecommendStartpack> {

	public List<int> listPercentSale;
	public Text txtSale;
	public Button btnClose;
	public Button btnBuy;
	public List<GameObject> listPack;
	public List<string> listSkuPack;
	public List<Text> listTxtSku;
	public List<Text> listTxtSkuSale;
	//Default
	public string[] priceDefault = new []{"0.99$","1.99$","4.99$","9.99$","19.99$"};

    //Sale
    public string[] priceSale = new[] { "4.99$", "9.99$", "14.99$", "24.99$", "49.99$" };
	public Action closeAction;
	void Start()
	{
		ItemManager.isStarterPackShow = true;
		btnClose.onClick.AddListener(delegate {
			ClickClose();
		});

		// Needs at least five entries in listSkuPack, listTxtSku, listTxtSkuSale and both price
		// arrays.
		for (int i = 0;i<5;i++){
			string tmp = listSkuPack[i];
			if (Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]) == null)
			{
				listTxtSku[i].text = priceDefault[i];
			}
			else
			{
				listTxtSku[i].text = Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]);
			}
			listSkuPack [i] = tmp;
			// The sale SKU is the normal SKU with "sale" appended; for example, "pack1" looks up
			// "pack1sale". It is used only for the price lookup, and the plain SKU is put back
			// before the loop moves on.
			listSkuPack [i]  += "sale";

			if (Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]) == null)
			{
				listTxtSkuSale[i].text = priceSale[i];
			}
			else
			{
				listTxtSkuSale[i].text = Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]);
			}
			listSkuPack [i] = tmp;
		}

	}

	void OnDestroy(){
		ItemManager.isStarterPackShow = false;
	}
	void ClickClose(){
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		ItemManager.isStarterPackShow = false;
		Hide (delegate {
			if(closeAction != null){
				closeAction();
			}
		});
	}

	public void Show(int numPack,System.Action callback = null){
		// A null callback keeps any earlier closeAction instead of clearing it.
		if (callback != null) {
			closeAction = callback;
		}
		// numPack is 1-based and indexes listPack, listPercentSale and listSkuPack.
		listPack[numPack-1].SetActive(true);
		txtSale.text = string.Format("-{0}%",listPercentSale[numPack-1]);
		btnBuy.onClick.AddListener (delegate {
			BuyPack(numPack+1,listSkuPack[numPack-1]);
		});
		ItemManager.Instance.SetShowStartPack();
		Show (true, false, false);
	}
  
	void BuyPack(int numPack,string sku){
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		InAppManager.Instance.PurchaseProduct(sku, numPack , IapStatus.StartPack, shop =>
			{
				if (shop.success)
				{
                    Hide(delegate {
                        if (closeAction != null)
                        {
                            closeAction();
                        }
                    });
				}
				else
				{
					SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
				}
			});

	}

}
