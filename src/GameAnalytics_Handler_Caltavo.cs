/*
 * Sends the same custom-event and purchase tracking to GameAnalytics instead. Awake sets the
 * static Instance and Start initializes the SDK.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using GameAnalyticsSDK.Setup;

public class GameAnalytics_Handler_Caltavo : MonoBehaviour
{
    public static GameAnalytics_Handler_Caltavo Instance;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameAnalytics.Initialize();
    }

    public void TrackCustomEvent(string page)
    {
        GameAnalytics.NewDesignEvent(page);
    }

    public void TrackCustomEvent(string page, int levelNo)
    {
        // The level number is passed as the design event's value.
        GameAnalytics.NewDesignEvent(page, levelNo);
    }

    /// <summary>
    /// Records the purchase as a Google Play business event, with the cart type fixed to "InApp".
    /// </summary>
    public void TrackPurchase(Product product)
    {
        // The amount is in cents: 0.99 becomes 99. The receipt and Base64Key require
        // InappPurchaseHandler.Instance to exist.
        GameAnalytics.NewBusinessEventGooglePlay(product.metadata.isoCurrencyCode,
            (int)(product.metadata.localizedPrice * 100),
            product.definition.type.ToString(),
            product.definition.id,
            "InApp",
            product.receipt,
            InappPurchaseHandler.Instance.Base64Key);
    }
}
