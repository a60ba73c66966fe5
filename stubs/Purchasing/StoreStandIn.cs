// Part of the billing stand-in: the store behind UnityPurchasing and Adunion4Unity.Pay. It answers
// unpaid: initialization succeeds with the game's products, every payment is declined (the store
// listener's OnPurchaseFailed, PaymentDeclined) and a restore finds nothing, each on the next frame.
// Only a test's own ApproveNextPurchase lets one payment through.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        static IStoreListener listener;
        static ProductCollection products = new ProductCollection(new Product[0]);
        static bool approveNext;

        /// <summary>For tests only: the next payment succeeds instead of being declined.</summary>
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }

        internal static void Initialize(IStoreListener storeListener, List<Product> added)
        {
            listener = storeListener;
            products = new ProductCollection(added.ToArray());
            Debug.Log("Purchasing: initializing with " + added.Count + " products");
            Store store = new Store();
            SdkCallbacks.Next(() => SdkCallbacks.Call(new Action<IStoreController, IExtensionProvider>(storeListener.OnInitialized), store, store));
        }

        /// <summary>Takes a payment for the product; onPaid runs on the next frame if it goes through.</summary>
        internal static void Pay(string id, Action onPaid)
        {
            bool approved = approveNext;
            approveNext = false;
            SdkCallbacks.Next(() =>
            {
                if (approved)
                {
                    Debug.Log("Purchasing: " + id + " paid");
                    onPaid();
                    return;
                }
                Debug.Log("Purchasing: " + id + " declined");
                if (listener == null) return;
                Product product = products.WithID(id) ?? new Product(id);
                SdkCallbacks.Call(new Action<Product, PurchaseFailureReason>(listener.OnPurchaseFailed), product, PurchaseFailureReason.PaymentDeclined);
            });
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public ProductCollection products
            {
                get { return StoreStandIn.products; }
            }

            public T GetExtension<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("Purchasing: restore found no purchases");
                SdkCallbacks.Next(() => SdkCallbacks.Call(callback, true));
            }
        }
    }
}
