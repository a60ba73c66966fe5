// Stand-in for Unity IAP's setup: UnityPurchasing.Initialize, ConfigurationBuilder,
// StandardPurchasingModule, IPurchasingModule and the store configurations the game sets. The
// store is the billing stand-in (StoreStandIn): initialization succeeds on the next frame with the
// products the game added.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreStandIn.Initialize(listener, builder.products);
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IMicrosoftConfiguration
    {
        bool useMockBillingSystem { get; set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        readonly StoreConfiguration configuration = new StoreConfiguration();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>()
        {
            return (T)(object)configuration;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id));
            return this;
        }

        /// <summary>What the game sets for the stores; kept, and logged.</summary>
        class StoreConfiguration : IGooglePlayConfiguration, IMicrosoftConfiguration
        {
            string publicKey;

            public bool useMockBillingSystem { get; set; }

            public void SetPublicKey(string key)
            {
                publicKey = key;
                Debug.Log("Purchasing: Google Play public key set");
            }
        }
    }
}
