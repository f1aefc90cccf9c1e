// Stand-in for Unity's in-app purchasing API (UnityEngine.Purchasing), cut down to what the game's
// store listener uses: the store prices each product from the list below, fails to initialise while
// the phone is offline, and declines every purchase unless a test's own code sets ApprovePurchases.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public class ProductMetadata { public decimal localizedPrice; public string localizedPriceString, isoCurrencyCode, localizedTitle; }
    public class ProductDefinition { public string id; public ProductType type; }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public string receipt;
        public bool hasReceipt;
        internal DateTime purchaseTime;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        Dictionary<string, Product> products { get; }
        void InitiatePurchase(string productId);
    }

    public class ConfigurationBuilder
    {
        internal readonly Dictionary<string, ProductType> products = new Dictionary<string, ProductType>();

        public void AddProduct(string id, ProductType type) => products[id] = type;
    }

    public static class UnityPurchasing
    {
        /// <summary>While false, every purchase is declined. Only a test's own code sets it.</summary>
        public static bool ApprovePurchases;

        /// <summary>The store's prices in USD.</summary>
        static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>
        {
            { "coins_5000", 0.99m }, { "coins_25000", 2.99m }, { "coins_100000", 4.99m }, { "coins_150000", 7.99m },
            { "coins_200000", 9.99m }, { "no_ads", 1.99m }, { "unlock_all_bikes", 3.99m }, { "subscription", 4.99m }
        };

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Console.WriteLine("[Store] Initialize failed: offline");
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            var controller = new StoreController { listener = listener };
            foreach (var item in builder.products)
            {
                // Any product id missing from Prices throws KeyNotFoundException here, which stops
                // initialisation. Unity's store does not throw for a product it lacks.
                decimal price = Prices[item.Key];
                controller.products[item.Key] = new Product
                {
                    definition = new ProductDefinition { id = item.Key, type = item.Value },
                    metadata = new ProductMetadata { localizedPrice = price, isoCurrencyCode = "USD", localizedTitle = item.Key,
                        localizedPriceString = "$" + price.ToString(CultureInfo.InvariantCulture) }
                };
            }
            Console.WriteLine("[Store] Initialized " + controller.products.Count + " products");
            listener.OnInitialized(controller);
        }
    }

    class StoreController : IStoreController
    {
        internal IStoreListener listener;
        public Dictionary<string, Product> products { get; } = new Dictionary<string, Product>();

        public void InitiatePurchase(string productId)
        {
            Product product = products[productId];
            if (!UnityPurchasing.ApprovePurchases)
            {
                Console.WriteLine("[Store] Purchase declined " + productId);
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.hasReceipt = true;
            product.purchaseTime = DateTime.Now;
            product.receipt = "receipt " + productId + " " + product.purchaseTime.Ticks;
            Console.WriteLine("[Store] Purchase approved " + productId + " " + product.metadata.localizedPriceString);
            listener.ProcessPurchase(product);
        }
    }

    /// <summary>A subscription runs for 30 days from its purchase.</summary>
    public class SubscriptionManager
    {
        readonly Product product;
        public SubscriptionManager(Product product) => this.product = product;
        /// <summary>
        /// The expiry is always 30 days after purchaseTime. For a product not bought in this
        /// session, purchaseTime stays DateTime's default. Unity's SubscriptionManager reads the
        /// dates from the receipt instead.
        /// </summary>
        public SubscriptionInfo getSubscriptionInfo() => new SubscriptionInfo { expireDate = product.purchaseTime.AddDays(30) };
    }

    public class SubscriptionInfo
    {
        internal DateTime expireDate;
        public DateTime getExpireDate() => expireDate;
    }
}
