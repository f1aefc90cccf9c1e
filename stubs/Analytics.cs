// Stand-in for the analytics SDKs that the game reports to, Fabric Answers (Fabric.Answers) and
// GameAnalytics (GameAnalyticsSDK): nothing is sent; each event is printed with its values.
using System;
using System.Collections.Generic;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes) =>
            Console.WriteLine("[Answers] LogCustom " + eventName + " " + string.Join(" ", customAttributes));

        public static void LogPurchase(decimal? price, string currency, bool? success, string itemName, string itemType,
            string itemId, Dictionary<string, object> customAttributes) =>
            Console.WriteLine("[Answers] LogPurchase " + itemId + " " + price + " " + currency + " success=" + success);
    }
}

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Console.WriteLine("[GameAnalytics] Initialize");
        public static void NewDesignEvent(string eventName) => Console.WriteLine("[GameAnalytics] DesignEvent " + eventName);
        public static void NewDesignEvent(string eventName, float eventValue) =>
            Console.WriteLine("[GameAnalytics] DesignEvent " + eventName + " " + eventValue);

        /// <summary>The amount is in cents of the currency.</summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId,
            string cartType, string receipt, string signature) =>
            Console.WriteLine("[GameAnalytics] BusinessEvent " + itemId + " " + amount + " cents " + currency);
    }
}

namespace GameAnalyticsSDK.Setup
{
    /// <summary>The SDK's settings; the game only imports this namespace.</summary>
    public class Settings { }
}
