/*
 * Builds each scene's objects in code and wires them into the fields that the game's scripts read.
 * Register gives the scene manager one builder per scene name, and Host.Start calls it before
 * loading MenuScene; BuildPlugins makes the plugins object once. Every builder works through Make
 * and Many, which create, parent, tag and activate objects, and through Page or PageWithPanel,
 * which add the show-and-hide components. Object names matter beyond display, because Host.Find
 * looks objects up by name and then by tag, so typed commands reach exactly these objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds, in code, what the scenes hold in the editor: each object is named after the component it
/// holds or the field that holds it, array items numbered from 1, triggers after their tag.
/// </summary>
public static class Scenes
{
    public static void Register(bool checkList)
    {
        SceneManager.AddBuilder("MenuScene", BuildMenuScene);
        // The lambda keeps checkList until GameScene loads, so the flag given at start decides
        // whether each GameScene build adds a CheckList.
        SceneManager.AddBuilder("GameScene", () => BuildGameScene(checkList));
    }

    /// <summary>The one plugins object, kept across scene loads.</summary>
    public static void BuildPlugins()
    {
        // All handlers share one object, so PluginManager's DontDestroyOnLoad in Awake keeps every
        // one of them across scene loads.
        var plugins = new GameObject("PluginManager");
        plugins.AddComponent<GameDataHandler>();
        plugins.AddComponent<PluginManager>();
        plugins.AddComponent<BridgeManager_Caltavo>();
        plugins.AddComponent<InappPurchaseHandler>();
        plugins.AddComponent<GooglePlayGamesHandler>();
        plugins.AddComponent<FacebookHandler_CaltaVo>();
        plugins.AddComponent<AnalyticsHandler_CaltaVo>();
        plugins.AddComponent<CrashlyticsHandler_CaltaVo>();
        plugins.AddComponent<GameAnalytics_Handler_Caltavo>();
        plugins.AddComponent<LocalNotificationHandler_CaltaVo>();
        plugins.AddComponent<RS_SetPrefsHash>();
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent;
            // A child's local position is zeroed so it starts at its parent's origin; callers that
            // need an offset set localPosition afterwards, as Vehicle does.
            go.transform.localPosition = Vector3.zero;
        }
        // Activation comes last, so an object made inactive is skipped by Host.Find, which goes
        // through GameObject.Find, and by Show, which checks activeSelf.
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Names run from 1, so Many("Heros", 3, …) makes Heros1, Heros2 and Heros3 at array indices 0
    /// to 2.
    /// </summary>
    static GameObject[] Many(string field, int count, Transform parent, bool active = true) =>
        Enumerable.Range(1, count).Select(i => Make(field + i, parent, active)).ToArray();

    static T[] Many<T>(string field, int count, Transform parent) where T : Component, new() =>
        Enumerable.Range(1, count).Select(i => Make<T>(field + i, parent)).ToArray();

    /// <summary>A page that PageAnimHandler tweens in and out through its TweenHandler.</summary>
    static GameObject Page(string name, Transform parent, bool active = true)
    {
        var page = Make(name, parent, active);
        page.AddComponent<PageAnimHandler>();
        page.AddComponent<TweenHandler>();
        return page;
    }

    /// <summary>The loading page: LoadingBG inside its hidden parent, and the pieces that slide in.</summary>
    static (Image, GameObject[]) LoadingPage(Transform canvas)
    {
        // The ProgressBar object starts inactive, so LoadingBG, made as its child below, stays
        // hidden until that parent is activated.
        var page = Make<ProgressBar>("ProgressBar", canvas, false);
        var stuff = Many("LoadingPageStuff", 2, canvas);
        for (int i = 0; i < stuff.Length; i++)
        {
            // Each piece starts off to the left and its target keeps the same height: piece 0 goes
            // from (-800, 0) to (0, 0) and piece 1 from (-800, 200) to (0, 200), a move that
            // MoveUIBase.CallStart tweens over half a second.
            stuff[i].transform.localPosition = new Vector3(-800, 200 * i, 0);
            stuff[i].AddComponent<MoveUIBase>().TargetPosition = new Vector3(0, 200 * i, 0);
        }
        return (Make<Image>("LoadingBG", page.transform), stuff);
    }

    static void BuildMenuScene()
    {
        Transform canvas = Make("Canvas").transform;
        var settings = Page("Settings_UI", canvas);
        // MenuPage, MenuHandler and UI_Handler's slot 2 all share one Settings_UI page.
        Make<MenuPage>("MenuPage").Settings_UI = settings;

        var menu = Make<MenuHandler>("MenuHandler");
        menu.DailyBonus_UI = Page("DailyBonus_UI", canvas);
        menu.Menu_UI = Page("Menu_UI", canvas);
        menu.Settings_UI = settings;
        menu.Store_UI = Page("Store_UI", canvas);
        menu.Packs_UI = Page("Packs_UI", canvas);
        menu.CharSel_UI = Page("CharSel_UI", canvas);
        menu.CharSel_UI.AddComponent<RectTransform>();
        menu.SocialMedia_UI = Page("SocialMedia_UI", canvas);
        // The purchase-packs page starts hidden and holds the seven Text_InApBtn labels.
        var purchasePacks = Page("UI_Objs8", canvas, false);
        // One coins label per page, numbered by position: Text_TotalCoins1 under Menu_UI,
        // Text_TotalCoins2 under Store_UI and Text_TotalCoins3 under Packs_UI.
        menu.Text_TotalCoins = new[] { menu.Menu_UI, menu.Store_UI, menu.Packs_UI }
            .Select((page, i) => Make<Text>("Text_TotalCoins" + (i + 1), page.transform)).ToArray();
        menu.Text_InApBtn = Many<Text>("Text_InApBtn", 7, purchasePacks.transform);
        menu.Menu_BGS = Make<AudioSource>("Menu_BGS");
        // Background music is silenced here, and both game-scene sources are silenced the same
        // way.
        menu.Menu_BGS.volume = 0;
        menu.GPlus_Text = Make<Text>("GPlus_Text", menu.Settings_UI.transform);
        // Index 0 is the on sprite and index 1 the off sprite.
        menu.OnOff_Btns = new[] { new Sprite { name = "Sound_On" }, new Sprite { name = "Sound_Off" } };
        menu.Btn_Sound = Make<Image>("Btn_Sound", menu.Settings_UI.transform);
        (menu.LoadingBG, menu.LoadingPageStuff) = LoadingPage(canvas);

        // The order must match UI_Handler's page indices, because Enable_UIObj(i) shows entry i
        // and hides the rest. Names run one ahead of the index, so UI_Objs8 is index 7, purchase
        // packs. DailyBonus_UI is not in the list, so Enable_UIObj never hides it.
        Make<UI_Handler>("UI_Handler").UI_Objs = new[]
        {
            Page("UI_Objs1", canvas, false), menu.Menu_UI, menu.Settings_UI, menu.Store_UI, menu.Packs_UI, menu.CharSel_UI,
            menu.SocialMedia_UI, purchasePacks, Page("UI_Objs9", canvas, false), Page("UI_Objs10", canvas, false),
            Page("UI_Objs11", canvas, false)
        };

        var daily = Make<DailyBonusPage>("DailyBonusPage");
        Transform days = menu.DailyBonus_UI.transform;
        daily.daiyobj = menu.DailyBonus_UI;
        // There are seven of each, indexed 0 to 6 and named 1 to 7, all under the DailyBonus_UI
        // page, so hiding that page hides them all.
        daily.DailyBonusPriceText = Many<Text>("DailyBonusPriceText", 7, days);
        daily.ClaimButtons = Many<Button>("ClaimButtons", 7, days);
        daily.TodayText = Many<Text>("TodayText", 7, days);
        daily.OverText1 = Many<Text>("OverText1", 7, days);
        daily.TomorrowText2 = Many<Text>("TomorrowText2", 7, days);
        daily.Today_Pic = Many("Today_Pic", 7, days);
        daily.Over_Pic = Many("Over_Pic", 7, days);
        daily.Tomorrow_Pic = Many("Tomorrow_Pic", 7, days);

        var selection = Make<CharSelection>("CharSelection");
        selection.Heros = Many("Heros", 3, selection.transform);
        // The Animator sits on the first hero, Heros1.
        selection.SpidermanAnim = selection.Heros[0].AddComponent<Animator>();
        // It is tagged MainCamera so that a lookup by that tag finds it.
        selection.MainCamera = Make("MainCamera", tag: "MainCamera").AddComponent<Camera>();

        // The Animator and the script go on the same object.
        Make("AnimFLy").AddComponent<Animator>().gameObject.AddComponent<AnimFLy>();
        Make("LightShow").AddComponent<Light>().gameObject.AddComponent<LightShow>();
        Make<BtnAct_AdsRelated>("BtnAct_AdsRelated");
    }

    static void BuildGameScene(bool checkList)
    {
        Transform canvas = Make("Canvas").transform;
        var game = Make<GameManager>("GameManager");
        // Three vehicles are made per NO_OF_VEHICLES, named from PlayerVehicle1; Select passes
        // each number from the range to Vehicle.
        game.PlayerVehicle = Enumerable.Range(1, 3 * GameManager.NO_OF_VEHICLES).Select(Vehicle).ToArray();
        game.DummyBikes = Enumerable.Range(1, GameManager.NO_OF_VEHICLES).Select(i =>
        {
            var bike = Make("DummyBike" + i);
            // The bikes are spaced 6 units apart at depth 20: DummyBike1 at (6, 0, 20), DummyBike2
            // at (12, 0, 20).
            bike.transform.position = new Vector3(6 * i, 0, 20);
            bike.AddComponent<BoxCollider>();
            return bike;
        }).ToArray();

        // The vehicle camera starts inactive with SmoothFollow disabled, so the camera under
        // Character is the only active MainCamera-tagged object this builder makes.
        var cam = Make("VehicleCam", null, false, "MainCamera").AddComponent<Camera>();
        cam.gameObject.AddComponent<CameraFollow>();
        cam.gameObject.AddComponent<SmoothFollow>().enabled = false;
        game.VehicleCam = cam;

        // Tagged MyChar; the character's three Players children start hidden.
        game.Character = Make("Character", tag: "MyChar");
        game.Character.AddComponent<BoxCollider>();
        game.Character.AddComponent<MyCharToPlay>().Players = Many("Players", 3, game.Character.transform, false);
        Make("MainCamera", game.Character.transform, tag: "MainCamera").AddComponent<Camera>();

        game.Joystick_UI = Make<Canvas>("Joystick_UI", canvas);
        game.PlayArea_UI = Make<Canvas>("PlayArea_UI", canvas);
        game.Conrols_UI = Make("Conrols_UI", canvas);
        game.Avail_Cash_Text = Make<Text>("Avail_Cash_Text", game.PlayArea_UI.transform);
        game.LevelComplete_UI = PageWithPanel("LevelComplete_UI", canvas);
        // PageWithPanel makes Panel as the page's first child, so child 0 is the TweenHandler
        // panel that these texts and the button go under.
        Transform panel = game.LevelComplete_UI.transform.GetChild(0);
        game.Title_Text = Make<Text>("Title_Text", panel);
        game.Reward_Text = Make<Text>("Reward_Text", panel);
        game.DoubledReward_Btn = Make<Button>("DoubledReward_Btn", panel).gameObject;
        game.Pause_UI = PageWithPanel("Pause_UI", canvas);
        // It starts hidden; PluginManager.ShowRatePopUp activates it.
        game.Ratepopup_UI = Make("Ratepopup_UI", canvas, false);

        // A null parent keeps these at the scene root.
        game.Environments = Many("Environments", 3, null);
        game.Ramps = Many("Ramps", 3, null);
        game.RainParticle = Make("RainParticle");
        game.SnowParticle = Make("SnowParticle");
        game.DirectionLight = Make<Light>("DirectionLight");
        game.Skyy = new[] { new Material { name = "Skyy1" }, new Material { name = "Skyy2" } };
        game.PlayArea_BGS = Make<AudioSource>("PlayArea_BGS");
        game.LevelComp_BGS = Make<AudioSource>("LevelComp_BGS");
        game.PlayArea_BGS.volume = game.LevelComp_BGS.volume = 0;
        (game.LoadingBG, game.LoadingPageStuff) = LoadingPage(canvas);

        var shop = Make<CarUpgradeManager>("CarUpgradeManager");
        Transform buttons = shop.transform;
        shop.Btn_Buy = Make("Btn_Buy", buttons, false);
        // Nested under Btn_Buy, so the watch-video button and its count text show only while the
        // buy button is active.
        shop.Btn_WatchVideo = Make("Btn_WatchVideo", shop.Btn_Buy.transform);
        shop.Btn_Play = Make("Btn_Play", buttons, false);
        shop.Btn_UnLockAll = Make("Btn_UnLockAll", buttons);
        shop.ShareButton = Make("ShareButton", buttons, false);
        shop.Text_Price = Make<Text>("Text_Price", shop.Btn_Buy.transform);
        shop.Text_VideoCount = Make<Text>("Text_VideoCount", shop.Btn_WatchVideo.transform);
        shop.CarIndex = 1;
        // Both hold ten values, the first two zero in each; CarVideoCount is one
        // underscore-separated string rather than an array.
        shop.CarPrices = new[] { 0, 0, 1000, 2000, 3000, 4000, 5000, 6000, 8000, 10000 };
        shop.CarVideoCount = "0_0_1_2_2_3_3_4_4_5";
        shop.AvailCash_Text = Make<Text>("AvailCash_Text", buttons);
        shop.Packs = Make("Packs", buttons);
        shop.Text_InApBtn = Many<Text>("Text_InApBtn", 7, shop.Packs.transform);

        var finish = Make<LevelCompleteConditionCheck>("LevelCompleteConditionCheck");
        // The finish trigger sits 400 units along z.
        finish.transform.position = new Vector3(0, 0, 400);
        finish.gameObject.AddComponent<BoxCollider>();
        // Each trigger is named and tagged alike, matching BikeControl's Ramp, Stunt and Fail
        // cases, so Host's hit command with Stunt as the other object gives a BikeControl its
        // Stunt case.
        foreach (string trigger in new[] { "Ramp", "Stunt", "Fail" })
            Make(trigger, tag: trigger).AddComponent<BoxCollider>();
        Make<BtnAct_AdsRelated>("BtnAct_AdsRelated");
        // This runs only when the program was started with the CheckList argument.
        if (checkList) Make<CheckList>("CheckList");
    }

    static GameObject PageWithPanel(string name, Transform canvas)
    {
        // Unlike Page, the page starts hidden and its TweenHandler lives on a child Panel instead
        // of on the page itself.
        var page = Make(name, canvas, false);
        page.AddComponent<PageAnimHandler>();
        Make<TweenHandler>("Panel", page.transform);
        return page;
    }

    /// <summary>A rideable vehicle prefab: the hero's bike with its camera anchors and colliders.</summary>
    static GameObject Vehicle(int number)
    {
        // Tagged Vehicle, with BikeControl on the root so its trigger messages reach that script.
        var vehicle = Make("PlayerVehicle" + number, tag: "Vehicle");
        vehicle.AddComponent<BoxCollider>();
        vehicle.AddComponent<BikeControl>();
        Transform t = vehicle.transform;
        // Camera anchors are set by local offset: BACKCAM 8 units behind and 3 up, FRONTCAM 6
        // ahead and 2 up, SideCam 6 to the side. Each overrides the zero position Make gives a
        // child.
        Make("BACKCAM", t).transform.localPosition = new Vector3(0, 3, -8);
        Make("CAMPOS", t).transform.localPosition = new Vector3(0, 3, -6);
        Make("CUBECAM", t).transform.localPosition = new Vector3(0, 3, -6);
        Make("FRONTCAM", t).transform.localPosition = new Vector3(0, 2, 6);
        Make("PLAYERCAM", t).transform.localPosition = new Vector3(0, 1, 0);
        Make("SideCam", t, tag: "SideCam").transform.localPosition = new Vector3(6, 2, 0);
        Make("Player", t, tag: "Player");
        Make("outerCollider", t).AddComponent<BoxCollider>();
        // MakePrefab is called last, after every child and component is in place.
        PlayerLoop.MakePrefab(vehicle);
        return vehicle;
    }
}
