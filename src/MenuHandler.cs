/*
 * Drives the main menu scene. It restores the sound setting, fills the price labels and coin
 * count, and picks which pages tween in on start. Button presses arrive as names in OnBtnClick and
 * become UI_Handler page indices; pack and free-coin buttons first record where they came from in
 * static indices, so the back buttons can return there. A sign-in label is set after one second
 * and then polled every 2 seconds. Leaving for the game plays the loading-page animations, then
 * runs a timed tween that starts loading GameScene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MenuHandler : MonoBehaviour {

        /// <summary>
        /// Set in Awake so other scripts can reach this menu; a later instance replaces an earlier
        /// one.
        /// </summary>
        public static MenuHandler Instance;

        public GameObject DailyBonus_UI;
        public GameObject Menu_UI;
        public GameObject Settings_UI;
        public GameObject Store_UI;
        public GameObject Packs_UI;
        public GameObject CharSel_UI;
        public GameObject SocialMedia_UI;

        /// <summary>
        /// Set by Btn_Packs to 1, Btn_PacksSet to 2, Btn_PacksStore to 3, Btn_PacksTheme to 4,
        /// Btn_PacksLS1 to 5 and Btn_PacksLS2 to 6; Btn_PacksBack sends the player to the page with
        /// that same number.
        /// </summary>
        public static int _iPackIndex = 0;
        /// <summary>
        /// Set to 1 or 2 by the free-coins buttons; while it is still 0, Btn_FreeBack does nothing.
        /// </summary>
        public static int _iFreeindex = 0;

        public Text[] Text_TotalCoins;
        /// <summary>
        /// Price labels for in-app products 0 to 6, read by fixed index in Start and Btn_Packs, so
        /// at least seven entries are needed.
        /// </summary>
        public Text[] Text_InApBtn;

        public AudioSource Menu_BGS;
        public Text GPlus_Text;

        public Image LoadingBG;
        public GameObject[] LoadingPageStuff;

        /// <summary>
        /// Index 0 is the sound-on sprite and index 1 the sound-off sprite.
        /// </summary>
        public Sprite[] OnOff_Btns;
        public Image Btn_Sound;

        private void Awake()
        {
            Instance = this;

            // Coin labels are filled here already, and again at the end of Start.
            UpdateCash();
        }

        private void Start()
        {
           // The saved sound choice is kept and shown; a first start saves it as on.
           if (!PlayerPrefs.HasKey("Sound"))
               PlayerPrefs.SetString("Sound", "On");
           else if (PlayerPrefs.GetString("Sound") != "On")
           {
               // Any saved value other than On counts as off, so the off sprite is shown and all
               // audio is muted through the listener volume.
               Btn_Sound.sprite = OnOff_Btns[1];
               AudioListener.volume = 0;
           }

            //Start of InApp
            if (PluginManager.Instance)
                PluginManager.Instance.SetProductText(0, Text_InApBtn[0], PluginManager.InAppPriceType.Normal);
            if (PluginManager.Instance)
                PluginManager.Instance.SetProductText(1, Text_InApBtn[1], PluginManager.InAppPriceType.Normal);
            if (PluginManager.Instance)
                PluginManager.Instance.SetProductText(2, Text_InApBtn[2], PluginManager.InAppPriceType.Normal);
            if (PluginManager.Instance)
                PluginManager.Instance.SetProductText(3, Text_InApBtn[3], PluginManager.InAppPriceType.Normal);
            if (PluginManager.Instance)
                PluginManager.Instance.SetProductText(4, Text_InApBtn[4], PluginManager.InAppPriceType.Normal);
            if (PluginManager.Instance)
                PluginManager.Instance.SetProductText(5, Text_InApBtn[5], PluginManager.InAppPriceType.Normal);
            if (PluginManager.Instance)
                PluginManager.Instance.SetProductText(6, Text_InApBtn[6], PluginManager.InAppPriceType.Normal);
            //End of InApp

            if (DailyBonusPage.Instance.openThis)
            {
                DailyBonus_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
            }
            // Is_ShowLevels, set before this scene loads, sends the player straight to character
            // selection instead of the menu; it is cleared below so the next menu load shows the
            // menu again.
            if (!StaticVariables.Is_ShowLevels)
            {
                 print("no Is_ShowLevels");
                Menu_UI.GetComponent<PageAnimHandler>().Call_TweenIn();

            }
            // Character selection is tweened out in every case, so in the Is_ShowLevels branch its
            // tween-in runs after that reversal.
            CharSel_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            if (StaticVariables.Is_ShowLevels)
            {
                print("Is_ShowLevels");
                Menu_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
                CharSel_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
                // ShowCharOne is called by name 0.1 s later, after the page tweens have been
                // started.
                CharSelection.Instance.Invoke("ShowCharOne", 0.1f);
                StaticVariables.Is_ShowLevels = false;
            }
            Settings_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            Store_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            Packs_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            SocialMedia_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            UpdateCash();

            // The sign-in label is first set one second after start; CheckSignin then keeps it in
            // step.
            Invoke("CheckSignin", 1f);

            For_Sounds();
        }


        /// <summary>
        /// Sets the label from the current sign-in state, then schedules CheckSignInText 3 s later
        /// and every 2 s after, so a later sign-in or sign-out shows within about 2 s.
        /// </summary>
        public void CheckSignin()
        {
            if (GooglePlayGamesHandler.Instance.isSignIn)
            {
                GPlus_Text.text = "Sign Out";
               
            }
            else
            {
                GPlus_Text.text = "Sign In";
              
            }


InvokeRepeating("CheckSignInText", 3f, 2f);
        }
        /// <summary>
        /// Same label update as CheckSignin, but schedules nothing; it runs on the repeating timer.
        /// </summary>
        void CheckSignInText()
        {
            if (GooglePlayGamesHandler.Instance.isSignIn)
            {
                GPlus_Text.text = "Sign Out";

            }
            else
            {
                GPlus_Text.text = "Sign In";

            }

        }
        
        private void For_Sounds()
        {
            // Fades the menu music's volume to 0.75 over 2 seconds, from whatever level the source
            // starts at.
            iTween.AudioTo(Menu_BGS.gameObject, iTween.Hash("audiosource", Menu_BGS, "volume", 0.75f, "time", 2f));
            
        }

        /// <summary>
        /// Each button passes its own name; the switch turns it into a UI_Handler page index, and a
        /// name with no case does nothing.
        /// </summary>
        public void OnBtnClick(string Btn_Name)
        {
            switch (Btn_Name)
            {
                case "Btn_BonusClaim":
                    // Marks the welcome bonus as claimed and sets the coin total to 500, replacing
                    // any earlier balance rather than adding to it.
                    PlayerPrefs.SetInt(MyGameprefs.WelcomeBonus, 1);
                    PlayerPrefs.SetInt(StaticVariables.TotalCoins, 500);
                    UpdateCash();
                    UI_Handler._instance.Enable_UIObj(1);
                    break;

                case "Btn_Play":
                    UI_Handler._instance.Enable_UIObj(5);
                    break;

                case "Btn_Settings":
                    UI_Handler._instance.Enable_UIObj(2);
                    break;

                case "Btn_Store":
                    UI_Handler._instance.Enable_UIObj(3);
                    UpdateCash();
                    break;

                case "Btn_Packs":
                    // Recorded as 1, so a later Btn_PacksBack goes to page 1 even though this
                    // button opens page 4; the price labels are refreshed as in Start.
                    _iPackIndex = 1;
                    UI_Handler._instance.Enable_UIObj(4);
                    //Start of InApp
                    if (PluginManager.Instance)
                        PluginManager.Instance.SetProductText(0, Text_InApBtn[0], PluginManager.InAppPriceType.Normal);
                    if (PluginManager.Instance)
                        PluginManager.Instance.SetProductText(1, Text_InApBtn[1], PluginManager.InAppPriceType.Normal);
                    if (PluginManager.Instance)
                        PluginManager.Instance.SetProductText(2, Text_InApBtn[2], PluginManager.InAppPriceType.Normal);
                    if (PluginManager.Instance)
                        PluginManager.Instance.SetProductText(3, Text_InApBtn[3], PluginManager.InAppPriceType.Normal);
                    if (PluginManager.Instance)
                        PluginManager.Instance.SetProductText(4, Text_InApBtn[4], PluginManager.InAppPriceType.Normal);
                    if (PluginManager.Instance)
                        PluginManager.Instance.SetProductText(5, Text_InApBtn[5], PluginManager.InAppPriceType.Normal);
                    if (PluginManager.Instance)
                        PluginManager.Instance.SetProductText(6, Text_InApBtn[6], PluginManager.InAppPriceType.Normal);
                    //End of InApp
                    UpdateCash();
                    break;

                case "Set_Back":
                    UI_Handler._instance.Enable_UIObj(1);
                    break;

                case "Btn_PacksSet":
                    // The pack buttons here all open page 7 and differ only in the index they
                    // leave, which decides where Btn_PacksBack returns.
                    _iPackIndex = 2;
                    UI_Handler._instance.Enable_UIObj(7);
                    break;

                case "Btn_PacksStore":
                    _iPackIndex = 3;
                    UI_Handler._instance.Enable_UIObj(7);
                    break;

                case "Btn_Home":
                    UI_Handler._instance.Enable_UIObj(1);
                    break;

                case "Btn_PacksTheme":
                    _iPackIndex = 4;
                    UI_Handler._instance.Enable_UIObj(7);
                    break;

                case "FreeCash_Btn":
                    Debug.Log("---- FreeCash");
                    // The social media page is tweened in as well as switched to page 6;
                    // FreeCash_Back undoes both and goes to page 5.
                    SocialMedia_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
                    UI_Handler._instance.Enable_UIObj(6);
                    break;

                case "FreeCash_Back":
                    SocialMedia_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
                    UI_Handler._instance.Enable_UIObj(5);
                    break;

                case "Btn_Forest":
                    Debug.Log("---- Forest Levels");
                    UI_Handler._instance.Enable_UIObj(5);
                    break;

                case "Btn_LSBack":
                    UI_Handler._instance.Enable_UIObj(4);
                    break;

                case "Btn_PacksLS1":
                    _iPackIndex = 5;
                    UI_Handler._instance.Enable_UIObj(7);
                    break;

                case "Btn_PacksLS2":
                    _iPackIndex = 6;
                    UI_Handler._instance.Enable_UIObj(7);
                    break;

                case "Btn_PacksBack":
                    Check_EnablePage();
                    break;

                case "Btn_FreeCoins1":
                    _iFreeindex = 1;
                    UI_Handler._instance.Enable_UIObj(8);
                    break;

                case "Btn_FreeCoins2":
                    _iFreeindex = 2;
                    UI_Handler._instance.Enable_UIObj(8);
                    break;

                case "Btn_FreeBack":
                    // Goes to page 4 only after a free-coins button has set the index; with 0 the
                    // press is ignored.
                    if(_iFreeindex != 0)
                    {
                        UI_Handler._instance.Enable_UIObj(4);
                    } 
                    break;

                case "Btn_Rate":
                    UI_Handler._instance.Enable_UIObj(9);
                    break;

                case "Btn_RateYes":
                    UI_Handler._instance.Enable_UIObj(10);
                    break;

                case "Btn_RateNo":
                    UI_Handler._instance.Enable_UIObj(1);
                    break;
            }
        }
        /// <summary>
        /// Maps a recorded index of 1 to 6 onto the page with the same number. For example,
        /// Btn_PacksStore stores 3, so going back opens page 3, the page Btn_Store opens. Index 0,
        /// or any other value, changes nothing.
        /// </summary>
        void Check_EnablePage()
        {
            switch (_iPackIndex)
            {
                case 1:
                    UI_Handler._instance.Enable_UIObj(1);
                    break;

                case 2:
                    UI_Handler._instance.Enable_UIObj(2);
                    break;

                case 3:
                    UI_Handler._instance.Enable_UIObj(3);
                    break;

                case 4:
                    UI_Handler._instance.Enable_UIObj(4);
                    break;

                case 5:
                    UI_Handler._instance.Enable_UIObj(5);
                    break;

                case 6:
                    UI_Handler._instance.Enable_UIObj(6);
                    break;
            }
        }

        /// <summary>
        /// Writes the saved coin count into every coin label; a count that was never saved reads as
        /// 0 from PlayerPrefs.
        /// </summary>
        public void UpdateCash()
        {
            for (int i = 0; i < Text_TotalCoins.Length; i++)
                Text_TotalCoins[i].text = string.Empty + PlayerPrefs.GetInt(StaticVariables.TotalCoins);
        }

        /// <summary>
        /// Starts the MoveUIBase animation on each loading-page element, so every element needs
        /// that component, then shows the loading background 0.6 s later.
        /// </summary>
        public void LoadLoadingPageTo_Game()
        {
            for (int i = 0; i < LoadingPageStuff.Length; i++)
                LoadingPageStuff[i].GetComponent<MoveUIBase>().CallStart();

            Invoke("LoadLevelToGame", 0.6f);
        }

        /// <summary>
        /// Shows the loading background and its parent. The scene load starts only when
        /// Is_LoadedFromMenu is set: a linear 0-to-1 tween waits 0.5 s, runs for 0.5 s and calls
        /// FillAmountValue on each step, so loading begins about 1.6 s after
        /// LoadLoadingPageTo_Game.
        /// </summary>
        private void LoadLevelToGame()
        {
            LoadingBG.enabled = true;
            LoadingBG.transform.parent.gameObject.SetActive(true);
            if (StaticVariables.Is_LoadedFromMenu)
            {
                iTween.ValueTo(gameObject, iTween.Hash("from", 0,
                                                            "to", 1,
                                                            "time", .5f,
                                                            "easetype", iTween.EaseType.linear,
                                                            "onupdate", "FillAmountValue",
                                                            "delay", 0.5f));
            }
        }

        /// <summary>
        /// Receives each tween value; once it reaches 1, it starts loading GameScene asynchronously
        /// and hands the operation to ProgressBar.
        /// </summary>
        void FillAmountValue(float currentVal)
        {
            if (currentVal >= 1f)
            {
                ProgressBar.Instance.AsyncOperationObj = Application.LoadLevelAsync("GameScene");
                Debug.Log("loadScene: GameScene");
            }
        }

        /// <summary>
        /// Toggles sound. A saved value other than On, including no value at all, counts as off, so
        /// a press turns sound on at full volume; On is turned off and muted. The sprite and saved
        /// value change together.
        /// </summary>
        public void SwitchSound()
        {
            if (PlayerPrefs.GetString("Sound") != "On")
            {
                Btn_Sound.sprite = OnOff_Btns[0];
                PlayerPrefs.SetString("Sound", "On");
                AudioListener.volume = 1;
            }
            else
            {
                Btn_Sound.sprite = OnOff_Btns[1];
                AudioListener.volume = 0;
                PlayerPrefs.SetString("Sound", "Off");
            }
        }

        public void ShowMenu()
        {
            // Brings the menu back only when the character-selection page's rect has a yMin of
            // exactly 0.
            if(CharSel_UI.GetComponent<RectTransform>().rect.yMin == 0)
            {
                print("menu tween");
                Menu_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
            }
        }
}
