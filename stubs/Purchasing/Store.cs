// Stand-in for Unity IAP's store types: IStoreListener, IStoreController, IExtensionProvider,
// IAppleExtensions, ProductCollection, Product, ProductDefinition, ProductMetadata,
// PurchaseEventArgs and the enums the game uses. The stand-in's store has no price list, so a
// product's metadata gives no price and the game shows its own.
using System;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    /// <summary>The stand-in's initialization never fails, so no reason is ever given.</summary>
    public enum InitializationFailureReason { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductCollection
    {
        readonly Product[] list;

        internal ProductCollection(Product[] list)
        {
            this.list = list;
        }

        public Product[] all
        {
            get { return list; }
        }

        public Product WithID(string id)
        {
            return list.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class Product
    {
        internal Product(string id)
        {
            definition = new ProductDefinition(id);
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        /// <summary>Nothing is ever bought from this store, so no product holds a receipt.</summary>
        public bool hasReceipt
        {
            get { return receipt != null; }
        }

        public string receipt
        {
            get { return null; }
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }

        public string storeSpecificId
        {
            get { return id; }
        }
    }

    /// <summary>Left empty: the store has no prices, titles or currencies to give.</summary>
    public class ProductMetadata
    {
        public string localizedPriceString
        {
            get { return null; }
        }

        public decimal localizedPrice
        {
            get { return 0m; }
        }

        public string isoCurrencyCode
        {
            get { return null; }
        }

        public string localizedDescription
        {
            get { return null; }
        }
    }

    /// <summary>What ProcessPurchase takes; the game pays through Adunion4Unity.Pay, so this store never makes one.</summary>
    public class PurchaseEventArgs
    {
    }
}
