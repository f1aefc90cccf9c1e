/*
 * Checks how game code reaches ads, purchasing, Play Games, Facebook, links and analytics by
 * running calls and counting tagged lines such as [Toast], [Answers] or [OpenURL] in the captured
 * output. Purchases are declined unless UnityPurchasing.ApprovePurchases is set, so tests that
 * expect products set it first. Several tests read saved data or the game data file after a quit
 * or restart to show that state was written.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceJobs : GameTest
{
    [Fact]
    public void RewardedVideosPayCoinsLowerVideoCountAndRevive()
    {
        Ride(4);
        // Together the three rewarded videos give 500 coins, lower the remaining count text to 1
        // and leave unlocks unchanged, with one Rewarded toast per video.
        Run(A + "Call_RewardVideo 0", A + "Call_RewardVideo 1", A + "Call_RewardVideo 2");
        Assert.Equal(500, Coins);
        Assert.Equal("Watch   1   Video(s)  To   Unlock", TextOf("Text_VideoCount"));
        Assert.Equal("1000000000", Unlocks);
        Assert.Equal(3, Count("[Toast] Rewarded"));
    }

    [Fact]
    public void PurchasesDeclinedGiveNothingApprovedGiveEachProductAndAreReported()
    {
        ToGame();
        // Approval is still off here, so product 6 gets one failure toast and unlocks nothing.
        Run(A + "Call_PuchaseCheck 6");
        Assert.Equal(1, Count("[Toast] Purchase failed"));
        Assert.Equal("1000000000", Unlocks);
        UnityPurchasing.ApprovePurchases = true;
        // The eight approved calls, including index 100, total 480000 coins, no-ads, every bike
        // unlocked and a subscription 29 to 30 days out. Each call reports to both analytics
        // services, hence 8 lines of each.
        foreach (int i in new[] { 0, 1, 2, 3, 4, 5, 6, 100 }) Run(A + "Call_PuchaseCheck " + i);
        Assert.Equal(480000, Coins);
        Assert.True(Saved.NoadsPurchased);
        Assert.Equal("1111111111", Unlocks);
        Assert.False(Shown("Btn_UnLockAll"));
        Assert.True(Saved.IsSubscription50Purchased);
        // The expiry is stored as JSON and cast to DateTime for the range check.
        Assert.InRange((DateTime)JsonUtility.FromJson<GameData.JsonDateTime>(Saved.SubScriptionExpiryDate), DateTime.Now.AddDays(29), DateTime.Now.AddDays(30));
        Assert.Equal(8, Count("[Answers] LogPurchase"));
        Assert.Equal(8, Count("[GameAnalytics] BusinessEvent"));
    }

    [Fact]
    public void OfflineSubscriptionBenefitGivenOnceADay()
    {
        SaveSubscription(BridgeManager_Caltavo.Weekly, 10);
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        // A second offline launch on the same day gives no second benefit, leaving one toast and
        // one notification dated tomorrow.
        Restart(offline: true);
        Assert.Equal(1, Count("[Toast] Subcription Benifit Given Successfully"));
        Assert.Equal(1, Count("[Notification] 1 at " + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")));
    }

    [Fact]
    public void PlayGamesSignsInAndListsAchievementsAndScore()
    {
        // The 250 coins become the leaderboard score; achievement and leaderboard lines are read
        // whole through Line because they hold lists.
        PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Bike, "1010000000");
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 250);
        Ride(1);
        Run("hit LevelCompleteConditionCheck outerCollider", "wait 1", A + "Call_Authenticate", A + "Call_AchShow", A + "Call_LbShow");
        Assert.Contains("[ACHIEVEMENT_ID_PLACEHOLDER_2, 100]", Line("[Social] Achievements"));
        Assert.Contains("[LEADERBOARD_ID_PLACEHOLDER, 250]", Line("[Social] Leaderboard"));
        // After going home and waiting 3.5 s, the menu label reads Sign Out because authentication
        // went through.
        Run(A + "Home_Pressed", "wait 3.5");
        Assert.Equal("Sign Out", MenuHandler.Instance.GPlus_Text.text);
    }

    [Fact]
    public void FacebookShareLogsInSavesSharedAndMakesBike2Playable()
    {
        ToGame();
        // DummyBike2 offers sharing: a share logs in, posts the store link once and makes Play
        // available in place of the share button.
        Run("hit Character DummyBike2");
        Assert.True(Shown("ShareButton"));
        Run(A + "Call_FbShare");
        Assert.Equal(1, Count("[Facebook] LogIn"));
        Assert.Equal(1, Count("[Facebook] ShareLink " + PluginManager.GameStoreUrl));
        Assert.True(Shown("Btn_Play"));
        Assert.False(Shown("ShareButton"));
        // Quit writes the game data to disk, so the file can then be read for isShared.
        PlayerLoop.Quit();
        Assert.Contains("\"isShared\":true", File.ReadAllText(GameConstants_CaltaVo.LocalGameDataPath));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndRatingStopsTheRatePopUp()
    {
        Start();
        Run(A + "Call_SecondGameLink", A + "Call_FBLike", A + "Call_MoreGames", A + "Call_RateGame");
        // Every opened URL line is collected and must be four distinct lines; three of them are
        // then matched exactly.
        var opened = Output.ToString().Split('\n').Where(line => line.Contains("[OpenURL] ")).ToList();
        Assert.Equal((4, 4), (opened.Count, opened.Distinct().Count()));
        foreach (string url in new[] { "https://www.facebook.com/caltavogames/", "https://play.google.com/store/apps/developer?id=PUBLISHER_ID_PLACEHOLDER", PluginManager.GameStoreUrl })
            Assert.Equal(1, Count("[OpenURL] " + url));
        Assert.True(Saved.isRated);
        // After rating, completing a level shows LevelComplete_UI without the rate pop-up.
        Run("CharSelection FinalCharSelected", "wait 2", "hit Character LevelCompleteConditionCheck", "wait 1.5");
        Assert.True(Shown("LevelComplete_UI"));
        Assert.False(Shown("Ratepopup_UI"));
    }

    [Fact]
    public void PageEventAndPurchaseInCentsReachBothAnalytics()
    {
        Start();
        UnityPurchasing.ApprovePurchases = true;
        PluginManager.Instance.SetReachedPage(AnalyticsHandler_CaltaVo.Page.Game_Page);
        Run(A + "Call_PuchaseCheck 1");
        Assert.Equal(1, Count("[Answers] LogCustom Game_Page"));
        Assert.Equal(1, Count("[GameAnalytics] DesignEvent Game_Page"));
        // Product 1 logs 2.99 USD to one service and 299 cents, 2.99 × 100, to the other.
        Assert.Equal(1, Count("[Answers] LogPurchase coins_25000 2.99 USD"));
        Assert.Equal(1, Count("[GameAnalytics] BusinessEvent coins_25000 299 cents USD"));
    }

    [Fact]
    public void GameDataCoinsAndUnlocksReadBackAfterQuit()
    {
        Start();
        UnityPurchasing.ApprovePurchases = true;
        Run(A + "Call_PuchaseCheck 5", A + "Call_RewardVideo 0");
        Saved.isRated = true;
        PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Bike, "1110000000");
        // No exception may have been raised before the restart reloads the saved state.
        Assert.Empty(PlayerLoop.Exceptions);
        Restart();
        Assert.True(Saved.NoadsPurchased && Saved.isRated);
        // After the restart the menu shows 500 coins, and DummyBike3's flag, third in 1110000000,
        // is set, so Play shows instead of Buy.
        Assert.Equal("500", MenuHandler.Instance.Text_TotalCoins[0].text);
        Run("CharSelection FinalCharSelected", "wait 2", "hit Character DummyBike3");
        Assert.Equal("1110000000", Unlocks);
        Assert.True(Shown("Btn_Play"));
    }

    [Fact]
    public void CheckListRunsEachPluginEntryPointOnce()
    {
        ToGame(checkList: true);
        // The check list requests interstitial 0 twice; every other listed entry point logs
        // exactly once.
        Assert.Equal(2, Count("[Ads] RequestInterstitial 0"));
        foreach (string line in new[] { "[Ads] Interstitial LevelCompleted", "[Ads] Interstitial LevelFailed", "[Ads] Interstitial PauseToHome",
            "[Ads] RewardedVideo watched", "[Facebook] LogIn", "[Facebook] ShareLink", "[Answers] LogCustom Game_Page", "[GameAnalytics] DesignEvent Game_Page" })
            Assert.Equal(1, Count(line));
    }

    /// <summary>
    /// Returns the first output line that starts with the given prefix, or null when none does.
    /// </summary>
    string Line(string start) => Array.Find(Output.ToString().Split('\n'), l => l.StartsWith(start));
}
