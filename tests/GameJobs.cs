/*
 * Walks the game from the menu through the bike shop, riding, level end, pause and scene changes,
 * checking saved coins and unlocks, which named objects exist, camera and time state, and the ad
 * and social lines written to the console. Each fact starts from GameTest's emptied saved data and
 * reset statics, reaches GameScene through ToGame or Ride, then issues commands with Run, where
 * "wait n" lets time pass. Shown is true when Find returns an object, and Count counts captured
 * output lines containing the text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameJobs : GameTest
{
    [Fact]
    public void GameSetsUpOneThemeAndTakesTheRampsInTurn()
    {
        ToGame();
        var game = GameManager.Instance;
        // Of the first three environments, only the one at ThemeValue is active; with ThemeValue 1
        // the filter yields just {1}.
        Assert.Equal(new[] { game.ThemeValue }, Enumerable.Range(0, 3).Where(i => game.Environments[i].activeSelf));
        // Theme 0 picks its skybox by rainValue, and every other theme uses Skyy[0].
        Assert.Same(game.Skyy[game.ThemeValue == 0 ? game.rainValue : 0], RenderSettings.skybox);
        Assert.Equal(game.ThemeValue == 2, Shown("SnowParticle"));
        Assert.Equal(1, Count("[Ads] RequestInterstitial"));
        Run("wait 3.2");
        // Compared to three decimal places.
        Assert.Equal(0.75f, game.PlayArea_BGS.volume, 3);
        // Each Retry brings up the next ramp, and the third wraps back to Ramps1.
        foreach (string ramp in new[] { "Ramps2", "Ramps3", "Ramps1" })
        {
            Run("BtnAct_AdsRelated Retry_Pressed", "wait 2");
            Assert.Equal(new[] { ramp }, GameManager.Instance.Ramps.Where(r => r.activeSelf).Select(r => r.name));
        }
    }

    [Fact]
    public void BikeShopPricesBuysUnlocksAndHides()
    {
        ToGame();
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 1500);
        Run("hit Character DummyBike3");
        // 1500 coins are enough for the 1000 price, so the buy below goes through.
        Assert.Equal(("1000", "Watch 1 Video(s) to Unlock"), (TextOf("Text_Price"), TextOf("Text_VideoCount")));
        Run("CarUpgradeManager Check_Buy");
        // 1500 − 1000 leaves 500.
        Assert.Equal(500, Coins);
        Assert.True(Shown("Btn_Play") && !Shown("Btn_Buy"));
        Run("leave Character DummyBike3");
        // Leaving the bike hides Play, Buy and Share together.
        Assert.False(Shown("Btn_Play") || Shown("Btn_Buy") || Shown("ShareButton"));

        Run("hit Character DummyBike4", "BtnAct_AdsRelated Call_RewardVideo 1");
        // After one of the bike's videos, the count text takes this spaced wording.
        Assert.Equal("Watch   1   Video(s)  To   Unlock", TextOf("Text_VideoCount"));
        Run("BtnAct_AdsRelated Call_RewardVideo 1");
        // After buying bike 3 and finishing bike 4's videos, the first, third and fourth places
        // are "1".
        Assert.Equal("1011000000", PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Bike));

        Run("leave Character DummyBike4", "hit Character DummyBike2");
        Assert.True(Shown("ShareButton"));
        Run("CarUpgradeManager ShareToUnlock_FB");
        Assert.True(Shown("Btn_Play") && !Shown("ShareButton"));
        Run("CarUpgradeManager LoadGame", "CarUpgradeManager ShowPacks");
        // LoadGame records the bike chosen through Share.
        Assert.Equal(2, StaticVariables.my_bikeSelected);
        Assert.True(Shown("Packs"));
        Run("CarUpgradeManager HidePacks");
        Assert.False(Shown("Packs"));
    }

    [Fact]
    public void RidingSwitchesCamerasAtRampAndStunt()
    {
        ToGame();
        Run("hit Character DummyBike2", "CarUpgradeManager LoadGame", "GameManager Spawn_MyPlayer_withBike");
        var bike = Find("Vehicle");
        Assert.Equal("PlayerVehicle2(Clone)", bike.name);
        Assert.Equal(Find("DummyBike2").transform.position, bike.transform.position);
        // The shop's dummy bike is scaled to zero and the rider spawns where it stood.
        Assert.Equal(Vector3.zero, Find("DummyBike2").transform.localScale);
        Assert.False(Shown("Character") || Shown("Conrols_UI"));
        Run("wait 1");
        // Two seconds after spawning, the controls are still hidden; they show by 3 s, and the
        // camera view changes from 2 to 1 by 5.5 s.
        Assert.Equal(2, CameraFollow.camviewvalue);
        Run("wait 2");
        Assert.True(Shown("Conrols_UI"));
        Run("wait 2.5");
        Assert.Equal(1, CameraFollow.camviewvalue);
        Run("VehicleCam CameraSwitch");
        Assert.Equal(2, CameraFollow.camviewvalue);

        // Theme 0 with rain set makes the ramp start the rain particles checked below.
        GameManager.Instance.ThemeValue = 0;
        GameManager.Instance.rainValue = 1;
        Run("hit Vehicle Ramp");
        var cam = Find("VehicleCam");
        Assert.True(cam.GetComponent<SmoothFollow>().enabled && !cam.GetComponent<CameraFollow>().enabled);
        Run("wait 2.2");
        Assert.Equal(2.7f, SmoothFollow.Instance.distance);
        Assert.Same(Find("Player").transform, SmoothFollow.Instance.target);
        Assert.True(Shown("RainParticle"));

        Run("hit Vehicle Stunt", "wait 0.1");
        // A stunt switches to view 3 on the side camera at half time scale, and this is undone
        // within about 2.2 s.
        Assert.Equal((3, 0.5f), (CameraFollow.camviewvalue, Time.timeScale));
        Assert.Same(Find("SideCam").transform, cam.transform.parent);
        Run("wait 2.1");
        Assert.Equal((1, 1f), (CameraFollow.camviewvalue, Time.timeScale));
    }

    static void Stunts(int count)
    {
        // Each 2.5 s wait lets one stunt's slow motion end before the next.
        for (int i = 0; i < count; i++) Run("hit Vehicle Stunt", "wait 2.5");
    }

    [Fact]
    public void LevelCompletePaysByStuntsThenShowsAdRatingAndScore()
    {
        PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Bike, "1011000000");
        Ride(1);
        int coins = Coins;
        Stunts(2);
        Run("hit LevelCompleteConditionCheck outerCollider");
        // Two stunts pay 200, 100 each; DoubleRewardPaysAgainOnce's three stunts pay 300.
        Assert.Equal(("Fantastic!", "200"), (TextOf("Title_Text"), TextOf("Reward_Text")));
        Assert.Equal(coins + 200, Coins);
        Assert.Equal((coins + 200).ToString(), TextOf("Avail_Cash_Text"));
        // The trailing space stops an ID ending in 2 from also matching longer IDs such as _20;
        // with two stunts only 2 and 3 are reported.
        Assert.Equal(new[] { "2", "3" }, new[] { "2", "3", "4" }.Where(n => Count("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER_" + n + " ") == 1));
        // The level-complete interstitial comes one second after the finish, not at once.
        Assert.Equal(0, Count("[Ads] Interstitial LevelCompleted"));
        Run("wait 1");
        Assert.Equal(1, Count("[Ads] Interstitial LevelCompleted"));
        Assert.True(Shown("Ratepopup_UI"));
        Assert.Equal(1, Count("[Social] ReportScore LEADERBOARD_ID_PLACEHOLDER " + (coins + 200)));

        // With no-ads bought, a second finish logs no further interstitial, so the count stays at
        // 1.
        Saved.NoadsPurchased = true;
        Run("hit LevelCompleteConditionCheck outerCollider", "wait 1");
        Assert.Equal(1, Count("[Ads] Interstitial LevelCompleted"));
    }

    [Fact]
    public void FailedLevelPaysNothing()
    {
        Ride(1);
        int coins = Coins;
        Stunts(1);
        Run("hit Vehicle Fail", "wait 1");
        Assert.Equal(("Failed!", "0"), (TextOf("Title_Text"), TextOf("Reward_Text")));
        Assert.Equal(coins, Coins);
        // A failed level leaves the double-reward button disabled.
        Assert.False(Find("DoubledReward_Btn").GetComponent<Button>().interactable);
    }

    [Fact]
    public void DoubleRewardPaysAgainOnce()
    {
        Ride(1);
        Stunts(3);
        Run("hit LevelCompleteConditionCheck outerCollider");
        // Read after the finish, so the video's 300 is measured on its own.
        int coins = Coins;
        Run("BtnAct_AdsRelated Call_RewardVideo 3");
        Assert.Equal(coins + 300, Coins);
        Assert.False(Shown("DoubledReward_Btn"));
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeRestoresThem()
    {
        Ride(1);
        Run("GameManager Pause_Show", "wait 1");
        Assert.True(Shown("Pause_UI") && Shown("Conrols_UI"));
        Assert.Equal(1, Count("[Ads] Interstitial PauseToHome"));
        Run("wait 1");
        // Two seconds after Pause_Show, the controls are hidden and both sound and time are at
        // zero.
        Assert.Equal((false, 0f, 0f), (Shown("Conrols_UI"), AudioListener.volume, Time.timeScale));
        Run("GameManager Pause_Hide");
        Assert.Equal((true, 1f, 1f), (Shown("Conrols_UI"), AudioListener.volume, Time.timeScale));
        // Resuming leaves Pause_UI's first child inactive.
        Assert.False(GameManager.Instance.Pause_UI.transform.GetChild(0).gameObject.activeSelf);
        // A resume, or Home, within the pause's 1.5 s leaves the game running.
        Run("GameManager Pause_Show", "wait 1", "GameManager Pause_Hide", "wait 1");
        Assert.Equal((true, 1f, 1f), (Shown("Conrols_UI"), AudioListener.volume, Time.timeScale));
        Run("GameManager Pause_Show", "wait 1", A + "Home_Pressed", "wait 2");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HomeRetryAndNextLoadTheirScenes()
    {
        ToGame();
        Run("BtnAct_AdsRelated Home_Pressed", "wait 2");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Menu_UI") && !Shown("Heros1"));
        Run("CharSelection FinalCharSelected", "wait 2");
        var first = GameManager.Instance;
        Run("BtnAct_AdsRelated Retry_Pressed", "wait 2");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        // Retry reloads GameScene, which brings a new GameManager.
        Assert.NotSame(first, GameManager.Instance);
        // Next, pressed before the level-complete mute, still leaves the sound on.
        Run("hit Character LevelCompleteConditionCheck", "wait 2", "BtnAct_AdsRelated Next_Pressed", "wait 2");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        // The menu scene after Next opens at character selection rather than the main menu.
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Shown("Heros1") && Shown("CharSel_UI") && !Shown("Menu_UI"));
    }
}
