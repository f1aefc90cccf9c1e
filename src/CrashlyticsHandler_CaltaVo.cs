/*
 * Sends analytics to Fabric Answers: custom events named by page, and purchases described by Unity
 * IAP products. Callers reach it through the static Instance that Awake sets.
 */
using System.Collections.Generic;
using Fabric.Answers;
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.Unity;
using Answers = Fabric.Answers.Answers;

public class CrashlyticsHandler_CaltaVo : MonoBehaviour
{
    public static CrashlyticsHandler_CaltaVo Instance;
    public void Awake()
    {
        Instance = this;
    }

    public void TrackCustomEvent(string page)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        // The one-argument form attaches a fixed attribute pair, so every such event carries the
        // same attribute.
        attributes.Add("samba", "samba");
        Answers.LogCustom(page, attributes);
    }

    public void TrackCustomEvent(string page, int levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        // The level number is sent as a string, under an attribute key equal to the event name.
        attributes.Add(page, levelNo.ToString());
        Answers.LogCustom(page, attributes);
    }

    public void TrackPurchase(Product product)
    {
        // Logs the purchase as successful, using the localized price, currency code, title,
        // product type and id, with no custom attributes.
        Answers.LogPurchase(product.metadata.localizedPrice,
            product.metadata.isoCurrencyCode,
            true,
            product.metadata.localizedTitle,
            product.definition.type.ToString(),
            product.definition.id,
            null);
    }
}
