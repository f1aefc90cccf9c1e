using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store listener: initialises the store at start, gives owned and bought products through
/// BridgeManager_Caltavo.RestorePurchases and reports purchases to analytics.
/// </summary>
public class InappPurchaseHandler : MonoBehaviour, IStoreListener
{
    public static InappPurchaseHandler Instance;

    /// <summary>
    /// The store's licence key for checking receipts: a placeholder, no key is made.
    /// </summary>
    public string Base64Key = "BASE64_KEY_PLACEHOLDER";

    /// <summary>
    /// Index to product id, numbered as BridgeManager_Caltavo.RestorePurchases numbers them: 0–4 the
    /// coin packs, 5 no ads, 6 all bikes, 100 the subscription.
    /// </summary>
    public Dictionary<int, string> InAppProducts = new Dictionary<int, string>
    {
        { 0, "coins_5000" },
        { 1, "coins_25000" },
        { 2, "coins_100000" },
        { 3, "coins_150000" },
        { 4, "coins_200000" },
        { 5, "no_ads" },
        { 6, "unlock_all_bikes" },
        { 100, "subscription" }
    };

    /// <summary>
    /// By product id, filled once the store has initialised.
    /// </summary>
    public Dictionary<string, Product> products = new Dictionary<string, Product>();
    public Dictionary<string, SubscriptionInfo> subscriptions = new Dictionary<string, SubscriptionInfo>();

    IStoreController controller;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ConfigurationBuilder builder = new ConfigurationBuilder();
        foreach (KeyValuePair<int, string> item in InAppProducts)
        {
            if (item.Key == 100)
            {
                builder.AddProduct(item.Value, ProductType.Subscription);
            }
            else if (item.Key >= 5)
            {
                builder.AddProduct(item.Value, ProductType.NonConsumable);
            }
            else
            {
                builder.AddProduct(item.Value, ProductType.Consumable);
            }
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller)
    {
        this.controller = controller;
        foreach (Product product in controller.products.Values)
        {
            products[product.definition.id] = product;
            if (product.hasReceipt)
            {
                Give(product);
            }
        }
    }

    /// <summary>
    /// The store can't be reached, so a saved subscription is honoured offline.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP initialize failed: " + error);
        BridgeManager_Caltavo.Instance.Give_OfflineSubscriptionBenifit();
    }

    public void BuyProduct(int index)
    {
        if (controller != null)
        {
            controller.InitiatePurchase(InAppProducts[index]);
        }
        else
        {
            PluginManager.Instance.ShowToast("Store not available");
        }
    }

    public PurchaseProcessingResult ProcessPurchase(Product product)
    {
        Give(product);
        AnalyticsHandler_CaltaVo.Instance.TrackPurchase(product);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        PluginManager.Instance.ShowToast("Purchase failed");
    }

    /// <summary>
    /// A subscription's expiry is recorded first, as RestorePurchases(100) reads it.
    /// </summary>
    void Give(Product product)
    {
        if (product.definition.type == ProductType.Subscription)
        {
            subscriptions[product.definition.id] = new SubscriptionManager(product).getSubscriptionInfo();
        }
        BridgeManager_Caltavo.Instance.RestorePurchases(InAppProducts.First(item => item.Value == product.definition.id).Key);
    }
}
