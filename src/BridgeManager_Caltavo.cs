/*
 * Routes results from purchases, subscriptions, rewarded ads, shares and sign-in into saved game
 * state and on-screen UI. Callers reach it through the static Instance that Awake sets, so this
 * object must be awake before any of these callbacks arrive. Every coin grant goes through
 * AddCoins, which saves the total to PlayerPrefs, raises CoinsAddedEvent and refreshes whichever
 * coin displays exist. Subscription state lives in GameDataHandler's GameData as JSON-serialized
 * JsonDateTime strings: lastBenfitGivenDate gates the daily benefit by day of month, and the
 * offline path reads SubScriptionExpiryDate.
 */
using UnityEngine;

public class BridgeManager_Caltavo : MonoBehaviour
{
    /// <summary>
    /// Listeners receive the new saved coin total, not the amount that was just added.
    /// </summary>
    public delegate void CoinsAdded(int total);

    /// <summary>
    /// Set in Awake and null until then; if several instances wake, the last one to wake wins.
    /// </summary>
    public static BridgeManager_Caltavo Instance;

    /// <summary>
    /// Subscription type codes stored in GameData.SubscriptionType and switched on by
    /// Give_OfflineSubscriptionBenifit and OnSubscriptionExpire.
    /// </summary>
    public const int Weekly = 1;
    public const int Monthly = 2;
    public const int Yearly = 3;

    /// <summary>
    /// Raised by AddCoins only when at least one listener is attached.
    /// </summary>
    public static event CoinsAdded CoinsAddedEvent;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Applies the content for a product index: 0 to 4 grant coins with a toast, 5 sets the no-ads
    /// flag, 6 unlocks bikes, and 100 records a subscription. Any other index does nothing.
    /// </summary>
    public void RestorePurchases(int index)
    {
        switch (index)
        {
            case 0: //5000 coins

                AddCoins(5000, true);
                break;
            case 1: //25000 coins

                AddCoins(25000, true);
                break;
            case 2: //100000 coins

                AddCoins(100000, true);
                break;
            case 3: //150000 coins

                AddCoins(150000, true);
                break;
            case 4: //200000 coins

                AddCoins(200000, true);
                break;

            case 5: //NoAds

                GameDataHandler.Instance.GameData.NoadsPurchased = true;
                PluginManager.Instance.ShowToast("Ads removed successfully");
                break;
            case 6: //Add Bike
                // Writes a fixed string under the unlocked-bike PlayerPrefs key. The upgrade
                // screen's unlock-all button is hidden only if that screen currently exists.
                PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Bike, "1111111111");
                if (CarUpgradeManager.myScript)
                {
                    CarUpgradeManager.myScript.Btn_UnLockAll.SetActive(false);
                }
                PluginManager.Instance.ShowToast("All Bikes Unlocked successfully");
                break;

            case 100: //Subscription
                // The flag is set before the expiry lookup, so it stays true even when no
                // subscription data is loaded.
                GameDataHandler.Instance.GameData.IsSubscription50Purchased = true;
                // The expiry is copied only when the purchase handler exists and has
                // subscriptions. The subscriptions dictionary is keyed by the product id at
                // InAppProducts[index].
                if (InappPurchaseHandler.Instance && InappPurchaseHandler.Instance.subscriptions.Count > 0)
                {
                    GameDataHandler.Instance.GameData.SubScriptionExpiryDate = JsonUtility.ToJson(
                        (GameData.JsonDateTime)InappPurchaseHandler.Instance.subscriptions[InappPurchaseHandler.Instance.InAppProducts[index]].getExpireDate());
                }
                // The benefit is due when no date is recorded, or when the recorded day of month
                // differs from today's. Only Day is compared, so 5 March and 5 April count as the
                // same day.
                if (GameDataHandler.Instance.GameData.lastBenfitGivenDate.Equals(string.Empty) ||
                    (!GameDataHandler.Instance.GameData.lastBenfitGivenDate.Equals(string.Empty) &&
                     ((System.DateTime)JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate))
                     .Day != PluginManager.Instance.CurrentDateTime.Day))
                {
                    switch (index)
                    {
                        case 23:
                            // Storing the type before granting lets the offline path later pick
                            // the matching daily benefit.
                            GameDataHandler.Instance.GameData.SubscriptionType = Weekly;
                            WeeklyBenfit();
                            break;
                        case 24:
                            GameDataHandler.Instance.GameData.SubscriptionType = Monthly;
                            MonthlyBenfit();
                            break;
                        case 25:
                            GameDataHandler.Instance.GameData.SubscriptionType = Yearly;
                            YearlyBenfit();
                            break;
                    }
                }

