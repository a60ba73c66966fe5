/*
 * Sets up Unity IAP with the configured SKUs, answers store price and metadata queries, and grants
 * in-game rewards when a purchase completes. PurchaseProduct stores the SKU, reward code, status
 * and caller callback in fields, starts payment through Adunion4Unity and registers
 * OnPurchaseSuccess, which runs ProcessPurchase. ProcessPurchase reads those same fields, so a
 * second PurchaseProduct before the first completes replaces them. ProcessPurchase grants rewards
 * through AddItem, which chooses by iapStatus and the coin code, then updates VIP points and
 * level, hides any open offer popup and invokes the callback. The store controller and extension
 * provider are static and are set only by OnInitialized; until then the price getters return
 * fallback values.
 */
using System;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;
using AdUnionPlugin;

/// <summary>
/// Implements IStoreListener, so Unity IAP reports initialization, purchases and failures back to
/// this instance.
/// </summary>
public class InAppManager : global::Singleton<InAppManager>, global::UnityEngine.Purchasing.IStoreListener
{
	private bool _isInitialized;

	/// <summary>
	/// VIP points per SKU, matched by position with skuListAndroid; ProcessPurchase reads
	/// valueVip[i] for the index i whose SKU equals purchaseId, so that index must exist here too.
	/// </summary>
	public int[] valueVip;

	/// <summary>
	/// Point thresholds scanned in order: the VIP level set is the index of the first entry the
	/// total is still below, e.g. entries {100, 500, ...} and 250 points give level 1.
	/// </summary>
	public int[] _pointVipMax;

	/// <summary>
	/// Set by each PurchaseProduct; VIP handling, popups and reporting in ProcessPurchase and
	/// OnPurchaseFailed happen only when it is non-null, while AddItem rewards are granted either
	/// way.
	/// </summary>
	private global::System.Action<global::PurchaseCallBack> inAppCallback;

	/// <summary>
	/// Passed to the Google Play configuration as its public key in Start.
	/// </summary>
	public string lincenseKey;

	/// <summary>
	/// Product ids registered in Start; positions matter, because RestoreProduct checks fixed
	/// indices and valueVip is matched by index.
	/// </summary>
	public global::System.Collections.Generic.List<string> skuListAndroid;

	/// <summary>
	/// Static, so every instance shares the store state written by OnInitialized.
	/// </summary>
	private static global::UnityEngine.Purchasing.IStoreController m_StoreController;

	private static global::UnityEngine.Purchasing.IExtensionProvider m_StoreExtensionProvider;

	private global::UnityEngine.Purchasing.ProductMetadata m_ProductMetadata;

	/// <summary>
	/// Reward code from the last PurchaseProduct rather than always an amount: AddItem reads it as
	/// a pack code, a gold amount, a spaceship type or a SubscriptionState, depending on iapStatus.
	/// </summary>
	private int coin;

	private global::IapStatus iapStatus;

	/// <summary>
	/// Set by RestorePurchases; the next ProcessPurchase that has a callback skips VIP points and
	/// clears it.
	/// </summary>
	private bool isClickRestore;

	/// <summary>
	/// Holds the result of the last ProcessPurchase run through OnPurchaseSuccess.
	/// </summary>
	public global::UnityEngine.Purchasing.PurchaseProcessingResult purchaseResult;

	public string purchaseId;

	private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

	private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

	private void OnEnable()
	{
		if (this.IsInitialized())
		{
			return;
		}
	}

