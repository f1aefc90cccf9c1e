/*
 * Drives the menu scene through scripted commands and checks what a player sees: coin labels,
 * store prices, page switching, first-start and daily bonuses, sound toggling, hero choice and
 * timed scenery. Each test starts the game, feeds Run strings that name a component and method or
 * a wait, and reads state back through MenuHandler, UI_Handler, PlayerPrefs and logged output.
 * Restart shows that a value survives a fresh launch, so several tests set PlayerPrefs and assert
 * only after a restart.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuJobs : GameTest
{
    [Fact]
    public void MenuOpensWithSavedCoinsStorePricesAndSignInLabel()
    {
        // The saved total is set before Start so the menu has to read it on load, and each of the
        // three coin labels must then show 1234.
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 1234);
        Start();
        Assert.All(Enumerable.Range(1, 3), i => Assert.Equal("1234", MenuHandler.Instance.Text_TotalCoins[i - 1].text));
        // All seven store buttons are compared in order, so a reordered price list breaks this
        // test as well as a wrong price.
        Assert.Equal(new[] { "$0.99", "$2.99", "$4.99", "$7.99", "$9.99", "$1.99", "$3.99" }, MenuHandler.Instance.Text_InApBtn.Select(t => t.text));
        Assert.True(Shown("Menu_UI"));
        // The sign-in label is checked only after one second of game time has passed.
        Run("wait 1");
        Assert.Equal("Sign In", MenuHandler.Instance.GPlus_Text.text);
    }

    /// <summary>
    /// Returns the index of every active page in UI_Objs; a one-element result means exactly one
    /// page is showing, which each step below expects.
    /// </summary>
    static int[] Pages() => UI_Handler._instance.UI_Objs.Select((page, i) => page.activeSelf ? i : -1).Where(i => i >= 0).ToArray();

    [Fact]
    public void EachMenuButtonShowsItsPageAndAnUnknownNameChangesNothing()
    {
        Start();
        // Each pair is a button and the single page index expected after it. Order matters because
        // back buttons such as Set_Back and Btn_FreeBack return to wherever the previous step
        // left. Btn_FreeBack appears twice, once after each free-coins opener.
        var pages = new (string, int)[]
        {
            ("Btn_Play", 5), ("Btn_Settings", 2), ("Btn_Store", 3), ("Btn_Packs", 4), ("Set_Back", 1), ("Btn_PacksSet", 7),
            ("Btn_PacksStore", 7), ("Btn_Home", 1), ("Btn_PacksTheme", 7), ("FreeCash_Btn", 6), ("FreeCash_Back", 5),
            ("Btn_Forest", 5), ("Btn_LSBack", 4), ("Btn_PacksLS1", 7), ("Btn_PacksLS2", 7), ("Btn_FreeCoins1", 8),
            ("Btn_FreeBack", 4), ("Btn_FreeCoins2", 8), ("Btn_FreeBack", 4), ("Btn_Rate", 9), ("Btn_RateYes", 10), ("Btn_RateNo", 1), ("Btn_BonusClaim", 1)
        };
        foreach (var (button, page) in pages)
        {
            Run("MenuHandler OnBtnClick " + button);
            Assert.Equal(new[] { page }, Pages());
        }
        // Opening packs from the store and pressing back lands on the store page, 3, which the
        // unknown button must leave untouched.
        Run("MenuHandler OnBtnClick Btn_PacksStore", "MenuHandler OnBtnClick Btn_PacksBack");
        Assert.Equal(new[] { 3 }, Pages());
        Run("MenuHandler OnBtnClick Btn_Nothing");
        Assert.Equal(new[] { 3 }, Pages());
    }

    [Fact]
    public void WelcomeBonusIsOfferedOnFirstStartOnly()
    {
        Start();
        Assert.True(Shown("UI_Objs1"));
        // Claiming the first-start bonus raises every coin label from zero to 500 and hides the
        // panel; after Restart the panel stays hidden and the 500 persists.
        Run("MenuHandler OnBtnClick Btn_BonusClaim");
        Assert.All(MenuHandler.Instance.Text_TotalCoins, label => Assert.Equal("500", label.text));
        Assert.False(Shown("UI_Objs1"));
        Restart();
        Assert.False(Shown("UI_Objs1"));
        Assert.Equal("500", TextOf("Text_TotalCoins1"));
    }

    [Fact]
    public void SoundTogglesAndTheButtonClipPlaysAtTheMainCamera()
    {
        (string, float, string) Sound() => (PlayerPrefs.GetString("Sound"), AudioListener.volume, MenuHandler.Instance.Btn_Sound.sprite.name);
        // Sound() bundles the saved preference, the listener volume and the button sprite so one
        // assertion checks that all three agree.
        Start();
        Run("MenuHandler SwitchSound");
        Assert.Equal(("Off", 0f, "Sound_Off"), Sound());
        // Off must survive a restart, not only the toggle itself.
        Restart();
        Assert.Equal(("Off", 0f, "Sound_Off"), Sound());
        Run("MenuHandler SwitchSound");
        Assert.Equal(("On", 1f, "Sound_On"), Sound());
        Run("BtnAct_AdsRelated Btn_Sound");
        // The click sound is logged with the position of the active camera: MainCamera in the menu
        // and VehicleCam once the game scene has a spawned player.
        Assert.Equal(1, Count("[Audio] BUTTON played at " + Find("MainCamera").transform.position));
        // This sequence enters the game scene and spawns a rider so that VehicleCam exists.
        Run("CharSelection FinalCharSelected", "wait 2", "hit Character DummyBike1", "CarUpgradeManager LoadGame", "GameManager Spawn_MyPlayer_withBike", "BtnAct_AdsRelated Btn_Sound");
        Assert.Equal(1, Count("[Audio] BUTTON played at " + Find("VehicleCam").transform.position));
    }

    [Fact]
    public void DailyBonusOpensOnTheDayDueAndClaimingPaysThatDay()
    {
        Start();
        // On a first start, day one is due and only its claim button is shown.
        Assert.True(Shown("DailyBonus_UI"));
        Assert.True(Shown("ClaimButtons1") && !Shown("ClaimButtons2"));
        // The current culture is saved here and restored after the restart so later tests do not
        // run under de-DE.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        // Claiming index 0 pays 500 from zero coins and closes the page.
        Run("DailyBonusPage ClaimButtonClick 0");
        Assert.Equal(500, Coins);
        Assert.False(Shown("DailyBonus_UI"));
        // The claim time reads back after the locale changes.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Restart();
        CultureInfo.CurrentCulture = culture;

        // A claim five minutes old is not yet a day old, so the page stays closed.
        PlayerPrefs.SetString("DailyCoins", DateTime.Now.AddMinutes(-5).ToString());
        Restart();
        Assert.False(Shown("DailyBonus_UI"));

        // Going back one day and one minute makes the next day due; with day one claimed, that is
        // ClaimButtons2.
        PlayerPrefs.SetString("DailyCoins", DateTime.Now.AddDays(-1).AddMinutes(-1).ToString());
        Restart();
        Assert.True(Shown("ClaimButtons2") && !Shown("ClaimButtons1"));
        // Left unclaimed, the same day is offered again.
        Restart();
        Assert.True(Shown("ClaimButtons2") && !Shown("ClaimButtons1"));
        // Index 1 pays 1000 on top of 500, giving 1500, and advances DayKey to 2.
        Run("DailyBonusPage ClaimButtonClick 1");
        Assert.Equal(2, PlayerPrefs.GetInt("DayKey"));
        Assert.Equal(1500, Coins);
        Assert.Equal("1500", TextOf("Text_TotalCoins1"));
        Assert.False(Shown("DailyBonus_UI"));
    }

    [Fact]
    public void HeroChoiceStopsAtTheEndsAndLoadsTheGameWithIt()
    {
        Start();
        // Pressing previous on the first hero keeps HeroNumber at 1 instead of wrapping round.
        Run("CharSelection ShowCharOne", "CharSelection PrevChar_Pressed");
        Assert.Equal(1, CharSelection.HeroNumber);
        Run("CharSelection NextChar_Pressed");
        Assert.True(Shown("Heros2") && !Shown("Heros1") && !Shown("Heros3"));
        // Two more presses of next from hero 2 reach hero 3 and then stay there.
        Run("CharSelection NextChar_Pressed", "CharSelection NextChar_Pressed");
        Assert.True(Shown("Heros3") && !Shown("Heros2"));
        // Stepping back selects hero 2. After one second the loading screen is up, and after
        // another the game scene shows Players2.
        Run("CharSelection PrevChar_Pressed", "CharSelection FinalCharSelected", "wait 1");
        Assert.True(Shown("LoadingBG"));
        Run("wait 1");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Players2") && !Shown("Players1"));
    }

    [Fact]
    public void MenuSceneryRunsOnTime()
    {
        Start();
        // Waits add up from Start to 0.5, 1.9, 2.1, 3.5, 5.1 and 10.1 seconds, and each assertion
        // pins the spider state or light intensity at one of those points.
        var spider = Find("AnimFLy").GetComponent<Animator>();
        var light = Find("LightShow").GetComponent<Light>();
        // The menu begins scaled below 1 and reaches full size by 0.5 s, while the light is still
        // fading in between 1 and 49.
        Assert.True(Find("Menu_UI").transform.localScale.x < 1);
        Run("wait 0.5");
        Assert.InRange(light.intensity, 1, 49);
        Assert.Equal(1, Find("Menu_UI").transform.localScale.x);
        Run("wait 1.4");
        // At 1.9 s the light peaks at 50 with the spider in state 0; by 3.5 s the light is off
        // again.
        Assert.Equal((0, 50f), (spider.GetInteger("SpiderAction"), light.intensity));
        Run("wait 0.2");
        Assert.Equal(1, spider.GetInteger("SpiderAction"));
        Run("wait 1.4");
        Assert.Equal(0, light.intensity);
        Run("wait 1.6");
        Assert.Equal(2, spider.GetInteger("SpiderAction"));
        Run("wait 5");
        Assert.Equal(3, spider.GetInteger("SpiderAction"));

        // MenuPage's tween of the settings page plays once the page is shown.
        Run("MenuHandler OnBtnClick Btn_Settings", "wait 0.2");
        // 0.2 s after opening, the settings page is still mid-tween; by 0.6 s it is at full scale.
        Assert.NotEqual(1, Find("Settings_UI").transform.localScale.x);
        Run("wait 0.4");
        Assert.Equal(1, Find("Settings_UI").transform.localScale.x);
    }
}