                break;
        }
    }

    public void OnSubscriptionExpire()
    {
        switch (GameDataHandler.Instance.GameData.SubscriptionType)
        {
            case Weekly:
                break;
            case Monthly:
                break;
            case Yearly:
                break;
        }
    }

    /// <summary>
    /// Clears the no-ads flag only when the purchase handler exists and the product at
    /// InAppProducts[0] has no receipt. Without the handler the flag is left as it is.
    /// </summary>
    void RemoveAdsFree()
    {
        if (InappPurchaseHandler.Instance && !InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[0]].hasReceipt)
        {
            GameDataHandler.Instance.GameData.NoadsPurchased = false;
        }
    }

    /// <summary>
    /// Runs only when PluginManager reports no internet and a subscription is recorded. For the
    /// stored type, an unexpired plan whose last benefit fell on a different day of month gets the
    /// daily benefit, and an expired plan goes to OnSubscriptionExpire.
    /// </summary>
    public void Give_OfflineSubscriptionBenifit()
    {
        if (!PluginManager.Instance.isInternetAvailable && GameDataHandler.Instance.GameData.IsSubscription50Purchased)
        {
            switch (GameDataHandler.Instance.GameData.SubscriptionType)
            {
                case Weekly:
                    // CompareTo above 0 means the expiry is strictly later than now, so an expiry
                    // equal to the current time counts as expired.
                    if (((System.DateTime)JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.SubScriptionExpiryDate))
                        .CompareTo(PluginManager.Instance.CurrentDateTime) > 0)
                    {
                        if (((System.DateTime)JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate))
                            .Day != PluginManager.Instance.CurrentDateTime.Day)
                        {
                            Weekly_Subscription_DailyBenifit();
                        }
                    }
                    else
                    {
                        OnSubscriptionExpire();
                    }
                    break;
                case Monthly:
                    if (((System.DateTime) JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.SubScriptionExpiryDate))
                        .CompareTo(PluginManager.Instance.CurrentDateTime) > 0)
                    {
                        if (((System.DateTime)JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate))
                            .Day != PluginManager.Instance.CurrentDateTime.Day)
                        {
                            Monthly_Subscription_DailyBenifit();
                        }
                    }
                    else
                    {
                        OnSubscriptionExpire();
                    }
                    break;
                case Yearly:
                    if (((System.DateTime) JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.SubScriptionExpiryDate))
                        .CompareTo(PluginManager.Instance.CurrentDateTime) > 0)
                    {
                        if (((System.DateTime)JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate))
                            .Day != PluginManager.Instance.CurrentDateTime.Day)
                        {
                            Yearly_Subscription_DailyBenifit();
                        }
                    }
                    else
                    {
                        OnSubscriptionExpire();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Runs the daily grant, which stamps today's date, and then the plan grant.
    /// </summary>
    public void WeeklyBenfit()
    {
        Weekly_Subscription_DailyBenifit();
        Weekly_Subscription_Benfit();
    }

    public void Weekly_Subscription_DailyBenifit()
    {
        // Stamping the date here is what stops both RestorePurchases and the offline path from
        // granting again on the same day of month.
        GameDataHandler.Instance.GameData.lastBenfitGivenDate = JsonUtility.ToJson((GameData.JsonDateTime)PluginManager.Instance.CurrentDateTime);

        PluginManager.Instance.ShowToast("Subcription Benifit Given Successfully");
        if (LocalNotificationHandler_CaltaVo.Instance)
        {
            // All three daily benefit methods schedule their reminder with notification id 1.
            LocalNotificationHandler_CaltaVo.Instance.ScheduleNotification(1, "Hey!! Collect your subscription rewards for the day ...");
        }

    }

    public void Weekly_Subscription_Benfit()
    {

    }

    public void MonthlyBenfit()
    {
        Monthly_Subscription_DailyBenifit();
        Monthly_Subscription_Benfit();
    }

    /// <summary>
    /// Same steps as the weekly daily benefit: stamp today's date, show a toast, schedule
    /// notification id 1.
    /// </summary>
    public void Monthly_Subscription_DailyBenifit()
    {
        GameDataHandler.Instance.GameData.lastBenfitGivenDate = JsonUtility.ToJson((GameData.JsonDateTime)PluginManager.Instance.CurrentDateTime);

        PluginManager.Instance.ShowToast("Subcription Benifit Given Successfully");
        if (LocalNotificationHandler_CaltaVo.Instance)
        {
            LocalNotificationHandler_CaltaVo.Instance.ScheduleNotification(1, "Hey!! Collect your subscription rewards for the day ...");
        }
    }
    public void Monthly_Subscription_Benfit()
    {

    }

    public void YearlyBenfit()
    {
        Yearly_Subscription_DailyBenifit();
        Yearly_Subscription_Benfit();
    }

    /// <summary>
    /// Same steps as the weekly daily benefit: stamp today's date, show a toast, schedule
    /// notification id 1.
    /// </summary>
    public void Yearly_Subscription_DailyBenifit()
    {
        GameDataHandler.Instance.GameData.lastBenfitGivenDate = JsonUtility.ToJson((GameData.JsonDateTime)PluginManager.Instance.CurrentDateTime);

        PluginManager.Instance.ShowToast("Subcription Benfit Given Successfully");
        if (LocalNotificationHandler_CaltaVo.Instance)
        {
            LocalNotificationHandler_CaltaVo.Instance.ScheduleNotification(1, "Hey!! Collect your subscription rewards for the day ...");
        }
    }
    public void Yearly_Subscription_Benfit()
    {

    }

    /// <summary>
    /// Handles a finished rewarded video: it resumes time if paused, then grants by
    /// PluginManager.RewardPlacement. The "Rewarded" toast shows for every placement, including
    /// ones no case matches.
    /// </summary>
    public void MainThreadOnRewardedFinished()
    {
        // Only a timeScale of exactly 0 is reset to 1; other slowed scales are kept.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

        switch (PluginManager.Instance.RewardPlacement)
        {
            case RewardType_CaltaVo.Revive:
                Debug.Log("0");
                break;
            case RewardType_CaltaVo.DoubleReward:
                GameManager.Instance.DoubledReward();
                break;
            case RewardType_CaltaVo.coins:
                AddCoins(500, true);
                break;
            case RewardType_CaltaVo.Unlock://Bike Unlock
                // Bike unlocking is handed to the upgrade screen.
                CarUpgradeManager.myScript.VideoSucces_UnlockCar();
                break;
        }
        PluginManager.Instance.ShowToast("Rewarded");
    }

    /// <summary>
    /// Only a completed SHARE sets isShared and unlocks a bike through the upgrade screen;
    /// SHAREPOPUP and any other value change nothing.
    /// </summary>
    public void OnFacebookShare(FacebookHandler_CaltaVo.SignIn signIn)
    {
        switch (signIn)
        {
            case FacebookHandler_CaltaVo.SignIn.SHARE:
                GameDataHandler.Instance.GameData.isShared = true;
                CarUpgradeManager.myScript.UnlockBike_FB();
                break;
            case FacebookHandler_CaltaVo.SignIn.SHAREPOPUP:
                break;
        }
    }

    /// <summary>
    /// On sign-in the menu rechecks its sign-in state, if the menu exists; a false value is
    /// ignored.
    /// </summary>
    public void OnSignInEvent(bool isSignIn)
    {
        if (isSignIn)
        {
            if (MenuHandler.Instance)
            {
                MenuHandler.Instance.CheckSignin();
            }
        }
    }

    /// <summary>
    /// Adds to the PlayerPrefs total, which defaults to 0. Example: with 1200 stored, AddCoins(500,
    /// true) saves 1700, toasts "500 Coins added successfully" and raises the event with 1700. A
    /// negative amount subtracts and shows no toast, and the sum follows unchecked int arithmetic.
    /// </summary>
    public void AddCoins(int addCoins, bool showToast = false)
    {
        int total = PlayerPrefs.GetInt(StaticVariables.TotalCoins, 0);
        total += addCoins;
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, total);

        if (showToast && addCoins > 0)
        {
            PluginManager.Instance.ShowToast(addCoins + " Coins added successfully");
        }
        // The total is saved before this point, so listeners and the display updates below read
        // the new value.
        if (CoinsAddedEvent != null)
        {
            CoinsAddedEvent(total);
        }
        if (MenuHandler.Instance)
        {
            MenuHandler.Instance.UpdateCash();
        }
        if (GameManager.Instance)
        {
            GameManager.Instance.UpdateCash();
        }
        if (CarUpgradeManager.myScript)
        {
            Debug.Log("_val:BridgeManager_Caltavo");
            CarUpgradeManager.myScript.SetCoinsText();
        }
    }
}