	/// <summary>
	/// True only after OnInitialized has stored both the controller and the extension provider.
	/// </summary>
	private bool IsInitialized()
	{
		return global::InAppManager.m_StoreController != null && global::InAppManager.m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Builds the store configuration and starts initialization, which finishes later in
	/// OnInitialized or OnInitializeFailed.
	/// </summary>
	private void Start()
	{
		global::UnityEngine.Purchasing.ConfigurationBuilder configurationBuilder = global::UnityEngine.Purchasing.ConfigurationBuilder.Instance(global::UnityEngine.Purchasing.StandardPurchasingModule.Instance(), new global::UnityEngine.Purchasing.Extension.IPurchasingModule[0]);
		configurationBuilder.Configure<global::UnityEngine.Purchasing.IMicrosoftConfiguration>().useMockBillingSystem = true;
		global::UnityEngine.Purchasing.IGooglePlayConfiguration googlePlayConfiguration = configurationBuilder.Configure<global::UnityEngine.Purchasing.IGooglePlayConfiguration>();
		googlePlayConfiguration.SetPublicKey(this.lincenseKey);
		// Each SKU is added as Consumable, using the same id on every store.
		for (int i = 0; i < this.skuListAndroid.Count; i++)
		{
			configurationBuilder.AddProduct(this.skuListAndroid[i], global::UnityEngine.Purchasing.ProductType.Consumable);
		}
		global::UnityEngine.Purchasing.UnityPurchasing.Initialize(this, configurationBuilder);
	}

	/// <summary>
	/// Restores only on iPhone and macOS players, through Apple transaction restore; other
	/// platforms show the failure dialog. isClickRestore is set before any check.
	/// </summary>
	public void RestorePurchases()
	{
		this.isClickRestore = true;
		global::BPDebug.LogMessage("RestorePurchases Click ...", false);
		if (!this.IsInitialized())
		{
			global::BPDebug.LogMessage("RestorePurchases FAIL. Not initialized.", false);
			return;
		}
		if (global::UnityEngine.Application.platform == global::UnityEngine.RuntimePlatform.IPhonePlayer || global::UnityEngine.Application.platform == global::UnityEngine.RuntimePlatform.OSXPlayer)
		{
			global::BPDebug.LogMessage("RestorePurchases started ...", false);
			global::UnityEngine.Purchasing.IAppleExtensions extension = global::InAppManager.m_StoreExtensionProvider.GetExtension<global::UnityEngine.Purchasing.IAppleExtensions>();
			// Runs when the store finishes. On success each product holding a receipt is
			// re-granted through RestoreProduct, and the success dialog is shown once for each
			// such product.
			extension.RestoreTransactions(delegate(bool result)
			{
				if (result)
				{
					Product[] products = global::InAppManager.m_StoreController.products.all;
					for (int i = 0; i < products.Length; i++)
					{
						if (products[i].hasReceipt)
						{
							global::BPDebug.LogMessage("Receipt " + products[i].receipt, false);
							this.RestoreProduct(products[i].definition.id);
							global::SingletonPopup<DialogConfirm>.Instance.Show(global::TSingleton<global::Localization.LocalizationManager>.Instance.GetLocalizedValue(global::LocalizationKey.txt_restore_purchase_success), null, null);
						}
					}
				}
				// Logged whether or not the restore succeeded.
				global::BPDebug.LogMessage("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.", false);
			});
		}
		else
		{
			global::SingletonPopup<DialogConfirm>.Instance.Show(global::TSingleton<global::Localization.LocalizationManager>.Instance.GetLocalizedValue(global::LocalizationKey.txt_restore_purchase_failded), null, null);
			global::BPDebug.LogMessage("RestorePurchases FAIL. Not supported on this platform. Current = " + global::UnityEngine.Application.platform, false);
		}
	}

	/// <summary>
	/// Ordinal, case-sensitive comparison with the SKU at a fixed position; the index must lie
	/// within skuListAndroid, or the list indexer throws.
	/// </summary>
	private bool IsSku(string productId, int index)
	{
		return string.Equals(productId, this.skuListAndroid[index], StringComparison.Ordinal);
	}

	/// <summary>
	/// Maps restored SKUs, by list position, to persistent PlayerPrefs flags; only the first
	/// matching branch applies, and positions not listed restore nothing. Keys come from
	/// UpgradeWP.GetSpaceShipPrefs, not this class's GetSpaceShipPrefs.
	/// </summary>
	private void RestoreProduct(string productId)
	{
		if (this.IsSku(productId, 7))
		{
			PlayerPrefs.SetInt("RemoveAdsNew", 1);
		}
		else if (this.IsSku(productId, 30) || this.IsSku(productId, 37))
		{
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(4), 1);
		}
		else if (this.IsSku(productId, 3) || this.IsSku(productId, 42))
		{
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(5), 1);
		}
		else if (this.IsSku(productId, 40) || this.IsSku(productId, 51))
		{
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(6), 1);
		}
		else if (this.IsSku(productId, 21) || this.IsSku(productId, 5))
		{
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(7), 1);
		}
		else if (this.IsSku(productId, 6) || this.IsSku(productId, 11))
		{
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(8), 1);
		}
		else if (this.IsSku(productId, 63) || this.IsSku(productId, 64))
		{
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(9), 1);
		}
		else if (this.IsSku(productId, 0) || this.IsSku(productId, 9))
		{
			PlayerPrefs.SetInt("x2Gold", 1);
		}
		else if (this.IsSku(productId, 67) || this.IsSku(productId, 68))
		{
			// Positions 67 and 68 grant both spaceship 8 and spaceship 9 flags.
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(8), 1);
			PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(9), 1);
		}
	}

	/// <summary>
	/// Payment goes through Adunion4Unity, not the Unity IAP controller; the fields assigned here
	/// are exactly what ProcessPurchase and AddItem read when completion arrives.
	/// </summary>
	public void PurchaseProduct(string sku, int mCoin, global::IapStatus miapStatus, global::System.Action<global::PurchaseCallBack> callback)
	{
		global::UnityEngine.Debug.Log("+++ PurchaseProduct(String, Int32, IapStatus, Action<PurchaseCallBack>) : Void");
		purchaseId = sku;
		iapStatus = miapStatus;
		coin = mCoin;
		inAppCallback = callback;
		Adunion4Unity.Instance.Pay(sku);
		// Completion is reported through OnPurchaseSuccess, which passes control to
		// ProcessPurchase.
		AdPayCallback.Instance.SetCallback(OnPurchaseSuccess);
	}

	/// <summary>
	/// Stores the controller and extensions in the static fields that IsInitialized and the price
	/// getters check.
	/// </summary>
	public void OnInitialized(global::UnityEngine.Purchasing.IStoreController controller, global::UnityEngine.Purchasing.IExtensionProvider extensions)
	{
		global::BPDebug.LogMessage("OnInitialized: PASS", false);
		global::InAppManager.m_StoreController = controller;
		global::InAppManager.m_StoreExtensionProvider = extensions;
	}

	/// <summary>
	/// Only logs; IsInitialized stays false, so restore is refused and the getters keep returning
	/// their fallbacks.
	/// </summary>
	public void OnInitializeFailed(global::UnityEngine.Purchasing.InitializationFailureReason error)
	{
		global::BPDebug.LogMessage("OnInitializeFailed InitializationFailureReason:" + error, false);
	}

	/// <summary>
	/// The purchase argument is never read; all data comes from fields set by PurchaseProduct,
	/// which is why OnPurchaseSuccess can pass null. Rewards are granted first, and the method
	/// returns Complete on every path.
	/// </summary>
	public global::UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(global::UnityEngine.Purchasing.PurchaseEventArgs purchase)
	{
		this.AddItem(this.coin);
		if (this.inAppCallback != null)
		{
			// Read before SetVip so that a level change can be detected afterwards.
			int oldVip = PlayerPrefs.GetInt("Vip", 0);
			int vipPointTake = 0;
			if (!this.isClickRestore)
			{
				int pointVip = PlayerPrefs.GetInt("PointVip", 0);
				// The loop does not break: a SKU listed twice adds points for each match, and
				// vipPointTake keeps the last value. With no match both stay unchanged.
				for (int i = 0; i < this.skuListAndroid.Count; i++)
				{
					if (this.skuListAndroid[i] == this.purchaseId)
					{
						pointVip += this.valueVip[i];
						vipPointTake = this.valueVip[i];
					}
				}
				PlayerPrefs.SetInt("PointVip", pointVip);
				// Sets the level to the first index whose threshold exceeds the total. Level 10 is
				// set only when the scan reaches index 9 without finding one, so that case needs
				// at least ten thresholds.
				for (int j = 0; j < this._pointVipMax.Length; j++)
				{
					if (pointVip < this._pointVipMax[j])
					{
						Singleton<global::ItemManager>.Instance.SetVip(j);
						break;
					}
					if (j == 9)
					{
						Singleton<global::ItemManager>.Instance.SetVip(10);
					}
				}
				// Compared with the value read before SetVip; an analytics event named VIP- plus
				// the new level is sent only when the two differ.
				int newVip = PlayerPrefs.GetInt("Vip", 0);
				if (newVip != oldVip)
				{
					FirebaseAnalytics.LogEvent("VIP-" + newVip, string.Empty, 1);
				}
			}
			else
			{
				// Restore path: the flag is cleared, and vipPointTake stays 0 for the callback and
				// the dialog.
				this.isClickRestore = false;
			}
			PurchaseCallBack purchaseCallBack = new PurchaseCallBack();
			purchaseCallBack.success = true;
			purchaseCallBack.vipPoint = vipPointTake;
			// Deferred so that it can run after an offer popup has been hidden.
			Action showVipDialog = delegate
			{
				SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<global::Localization.LocalizationManager>.Instance.GetLocalizedValue(global::LocalizationKey.title_you_got_vip, vipPointTake, null), null, null);
			};
			// At most one open offer popup is hidden, checked in this order, with the dialog
			// passed to Hide; if none is open the dialog is shown at once.
			if (global::ItemManager.isStarterPackShow)
			{
				SingletonPopup<UIRecommendStartpack>.Instance.Hide(showVipDialog);
			}
			else if (global::ItemManager.isSaleInappShow)
			{
				SingletonPopup<global::DialogSaleItem>.Instance.Hide(showVipDialog);
			}
			else if (global::ItemManager.isSubcriptionShow)
			{
				SingletonPopup<UiSubscription>.Instance.Hide(showVipDialog);
			}
			else if (global::ItemManager.isBestSaleShow)
			{
				SingletonPopup<global::UIBestSale>.Instance.Hide(showVipDialog);
			}
			else
			{
				showVipDialog();
			}
			// The caller gets success and the VIP points taken after the dialog has been shown or
			// scheduled.
			this.inAppCallback(purchaseCallBack);
		}
		return global::UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Sends a purchase event with quantity fixed at 1; revenue comes from decimal.ToString, which
	/// formats with the current culture.
	/// </summary>
	public void TrackAppflyerPurchase(string purchaseId, decimal cost, string currency)
	{
		global::System.Collections.Generic.Dictionary<string, string> dictionary = new global::System.Collections.Generic.Dictionary<string, string>();
		dictionary.Add("af_revenue", cost.ToString());
		dictionary.Add("af_content_id", purchaseId);
		dictionary.Add("af_currency", currency);
		dictionary.Add("af_quantity", "1");
		global::AppsFlyer.trackRichEvent("af_purchase", dictionary);
	}

	/// <summary>
	/// Returns null before initialization or when the store has no product with that id.
	/// </summary>
	public string GetPrice(string sku)
	{
		if (global::InAppManager.m_StoreController == null)
		{
			return null;
		}
		global::UnityEngine.Purchasing.Product product = global::InAppManager.m_StoreController.products.WithID(sku);
		if (product != null)
		{
			string localizedPriceString = product.metadata.localizedPriceString;
			return localizedPriceString;
		}
		return null;
	}

	/// <summary>
	/// Returns 0 when there is no store or no product; the decimal price is narrowed to float.
	/// </summary>
	public float GetPriceValue(string sku)
	{
		if (global::InAppManager.m_StoreController == null)
		{
			return 0f;
		}
		global::UnityEngine.Purchasing.Product product = global::InAppManager.m_StoreController.products.WithID(sku);
		if (product != null)
		{
			decimal localizedPrice = product.metadata.localizedPrice;
			return (float)localizedPrice;
		}
		return 0f;
	}

	/// <summary>
	/// Returns the sentinel text "UnKnow" when there is no store or no product.
	/// </summary>
	public string GetDescription(string sku)
	{
		if (global::InAppManager.m_StoreController == null)
		{
			return "UnKnow";
		}
		global::UnityEngine.Purchasing.Product product = global::InAppManager.m_StoreController.products.WithID(sku);
		if (product != null)
		{
			global::BPDebug.LogMessage("CurrentCode........." + product.metadata.isoCurrencyCode, false);
			return product.metadata.localizedDescription;
		}
		global::BPDebug.LogMessage("Product NUll null.........", false);
		return "UnKnow";
	}

	/// <summary>
	/// Falls back to "USD" when there is no store or no product.
	/// </summary>
	public string GetCurrencyCode(string sku)
	{
		if (global::InAppManager.m_StoreController == null)
		{
			return "USD";
		}
		global::UnityEngine.Purchasing.Product product = global::InAppManager.m_StoreController.products.WithID(sku);
		if (product != null)
		{
			global::BPDebug.LogMessage("CurrentCode........." + product.metadata.isoCurrencyCode, false);
			return product.metadata.isoCurrencyCode;
		}
		global::BPDebug.LogMessage("Product NUll null.........", false);
		return "USD";
	}

	/// <summary>
	/// Reports failure only when a callback is registered; the stored purchase fields are left
	/// unchanged.
	/// </summary>
	public void OnPurchaseFailed(global::UnityEngine.Purchasing.Product product, global::UnityEngine.Purchasing.PurchaseFailureReason failureReason)
	{
		global::BPDebug.LogMessage(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason), false);
		if (this.inAppCallback != null)
		{
			PurchaseCallBack purchaseCallBack = new PurchaseCallBack();
			purchaseCallBack.success = false;
			this.inAppCallback(purchaseCallBack);
		}
	}

	/// <summary>
	/// The coin code means something different for each iapStatus. BuyItem uses small codes for
	/// packs and bundles, 31–36 for crystal packs, 50–54 for event coins, and pays any other value
	/// as gold. SaleItem, StartPack and BestSale use pack codes and grant nothing for unmatched
	/// codes. UnLock treats coin as a spaceship type, and Subscription casts it to
	/// SubscriptionState.
	/// </summary>
	private void AddItem(int coin)
	{
		if (iapStatus == IapStatus.BuyItem)
		{
			switch (coin)
			{
			case 1:
				AddPower(10);
				ShowReward(new int[] { 3 }, new int[] { 10 });
				break;
			case 2:
				AddSuper(10);
				ShowReward(new int[] { 4 }, new int[] { 10 });
				break;
			case 3:
				AddLife(10);
				ShowReward(new int[] { 6 }, new int[] { 10 });
				break;
			case 4:
				AddBoom(10);
				ShowReward(new int[] { 7 }, new int[] { 10 });
				break;
			case 5:
				AddShield(10);
				ShowReward(new int[] { 5 }, new int[] { 10 });
				break;
			case 6:
				GrantSpaceshipsPack();
				break;
			case 7:
				GrantItemsPack();
				break;
			case 8:
				GrantSpaceship7Pack();
				break;
			case 9:
				GrantSmallItemsPack();
				break;
			case 10:
				GrantSpaceshipCardsPack();
				break;
			case 11:
				GrantSpaceship6Pack();
				break;
			case 12:
				UnlockAndShow(4, 17);
				break;
			case 13:
				UnlockAndShow(5, 18);
				break;
			case 14:
				UnlockAndShow(6, 19);
				break;
			case 15:
				UnlockAndShow(7, 20);
				break;
			// Listing 16 here, like 100 below, keeps these codes out of default, where they would
			// be paid out as a gold amount.
			case 16:
				break;
			case 17:
				// Marks the start pack as bought, alongside its gold, items and cards.
				PlayerPrefs.SetInt("BuyStartPack", 1);
				AddGold(3000);
				AddBoom(1);
				AddShield(1);
				AddSpaceshipCards(5, 1);
				AddSpaceshipCards(4, 1);
				ShowReward(new int[] { 1, 7, 5, 10, 11 }, new int[] { 3000, 1, 1, 1, 1 });
				break;
			case 18:
				GrantSpaceship8And9CardsPack();
				break;
			case 20:
				PlayerPrefs.SetInt("RemoveAdsNew", 1);
				AddGold(2000);
				ShowReward(new int[] { 1 }, new int[] { 2000 });
				break;
			case 21:
				AddGold(200000);
				UnlockSpaceship(8);
				UnlockSpaceship(9);
				ShowReward(new int[] { 1, 21, 22 }, new int[] { 200000, 0, 0 });
				break;
			case 22:
				AddGold(200000);
				AddCrystal(400);
				AddLife(50);
				ShowReward(new int[] { 1, 2, 6 }, new int[] { 200000, 400, 50 });
				break;
			case 23:
				PlayerPrefs.SetInt("x2Gold", 1);
				break;
			case 24:
				GrantChestsPack();
				break;
			case 31:
				AddCrystalPack(2);
				break;
			case 32:
				AddCrystalPack(10);
				break;
			case 33:
				AddCrystalPack(20);
				break;
			case 34:
				AddCrystalPack(50);
				break;
			case 35:
				AddCrystalPack(120);
				break;
			case 36:
				AddCrystalPack(400);
				break;
			case 50:
				AddEventCoin(200);
				break;
			case 51:
				AddEventCoin(1000);
				break;
			case 52:
				AddEventCoin(2000);
				break;
			case 53:
				AddEventCoin(5000);
				break;
			case 54:
				AddEventCoin(12000);
				break;
			case 100:
				break;
			default:
				// Tries each doubled gold pack in turn. E.g. coin 7000 with x2Inapp2 set grants
				// 14000 and clears the flag; with the flag unset, or for an amount not in the
				// list, plain coin gold is granted.
				if (!TryAddDoubleGold(coin, 2000, "x2Inapp1") && !TryAddDoubleGold(coin, 7000, "x2Inapp2") && !TryAddDoubleGold(coin, 13000, "x2Inapp3") && !TryAddDoubleGold(coin, 30000, "x2Inapp4") && !TryAddDoubleGold(coin, 70000, "x2Inapp5") && !TryAddDoubleGold(coin, 200000, "x2Inapp6"))
				{
					AddGold(coin);
					UIRewardAll.instance.ShowGold(coin);
				}
				break;
			}
		}
		else if (iapStatus == IapStatus.SaleItem)
		{
			switch (coin)
			{
			case 0:
				GrantSpaceshipsPack();
				break;
			case 1:
				GrantItemsPack();
				break;
			case 2:
				GrantSpaceship7Pack();
				break;
			case 3:
				GrantSmallItemsPack();
				break;
			case 4:
				GrantSpaceshipCardsPack();
				break;
			case 5:
				GrantSpaceship6Pack();
				break;
			case 6:
				UnlockAndShow(4, 17);
				break;
			case 7:
				UnlockAndShow(5, 18);
				break;
			case 8:
				UnlockAndShow(6, 19);
				break;
			case 9:
				UnlockAndShow(7, 20);
				break;
			case 10:
				PlayerPrefs.SetInt("x2Gold", 1);
				SalePackRecommender.SetBuyDoubleGoldState();
				break;
			case 11:
				// Arms the one-time doubling for all six gold packs that TryAddDoubleGold
				// consumes.
				PlayerPrefs.SetInt("x2Inapp1", 1);
				PlayerPrefs.SetInt("x2Inapp2", 1);
				PlayerPrefs.SetInt("x2Inapp3", 1);
				PlayerPrefs.SetInt("x2Inapp4", 1);
				PlayerPrefs.SetInt("x2Inapp5", 1);
				PlayerPrefs.SetInt("x2Inapp6", 1);
				break;
			case 12:
				GrantSpaceship8And9CardsPack();
				break;
			case 13:
				// Read by AddCrystalPack on each crystal pack; nothing in this class clears it.
				PlayerPrefs.SetInt("x2Crystal", 1);
				break;
			case 14:
				UnlockAndShow(8, 21);
				break;
			case 15:
				AddGold(100000);
				UnlockSpaceship(8);
				UnlockSpaceship(9);
				ShowReward(new int[] { 1, 21, 22 }, new int[] { 100000, 0, 0 });
				break;
			case 16:
				AddGold(250000);
				AddCrystal(500);
				AddLife(50);
				ShowReward(new int[] { 1, 2, 6 }, new int[] { 250000, 500, 50 });
				break;
			case 17:
				UnlockAndShow(9, 22);
				break;
			case 18:
				GrantChestsPack();
				break;
			}
		}
		else if (iapStatus == IapStatus.StartPack)
		{
			switch (coin)
			{
			case 1:
				AddPower(1);
				AddSuper(1);
				AddLife(1);
				AddGold(1000);
				AddCrystal(1);
				// Records each start pack bought under its own key, e.g. StartPack3 for code 3.
				PlayerPrefs.SetInt("StartPack" + coin, 1);
				ShowReward(new int[] { 3, 4, 6, 1, 2 }, new int[] { 1, 1, 1, 1000, 1 });
				break;
			case 2:
				AddSpaceshipCards(4, 1);
				AddSpaceshipCards(5, 1);
				AddBoom(1);
				AddShield(1);
				AddGold(3000);
				PlayerPrefs.SetInt("StartPack" + coin, 1);
				ShowReward(new int[] { 10, 11, 7, 5, 1 }, new int[] { 1, 1, 1, 1, 3000 });
				break;
			case 3:
				AddGold(5000);
				AddCrystal(5);
				AddSpaceshipCards(6, 2);
				AddSpaceshipCards(7, 2);
				PlayerPrefs.SetInt("StartPack" + coin, 1);
				ShowReward(new int[] { 1, 2, 12, 13 }, new int[] { 5000, 5, 2, 2 });
				break;
			case 4:
				AddSpaceshipCards(5, 10);
				UnlockSpaceship(5);
				// Raises the level to at least 1 and never lowers a higher stored value.
				if (PlayerPrefs.GetInt("CardDamage", 0) < 1)
				{
					PlayerPrefs.SetInt("CardDamage", 1);
				}
				PlayerPrefs.SetInt("StartPack" + coin, 1);
				ShowReward(new int[] { 11, 18, 27 }, new int[] { 10, 0, 0 });
				break;
			case 5:
				AddSpaceshipCards(6, 10);
				UnlockSpaceship(6);
				if (PlayerPrefs.GetInt("CardPower", 0) < 1)
				{
					PlayerPrefs.SetInt("CardPower", 1);
				}
				PlayerPrefs.SetInt("StartPack" + coin, 1);
				ShowReward(new int[] { 12, 19, 28 }, new int[] { 10, 0, 0 });
				break;
			case 6:
				Singleton<global::ItemManager>.Instance.AddNormalChest(10, CollectChest.IAP);
				Singleton<global::ItemManager>.Instance.AddEpicChest(5, CollectChest.IAP);
				AddGold(50000);
				AddCrystal(50);
				PlayerPrefs.SetInt("StartPack" + coin, 1);
				ShowReward(new int[] { 24, 25, 1, 2 }, new int[] { 10, 5, 50000, 50 });
				break;
			}
		}
		else if (iapStatus == IapStatus.BestSale)
		{
			switch (coin)
			{
			case 1:
				AddCrystal(400);
				UIRewardAll.instance.ShowCrystal(400);
				break;
			case 2:
				UnlockAndShow(9, 22);
				break;
			}
		}
		else if (iapStatus == IapStatus.UnLock)
		{
			// Uses this class's GetSpaceShipPrefs, which gives type 9 a different key.
			PlayerPrefs.SetInt(GetSpaceShipPrefs(coin), 1);
			Singleton<IconPickUpgrade>.Instance.SetNotiSpaceship();
			Singleton<IconPickUpgrade>.Instance.ShowFxUnlock();
		}
		else if (iapStatus == IapStatus.Subscription)
		{
			// The code value is cast straight to SubscriptionState.
			Singleton<SubscriptionManager>.Instance.GetSubscription((SubscriptionState)coin);
		}
	}

	/// <summary>
	/// Shows items with amounts at the same positions; the two arrays are paired by index.
	/// </summary>
	private static void ShowReward(int[] items, int[] amounts)
	{
		UIRewardAll.instance.ShowItem(items, amounts, false, 0, null, 0);
	}

	private static void UnlockSpaceship(int typeSpaceship)
	{
		PlayerPrefs.SetInt(global::UpgradeWP.GetSpaceShipPrefs(typeSpaceship), 1);
	}

	private static void UnlockAndShow(int typeSpaceship, int itemId)
	{
		UnlockSpaceship(typeSpaceship);
		// new int[1] pairs the item with an amount of 0.
		ShowReward(new int[] { itemId }, new int[1]);
	}

	private static void AddSpaceshipCards(int typeSpaceship, int amount)
	{
		string key = "NumSpaceship" + typeSpaceship;
		// Read-modify-write on a per-type counter that starts from 0 when the key is absent.
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
	}

	private static void AddPower(int amount)
	{
		// Static counter first, then the ItemManager refresh, as in each of the Add helpers below.
		global::ItemManager.numPower += amount;
		Singleton<global::ItemManager>.Instance.UpdateNumPower(false);
	}

	private static void AddSuper(int amount)
	{
		global::ItemManager.numSuper += amount;
		Singleton<global::ItemManager>.Instance.UpdateNumSuper(false);
	}

	private static void AddLife(int amount)
	{
		global::ItemManager.numLife += amount;
		Singleton<global::ItemManager>.Instance.UpdateNumLife(false);
	}

	private static void AddBoom(int amount)
	{
		global::ItemManager.numBoom += amount;
		Singleton<global::ItemManager>.Instance.UpdateNumBoom(false);
	}

	private static void AddShield(int amount)
	{
		global::ItemManager.numShield += amount;
		Singleton<global::ItemManager>.Instance.UpdateNumShield(false);
	}

	private static void AddGold(int amount)
	{
		Singleton<GoldInapp>.Instance.UpdateGold(amount, CollectGold.IAP);
	}

	private static void AddCrystal(int amount)
	{
		Singleton<GoldInapp>.Instance.UpdateCrystal(amount, CollectCrystal.IAP);
	}

	/// <summary>
	/// E.g. 120 with x2Crystal set grants and shows 240. Unlike gold doubling, the flag is not
	/// cleared.
	/// </summary>
	private static void AddCrystalPack(int amount)
	{
		int multiplier = 1;
		if (PlayerPrefs.GetInt("x2Crystal", 0) == 1)
		{
			AddCrystal(amount * 2);
			multiplier = 2;
		}
		else
		{
			AddCrystal(amount);
		}
		UIRewardAll.instance.ShowCrystal(amount * multiplier);
	}

	private static void AddEventCoin(int amount)
	{
		Singleton<Manager>.Instance.UpdateEventCoin(amount);
		ShowReward(new int[] { 26 }, new int[] { amount });
	}

	/// <summary>
	/// Matches only an exact pack amount whose flag equals 1; clearing the flag limits the doubling
	/// to one use per arming.
	/// </summary>
	private static bool TryAddDoubleGold(int coin, int packGold, string key)
	{
		if (coin != packGold || PlayerPrefs.GetInt(key, 0) != 1)
		{
			return false;
		}
		AddGold(coin * 2);
		PlayerPrefs.SetInt(key, 0);
		UIRewardAll.instance.ShowGold(packGold * 2);
		return true;
	}

	/// <summary>
	/// Unlocks types 4 to 7 and shows four rewards with amounts of 0.
	/// </summary>
	private static void GrantSpaceshipsPack()
	{
		UnlockSpaceship(4);
		UnlockSpaceship(5);
		UnlockSpaceship(6);
		UnlockSpaceship(7);
		ShowReward(new int[] { 17, 18, 19, 20 }, new int[4]);
	}

	private static void GrantItemsPack()
	{
		AddPower(10);
		AddSuper(10);
		AddLife(10);
		AddBoom(10);
		AddShield(10);
		ShowReward(new int[] { 3, 4, 6, 7, 5 }, new int[] { 10, 10, 10, 10, 10 });
	}

	private static void GrantSpaceship7Pack()
	{
		UnlockSpaceship(7);
		AddBoom(10);
		AddShield(10);
		AddGold(100000);
		ShowReward(new int[] { 20, 7, 5, 1 }, new int[] { 0, 10, 10, 100000 });
	}

	private static void GrantSmallItemsPack()
	{
		AddPower(5);
		AddSuper(5);
		AddLife(5);
		AddGold(10000);
		ShowReward(new int[] { 3, 4, 6, 1 }, new int[] { 5, 5, 5, 10000 });
	}

	private static void GrantSpaceshipCardsPack()
	{
		AddSpaceshipCards(5, 3);
		AddSpaceshipCards(4, 3);
		AddSpaceshipCards(6, 3);
		AddSpaceshipCards(7, 3);
		ShowReward(new int[] { 10, 11, 12, 13 }, new int[] { 3, 3, 3, 3 });
	}

	private static void GrantSpaceship6Pack()
	{
		UnlockSpaceship(6);
		AddSpaceshipCards(6, 5);
		AddGold(10000);
		ShowReward(new int[] { 19, 12, 1 }, new int[] { 0, 5, 10000 });
	}

	private static void GrantSpaceship8And9CardsPack()
	{
		AddGold(10000);
		AddSpaceshipCards(8, 10);
		AddSpaceshipCards(9, 10);
		AddCrystal(100);
		ShowReward(new int[] { 1, 14, 15, 2 }, new int[] { 10000, 10, 10, 100 });
	}

	private static void GrantChestsPack()
	{
		AddSpaceshipCards(10, 10);
		Singleton<global::ItemManager>.Instance.AddNormalChest(10, CollectChest.IAP);
		Singleton<global::ItemManager>.Instance.AddEpicChest(5, CollectChest.IAP);
		ShowReward(new int[] { 16, 24, 25 }, new int[] { 10, 10, 5 });
	}

	/// <summary>
	/// The key is SpaceShip plus the type, except type 9, which uses SpaceShipNew9.
	/// </summary>
	public static string GetSpaceShipPrefs(int typeSpaceship)
	{
		string text = "SpaceShip" + typeSpaceship;
		if (typeSpaceship == 9)
		{
			text = "SpaceShipNew" + typeSpaceship;
		}
		return text;
	}

	/// <summary>
	/// Registered through AdPayCallback by PurchaseProduct; the null argument is safe only because
	/// ProcessPurchase ignores it.
	/// </summary>
	public void OnPurchaseSuccess()
	{
		this.purchaseResult = this.ProcessPurchase(null);
	}
}
