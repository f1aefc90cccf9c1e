/*
 * Pins game rules at their boundaries: stunt reward bands, a bike price, the day-6 cap on the
 * daily bonus, negative coin changes, an unknown restore index, the packs back button and
 * subscription expiry. Each test seeds PlayerPrefs or saved data, starts or rides, triggers one
 * rule and asserts coins, labels, unlock flags or logged lines.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// These rows sit at band edges: 5, 7 and 10 stunts each earn a title, and 11 earns neither
    /// title nor coins. In every paid row the reward is 100 coins per stunt.
    /// </summary>
    [Theory]
    [InlineData(5, "Fantastic!", 500)]
    [InlineData(7, "Great Stunt!", 700)]
    [InlineData(10, "Awesome!", 1000)]
    [InlineData(11, "", 0)]
    public void RewardBandsAtTheirEdges(int stunts, string title, int coins)
    {
        Ride(1);
        // The stunt count is set directly, before the finish collider is hit, so the
        // level-complete check reads this value.
        BikeControl.count = stunts;
        Run("hit LevelCompleteConditionCheck outerCollider");
        Assert.Equal(title, TextOf("Title_Text"));
        Assert.Equal(coins == 0 ? "" : coins.ToString(), TextOf("Reward_Text"));
        Assert.Equal(coins, Coins);
    }

    [Fact]
    public void BuyingNeedsThePriceInCoins()
    {
        // 999 is one short of DummyBike3's price, so nothing is spent and Buy stays. At 1000 the
        // purchase leaves 0 and sets the third flag, turning 1000000000 into 1010000000.
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 999);
        ToGame();
        Run("hit Character DummyBike3", "CarUpgradeManager Check_Buy");
        Assert.Equal(999, Coins);
        Assert.Equal("1000000000", Unlocks);
        Assert.True(Shown("Btn_Buy"));
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 1000);
        Run("CarUpgradeManager Check_Buy");
        Assert.Equal(0, Coins);
        Assert.Equal("1010000000", Unlocks);
        Assert.True(Shown("Btn_Play"));
    }

    [Fact]
    public void DailyBonusPastDay6StaysAtDay6()
    {
        // DayKey 6 with a day-old claim stays at 6 instead of advancing. Only ClaimButtons6 (index
        // 5) shows, and claiming it pays 3000.
        PlayerPrefs.SetInt("DayKey", 6);
        PlayerPrefs.SetString("DailyCoins", DateTime.Now.AddDays(-1).ToString());
        Start();
        Assert.Equal(6, PlayerPrefs.GetInt("DayKey"));
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 7).Where(i => Shown("ClaimButtons" + (i + 1))));
        Run("DailyBonusPage ClaimButtonClick 5");
        Assert.Equal(3000, Coins);
    }

    [Fact]
    public void NegativeCoinsSubtractWithoutToast()
    {
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 1000);
        Start();
        // Subtracting 300 from 1000 sets the total and the menu label to 700, and no toast is
        // logged even with the second argument true.
        BridgeManager_Caltavo.Instance.AddCoins(-300, true);
        Assert.Equal(700, Coins);
        Assert.Equal("700", MenuHandler.Instance.Text_TotalCoins[0].text);
        Assert.Equal(0, Count("[Toast]"));
    }

    [Fact]
    public void UnknownRestoreIndexGivesNothing()
    {
        Start();
        // The serialized saved data must match before and after restore index 7, with no coins, no
        // unlock key and no toast.
        string before = JsonUtility.ToJson(Saved);
        BridgeManager_Caltavo.Instance.RestorePurchases(7);
        Assert.Equal(before, JsonUtility.ToJson(Saved));
        Assert.Equal(0, Coins);
        Assert.False(PlayerPrefs.HasKey(StaticVariables.TotalUnlocked_Bike));
        Assert.Equal(0, Count("[Toast]"));
    }

    [Theory]
    [InlineData("Btn_Packs", 1)]
    [InlineData("Btn_PacksSet", 2)]
    [InlineData("Btn_PacksStore", 3)]
    [InlineData("Btn_PacksTheme", 4)]
    [InlineData("Btn_PacksLS1", 5)]
    [InlineData("Btn_PacksLS2", 6)]
    public void PacksBackReturnsToItsOpener(string opener, int page)
    {
        Start();
        Run("MenuHandler OnBtnClick " + opener, "MenuHandler OnBtnClick Btn_PacksBack");
        // All 11 UI_Objs are checked, so exactly one page, the opener's, must be active after
        // back.
        Assert.Equal(new[] { page }, Enumerable.Range(0, 11).Where(i => UI_Handler._instance.UI_Objs[i].activeSelf));
    }

    [Theory]
    [InlineData(BridgeManager_Caltavo.Weekly, -1, 0)]
    [InlineData(BridgeManager_Caltavo.Monthly, 10, 1)]
    [InlineData(BridgeManager_Caltavo.Monthly, -1, 0)]
    [InlineData(BridgeManager_Caltavo.Yearly, 10, 1)]
    [InlineData(BridgeManager_Caltavo.Yearly, -1, 0)]
    public void SubscriptionBenefitOnlyBeforeExpiry(int type, int expiryDays, int given)
    {
        SaveSubscription(type, expiryDays);
        // Reachability is forced offline before Start, so the benefit check runs without network.
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Assert.Equal(given, Count("[Toast] Subcription Ben"));
        Assert.Equal(given, Count("[Notification] 1 at"));
    }
}
