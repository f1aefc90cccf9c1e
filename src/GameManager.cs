/*
 * Runs one play session of a bike stunt scene. On start it picks a random environment, skybox and
 * weather and cycles through three ramps, then spawns the chosen bike in place of a placeholder
 * and switches cameras around the ramp jump. At the end of a run it shows a shared result page,
 * turns the stunt count into coins stored in PlayerPrefs, triggers ad, rating, leaderboard and
 * achievement calls, and crossfades the music. Pause freezes time and mutes audio after a delay.
 * The loading page starts an async scene load once a tween reaches 1, and static fields carry the
 * level number and ramp counter across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check for an existing instance, so the most recently awoken manager is
    /// the one other scripts reach.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Flat table grouped by character: each character owns NO_OF_VEHICLES consecutive entries,
    /// indexed in Spawn_MyPlayer_withBike.
    /// </summary>
    public GameObject[] PlayerVehicle;
    /// <summary>
    /// Placeholder bikes, one per bike number, whose transforms set where and how the real vehicle
    /// spawns.
    /// </summary>
    public GameObject[] DummyBikes;
    public Camera VehicleCam;
    public GameObject Character;
    public Canvas Joystick_UI;
    public Canvas PlayArea_UI;
    public GameObject LevelComplete_UI;
    public GameObject Pause_UI;
    public GameObject Conrols_UI;
    public GameObject DoubledReward_Btn;
    public GameObject Ratepopup_UI;

    /// <summary>
    /// Used as the number of bikes per character, as the wrap point of PresentLevel and as the top
    /// of the reward tiers.
    /// </summary>
    public const int NO_OF_VEHICLES = 10;
    /// <summary>
    /// Static, so it survives scene reloads; Start advances it once per game scene.
    /// </summary>
    public static int PresentLevel = 1;

    public GameObject[] Environments;
    public GameObject[] Ramps;
    public GameObject RainParticle;
    public GameObject SnowParticle;
    /// <summary>
    /// Static counter that steps 1, 2, 3 across scene loads to pick which ramp is shown.
    /// </summary>
    public static int Ramp_Count;
    public Light DirectionLight;
    public Material[] Skyy;
    public Text Reward_Text;
    public Text Avail_Cash_Text;
    public Text Title_Text;

    public AudioSource PlayArea_BGS;
    public AudioSource LevelComp_BGS;

    /// <summary>
    /// Both are rerolled in ShowSelected_RampsGround and read later by RainOn, so RainOn depends on
    /// that order.
    /// </summary>
    public int ThemeValue;
    public int rainValue;

    /// <summary>
    /// Holds the stunt count and then the scaled reward; reused by both result pages.
    /// </summary>
    int myCount;
    /// <summary>
    /// Kept after a level complete so DoubledReward can add the same amount a second time.
    /// </summary>
    int RewardCash;

    public Image LoadingBG;
    public GameObject[] LoadingPageStuff;

    private void Awake()
    {
        // Hides gameplay UI and weather until the bike is spawned or a theme enables them.
        Instance = this;

        PlayArea_UI.gameObject.SetActive(false);
        Conrols_UI.SetActive(false);
        RainParticle.SetActive(false);
        SnowParticle.SetActive(false);

    }

    // Use this for initialization
    void Start()
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.RequestInterstitial(PluginManager.Instance.RequestInterstitialIndex);
        }

        For_Sounds_BG();

        // Increments then wraps, so with NO_OF_VEHICLES at 10 a value of 9 becomes 10 and then 0;
        // the first game scene after launch sees 2.
        PresentLevel++;
        if (PresentLevel >= NO_OF_VEHICLES)
        {
            PresentLevel = 0;
        }

        ShowSelected_RampsGround();
    }

    void ShowSelected_RampsGround()
    {
        //Themes Stuff Here
        for (int i = 0; i < Environments.Length; i++)
        {
            Environments[i].SetActive(false);
        }
       
        // Random.Range with integers excludes the upper bound, giving themes 0 to 2 and rain 0 or
        // 1.
        ThemeValue = Random.Range(0, 3);//(0~2);
        rainValue = Random.Range(0, 2);
        
        print("rain value " + rainValue);

        switch (ThemeValue)
        {
            case 0:
                Environments[0].SetActive(true);
                // Only theme 0 uses rainValue: 1 selects the second skybox, which RainOn later
                // pairs with dimming and rain.
                if(rainValue == 0)
                {
                    RenderSettings.skybox = Skyy[0];
                }
                if (rainValue == 1)
                {
                    RenderSettings.skybox = Skyy[1];
                }

                
                break;
            case 1:
                Environments[1].SetActive(true);
                RenderSettings.skybox = Skyy[0];
                break;
            case 2:
                Environments[2].SetActive(true);
                SnowParticle.SetActive(true);
                RenderSettings.skybox = Skyy[0];
                break;
        }

        for (int i = 0; i < Ramps.Length; i++)
        {
            Ramps[i].SetActive(false);
        }

        // Incremented before the checks, so values run 1, 2, 3; resetting to 0 at 3 makes the next
        // load show the first ramp again.
        Ramp_Count++;
        Debug.Log("rampcount::" + Ramp_Count);

        if (Ramp_Count <= 1)
        {
            Ramps[0].SetActive(true);
            Debug.Log("rampcount::" + Ramp_Count);
        }
        else if (Ramp_Count == 2)
        {
            Ramps[1].SetActive(true);
            Debug.Log("rampcount::" + Ramp_Count);
        }
        else if (Ramp_Count == 3)
        {      

            Ramps[2].SetActive(true);
            Debug.Log("rampcount::" + Ramp_Count);

            Ramp_Count = 0;
        }
    }

    public void Spawn_MyPlayer_withBike()
    {
        // Both selections are 1-based. Example: character 2, bike 3 gives (2 - 1) * 10 + 3 = 13,
        // so PlayerVehicle[12] spawns at DummyBikes[2].
        int selectedVeh = ((StaticVariables.my_charactedSelected - 1) * NO_OF_VEHICLES) + StaticVariables.my_bikeSelected;

        GameObject Veh = Instantiate(PlayerVehicle[selectedVeh - 1], DummyBikes[StaticVariables.my_bikeSelected - 1].transform.position, Quaternion.identity);

        Veh.transform.rotation = DummyBikes[StaticVariables.my_bikeSelected - 1].transform.rotation;

        // The placeholder is hidden by zero scale and a disabled collider rather than by
        // deactivation, so its GameObject stays active.
        DummyBikes[StaticVariables.my_bikeSelected - 1].transform.localScale = new Vector3(0, 0, 0);
        DummyBikes[StaticVariables.my_bikeSelected - 1].GetComponent<BoxCollider>().enabled = false;
        VehicleCam.gameObject.SetActive(true);
        Character.SetActive(false);
        Joystick_UI.gameObject.SetActive(false);
        PlayArea_UI.gameObject.SetActive(true);
        // Controls appear three seconds after spawning; Invoke calls by name, so renaming
        // Show_Controls stops it without an error.
        Invoke("Show_Controls", 3);
    }

    void Show_Controls()
    {
        Conrols_UI.SetActive(true);
    }

    public void ChangeCamAtRamp()
    {
        // Detaching lets SmoothFollow move the camera on its own; only one of the two follow
        // scripts is enabled at a time.
        VehicleCam.transform.parent = null;
        VehicleCam.GetComponent<SmoothFollow>().enabled = true;
        VehicleCam.GetComponent<CameraFollow>().enabled = false;

        // Both run one second later: the follow values are applied after the switch, and rain
        // starts only for the rainy theme.
        Invoke("SetValuesChangeActive", 1f);

        Invoke("RainOn", 1);
    }
    void SetValuesChangeActive()

    {
        SmoothFollow.Instance.distance = 2.7f;
        SmoothFollow.Instance.height = 2.91f;
        SmoothFollow.Instance.heightDamping = 250;
        SmoothFollow.Instance.rotationDamping = 200;
    }


    public void ChangeCamAfterAtStunt()
    {
        VehicleCam.GetComponent<SmoothFollow>().enabled = false;
        VehicleCam.GetComponent<CameraFollow>().enabled = true;

        CameraFollow.camviewvalue = 3;
    }

    public void LevelComplete_Page()
    {
        For_LC_Sounds();

        // The body runs only when the run ended in success; the flag is cleared below, so a second
        // call pays nothing.
        if (StaticVariables.Is_LevelComplete == true && StaticVariables.Is_LevelFailed == false)
        {
            Conrols_UI.SetActive(false);
            LevelComplete_UI.SetActive(true);
            LevelComplete_UI.GetComponent<PageAnimHandler>().Call_TweenIn();

            myCount = BikeControl.count;

            // Tiers are tested in order, so counts up to 5 are Fantastic, 6 and 7 Great Stunt, 8
            // to 10 Awesome. Each tier pays count × 100, e.g. 7 gives 700. A count above
            // NO_OF_VEHICLES matches no tier and adds nothing.
            if (myCount <= 5)
            {
                myCount = myCount * 100;
                RewardCash = myCount;
                Reward_Text.text = string.Empty + RewardCash;
                Title_Text.text = "Fantastic!";

                PlayerPrefs.SetInt(StaticVariables.TotalCoins, PlayerPrefs.GetInt(StaticVariables.TotalCoins) + RewardCash);

            }
            else if (myCount <= 7 && myCount >= 5)
            {
                myCount = myCount * 100;
                RewardCash = myCount;
                Reward_Text.text = string.Empty + RewardCash;
                Title_Text.text = "Great Stunt!";

                PlayerPrefs.SetInt(StaticVariables.TotalCoins, PlayerPrefs.GetInt(StaticVariables.TotalCoins) + RewardCash);
            }
            else if (myCount <= NO_OF_VEHICLES && myCount >= 7)
            {
                myCount = myCount * 100;
                RewardCash = myCount;
                Reward_Text.text = string.Empty + RewardCash;
                Title_Text.text = "Awesome!";
                PlayerPrefs.SetInt(StaticVariables.TotalCoins, PlayerPrefs.GetInt(StaticVariables.TotalCoins) + RewardCash);
            }

            StaticVariables.Is_LevelComplete = false;

            UpdateCash();

            // myCount is zero here only when the stunt count was zero, leaving nothing to double.
            if (myCount == 0)
            {
                DoubledReward_Btn.SetActive(false);
            }

        }

        // Runs a second after the page opens and regardless of the flags above, as does the
        // achievement check.
        Invoke("Call_LC_Ad_Here", 1f);

        CheckAch_Unlock();

    }

    public void Call_LC_Ad_Here()
    {
        // The ad is skipped after the no-ads purchase and the rate popup once rated; the
        // leaderboard receives the total coins, not this run's reward.
        if (PluginManager.Instance && !GameDataHandler.Instance.GameData.NoadsPurchased)
        {
            PluginManager.Instance.ShowLevelCompletedInterstitialAd();
        }

        if (PluginManager.Instance && !GameDataHandler.Instance.GameData.isRated)
        {
            PluginManager.Instance.ShowRatePopUp(PresentLevel);
        }

        if (PluginManager.Instance)
        {
            PluginManager.Instance.PushScoreToLeaderboard("LEADERBOARD_ID_PLACEHOLDER", PlayerPrefs.GetInt(StaticVariables.TotalCoins));
        }
    }

    public void LevelFail_Page()
    {
        For_LC_Sounds();

        // The failure page reuses the level-complete panel and changes only the title.
        if (StaticVariables.Is_LevelComplete == false && StaticVariables.Is_LevelFailed == true)
        {
            Joystick_UI.gameObject.SetActive(false);
            PlayArea_UI.gameObject.SetActive(true);
            Conrols_UI.SetActive(false);

            LevelComplete_UI.SetActive(true);
            LevelComplete_UI.GetComponent<PageAnimHandler>().Call_TweenIn();

            myCount = BikeControl.count;

            Debug.Log("how much cold::" + myCount);

            Title_Text.text = "Failed!";

            if (myCount <= NO_OF_VEHICLES)
            {
                // Multiplying by zero means a failed run pays 0: TempCash is stored as 0 and added
                // to the total, leaving it unchanged.
                myCount = myCount * 0;
                PlayerPrefs.SetInt(StaticVariables.TempCash, myCount);
                Reward_Text.text = string.Empty + PlayerPrefs.GetInt(StaticVariables.TempCash, myCount);
            }

            PlayerPrefs.SetInt(StaticVariables.TotalCoins, PlayerPrefs.GetInt(StaticVariables.TotalCoins) + PlayerPrefs.GetInt(StaticVariables.TempCash));
            StaticVariables.Is_LevelFailed = false;

            UpdateCash();

            // myCount is zero after the step above, so the double button stays visible but cannot
            // be pressed.
            if (myCount == 0)
            {
                DoubledReward_Btn.GetComponent<Button>().interactable = false;
            }

        }
        Invoke("Call_LF_Ad_Here", 1f);

    }

    public void Call_LF_Ad_Here()
    {
        
    }

    //Achievements
    public void CheckAch_Unlock()
    {        
        // Each character holds one bike's unlock state; the string needs at least ten characters,
        // or the indexing below throws.
        char[] Unlocks_Bike = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Bike).ToCharArray();


        // The first achievement fires when PresentLevel is 1, which Start produces from a stored
        // 0.
        if(PresentLevel == 1)
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_1", 100);
        }

        // Indexes 2 to 9 each map to one achievement reported at full progress; indexes 0 and 1
        // are not checked.
        if (Unlocks_Bike[2].Equals('1'))
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_2", 100);
        }

        if (Unlocks_Bike[3].Equals('1') )
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_3", 100);
        }

        if (Unlocks_Bike[4].Equals('1'))
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_4", 100);
        }

        if (Unlocks_Bike[5].Equals('1'))
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_5", 100);
        }

        if (Unlocks_Bike[6].Equals('1'))
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_6", 100);
        }

        if (Unlocks_Bike[7].Equals('1'))
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_7", 100);
        }

        if (Unlocks_Bike[8].Equals('1'))
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_8", 100);
        }

        if (Unlocks_Bike[9].Equals('1'))
        {
            GooglePlayGamesHandler.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_9", 100);
        }
    }



    public void Pause_Show()
    {
        Pause_UI.SetActive(true);
        Pause_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
        // The delay lets the tween-in play before DelayAfter sets timeScale to 0, which would halt
        // scaled-time animation.
        Invoke("DelayAfter", 1.5f);

        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowPauseToHomeInterstitalAd();
        }
    }

    public void DelayAfter()
    {
        Conrols_UI.SetActive(false);
        // Mutes all audio globally and freezes scaled time; Pause_Hide restores both.
        AudioListener.volume = 0;
        Time.timeScale = 0;
    }


    public void Pause_Hide()
    {
        // Time is restored before the tween-out so the closing animation is able to run. A resume
        // within 1.5 s cancels the pending DelayAfter.
        CancelInvoke("DelayAfter");
        Time.timeScale = 1;
        Pause_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        Conrols_UI.SetActive(true);
        Pause_UI.SetActive(true);
        AudioListener.volume = 1;
    }

    public void DoubledReward()
    {
        Debug.Log("mycount" + PlayerPrefs.GetInt(StaticVariables.TempCash));

        DoubledReward_Btn.SetActive(false);
        // Adds RewardCash again on top of what LevelComplete_Page already paid, doubling the
        // reward: 700 earned becomes 1400 in total. The button is hidden first, so it cannot be
        // used twice.
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, PlayerPrefs.GetInt(StaticVariables.TotalCoins) + RewardCash);
        UpdateCash();
    }

    public void UpdateCash()
    {
        Avail_Cash_Text.text = string.Empty + PlayerPrefs.GetInt(StaticVariables.TotalCoins);       
    }


    public void LoadLoadingPageTo_Game()
    {
        // A mute or pause still pending from the page that is left would carry into the load.
        CancelInvoke("Off_Sound");
        CancelInvoke("DelayAfter");
        for (int i = 0; i < LoadingPageStuff.Length; i++)
        {
            // Each loading element runs its own move animation; the scene switch waits 0.6 s for
            // them.
            LoadingPageStuff[i].GetComponent<MoveUIBase>().CallStart();
        }
        Invoke("LoadLevelToGame", 0.6f);
    }

    void LoadLevelToGame()
    {
        LoadingBG.enabled = true;
        LoadingBG.transform.parent.gameObject.SetActive(true);

        // Only when Is_LoadedFromMenu is set, a linear 0-to-1 tween starts after 0.5 s, lasts 0.5
        // s and feeds FillAmountValue each frame. When the flag is false the loading image shows
        // but no scene is loaded.
        if (StaticVariables.Is_LoadedFromMenu)
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "onupdate", "FillAmountValue", "delay", 0.5f));
    }

    void FillAmountValue(float currentVal)
    {
        // The tween's final update reaches 1, so the async load of MenuScene starts there and is
        // handed to ProgressBar to track.
        if (currentVal >= 1)
        {
            ProgressBar.Instance.AsyncOperationObj =  Application.LoadLevelAsync("MenuScene");
            Debug.Log("loadScene: MenuScene");
        }
    }
    //Loading Page End

    //Redundant Code For Loading Page

    public void LoadLoadingPageToGame_FromGame()
    {
        // Mirrors LoadLoadingPageTo_Game, including cancelling a pending mute and pause, but the
        // chain below is gated by Is_LoadedFromGame and loads GameScene.
        CancelInvoke("Off_Sound");
        CancelInvoke("DelayAfter");
        for (int i = 0; i < LoadingPageStuff.Length; i++)
        {
            LoadingPageStuff[i].GetComponent<MoveUIBase>().CallStart();
        }
        Invoke("LoadLevelToGame_FromGame", 0.6f);
    }

    void LoadLevelToGame_FromGame()
    {
        LoadingBG.enabled = true;
        LoadingBG.transform.parent.gameObject.SetActive(true);

        if (StaticVariables.Is_LoadedFromGame)
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "onupdate", "FillAmountValueGame", "delay", 0.5f));
    }

    void FillAmountValueGame(float currentVal)
    {
        if (currentVal >= 1)
        {
            // Same trigger at 1 as FillAmountValue, here for GameScene.
            ProgressBar.Instance.AsyncOperationObj = Application.LoadLevelAsync("GameScene");
            Debug.Log("loadScene: GameScene");
        }
    }
    
    void For_Sounds_BG()
    {
        // Gameplay music fades to 0.75 over 2 s after a 1 s delay. The level-complete source is
        // stopped right after, so its tween only presets the volume for a later Play.
        iTween.AudioTo(PlayArea_BGS.gameObject, iTween.Hash("audiosource", PlayArea_BGS, "volume", 0.75f, "time", 2f, "delay", 1f));
        iTween.AudioTo(LevelComp_BGS.gameObject, iTween.Hash("audiosource", LevelComp_BGS, "volume", 0.75f, "time", 2f, "delay", 2f));
        LevelComp_BGS.Stop();
    }

    void For_LC_Sounds()
    {
        // Crossfade: gameplay music fades to 0 while the level-complete music starts and rises to
        // 0.75, both over 0.75 s.
        iTween.AudioTo(PlayArea_BGS.gameObject, iTween.Hash("audiosource", PlayArea_BGS, "volume", 0f, "time", 0.75f));
        LevelComp_BGS.Play();
        iTween.AudioTo(LevelComp_BGS.gameObject, iTween.Hash("audiosource", LevelComp_BGS, "volume", 0.75f, "time", 0.75f));
        // AudioListener volume is global and stays 0 after this fires, until Pause_Hide or a
        // button that leaves the level sets it back to 1; leaving cancels it if still pending.
        Invoke("Off_Sound", 3f);
        
    }
    
    void Off_Sound()
    {
        AudioListener.volume = 0f;

    }

    public void RainOn()
    {
        // Only theme 0 with rainValue 1, the combination that chose Skyy[1]: the light dims from 1
        // to 0 over 1 s through UpdateVal, then ShowRainEffect turns the rain on.
        if (ThemeValue == 0 && rainValue == 1)
        {
           iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 1f,
            "onupdate", "UpdateVal", "oncomplete", "ShowRainEffect", "oncompletetarget", gameObject));
        }

    }

    void ShowRainEffect()
    {
        RainParticle.SetActive(true);

    }

    public void UpdateVal(float val)
    {
        // Called by the iTween onupdate callback with the current tween value, so the light tracks
        // the fade frame by frame.
        DirectionLight.intensity = val;
    }

}
