/*
 * Fans each event out to the two singleton handlers on the plugins object, which must have run
 * Awake first or their Instance fields are still null.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sends reached pages and purchases to both analytics services.
/// </summary>
public class AnalyticsHandler_CaltaVo : MonoBehaviour
{
    public static AnalyticsHandler_CaltaVo Instance;

    public enum Page
    {
        Game_Page
    }

    void Awake()
    {
        Instance = this;
    }

    public void SetReachedPage(Page page)
    {
        // The enum member's name, such as "Game_Page", is the event name sent to both.
        CrashlyticsHandler_CaltaVo.Instance.TrackCustomEvent(page.ToString());
        GameAnalytics_Handler_Caltavo.Instance.TrackCustomEvent(page.ToString());
    }

    public void TrackPurchase(Product product)
    {
        CrashlyticsHandler_CaltaVo.Instance.TrackPurchase(product);
        GameAnalytics_Handler_Caltavo.Instance.TrackPurchase(product);
    }
}
