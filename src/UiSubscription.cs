/*
 * Popup selling one of three subscription packs. Start picks the pack from
 * SubscriptionManager.showSubscription, which sets the visible panel, sku, pack id and fallback
 * price. It then fills the price label and wires the buttons. The static
 * ItemManager.isSubcriptionShow flag is raised while the popup exists and lowered on close or
 * destroy. closeAction, set through Show, runs after closing or after a successful purchase.
 */
using System;
using CrossAdPlugin;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiSubscription : SingletonPopup<UiSubscription>
{

	public string skuGolden;
	public string skuCrystal;
	public string skuLegendary;

	public GameObject Golden;
	public GameObject Crystal;
	public GameObject Legendary;

	public Button btnClose;
	public Button btnBuy;

	public Text priceSubscription;
	/// <summary>
	/// Replaced only when Show gets a non-null callback, so otherwise an earlier callback stays in
	/// place.
	/// </summary>
	public Action closeAction;

	private int idPack;
	private string sku;
	private string priceDefault;


	private void Start()
	{
		ItemManager.isSubcriptionShow = true;
		if (SubscriptionManager.showSubscription == ShowSubscription.GoldenSubscription)
		{
			InitGolden();

		}
		else if (SubscriptionManager.showSubscription == ShowSubscription.CrystalSubcription)
		{
			InitCrystal();
		}
		else if (SubscriptionManager.showSubscription == ShowSubscription.LegendarySubscription)
		{
			InitLegendary();
		}
		else if (SubscriptionManager.showSubscription == ShowSubscription.NONE)
		{
			Hide();
		}


		InitIapButton();

		btnClose.onClick.AddListener(() =>
		{
			ClickClose();
		});

	}
	
	public void ClickClose()
	{
		ItemManager.isSubcriptionShow = false;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Hide(() =>
		{
			if (closeAction != null)
			{
				closeAction();
			}
		});
	}


	private void OnDestroy()
	{
		ItemManager.isSubcriptionShow = false;
	}

	private void InitIapButton()
	{
		sku = sku;
		// Uses the store price when InAppManager returns one, otherwise the fallback set by the
		// Init method, such as "5$" for the golden pack.
		if (Singleton<InAppManager>.Instance.GetPrice(sku) == null)
		{
			priceSubscription.text = priceDefault;
		}
		else
		{
			priceSubscription.text = Singleton<InAppManager>.Instance.GetPrice(sku);
		}
		btnBuy.onClick.AddListener(ClickBuy);
		
	}


	private void InitGolden()
	{
		Golden.SetActive(true);
		sku = skuGolden;
		idPack = 1;
		priceDefault = "5$";
	}

	private void InitCrystal()
	{
		Crystal.SetActive(true);
		sku = skuCrystal;
		idPack = 2;
		priceDefault = "10$";
	}


	private void InitLegendary()
	{
		Legendary.SetActive(true);
		sku = skuLegendary;
		idPack = 3;
		priceDefault = "40$";
	}


	public void ClickBuy()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		// On success the popup hides, the Giftcontrol subscription button is hidden when
		// UIGameplay.instance is null, then closeAction runs. On failure it hides and shows a
		// payment-failed dialog without running closeAction.
		Singleton<InAppManager>.Instance.PurchaseProduct(sku, idPack, IapStatus.Subscription, (shop) =>
		{
			if (shop.success)
			{
				Hide(() =>
				{
					if (UIGameplay.instance == null)
					{
						Singleton<Giftcontrol>.Instance.btnSubscription.gameObject.SetActive(false);
					}

					if (closeAction != null)
					{
						closeAction();
					}
				});
			}
			else
			{
				Hide(() =>
				{
					SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
				});

			}

		});
	}

	public void Show(Action callback = null)
	{
		if (callback != null)
		{
			closeAction = callback;
		}
		Show(active: true);
	}
}
