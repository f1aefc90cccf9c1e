/*
 * Handlers for UI buttons: scene changes through GameManager, store and social links, purchases,
 * leaderboards and rewarded ads through PluginManager. Each scene-change handler first puts
 * Time.timeScale and AudioListener.volume back to 1. It then asks GameManager to load and sets a
 * StaticVariables flag that tells the next scene where the load came from. Plugin calls are
 * guarded by a check of PluginManager.Instance, so they do nothing when no plugin object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnAct_AdsRelated : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the last instance that awoke.
    /// </summary>
    public static BtnAct_AdsRelated myScript;

    void Awake()
    {
        myScript = this;
    }

    public void Btn_Sound()
    {
        // The clip is loaded from Resources by name on every press and played at the object tagged
        // MainCamera, so that object must exist.
        AudioSource.PlayClipAtPoint(Resources.Load("BUTTON") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
    }
    public void Home_Pressed()
    {
        Time.timeScale = 1;
        GameManager.Instance.LoadLoadingPageTo_Game();
        StaticVariables.Is_LoadedFromMenu = true;
        AudioListener.volume = 1;
    }
    public void Home_Pressed_At_V()
    {
        Time.timeScale = 1;

        // Before the shared loading call, the joystick and control panels are hidden and the play
        // area is shown, so those objects must be assigned on GameManager.
        GameManager.Instance.Joystick_UI.gameObject.SetActive(false);
        GameManager.Instance.PlayArea_UI.gameObject.SetActive(true);
        GameManager.Instance.Conrols_UI.SetActive(false);

        GameManager.Instance.LoadLoadingPageTo_Game();
        StaticVariables.Is_LoadedFromMenu = true;
        AudioListener.volume = 1;
    }
    public void Retry_Pressed()
    {
        Time.timeScale = 1;
        // Retry goes through the from-game loading path and marks Is_LoadedFromGame rather than
        // Is_LoadedFromMenu.
        GameManager.Instance.LoadLoadingPageToGame_FromGame();
        StaticVariables.Is_LoadedFromGame = true;
        AudioListener.volume = 1;
    }
    public void Next_Pressed()
    {
        Time.timeScale = 1;
        GameManager.Instance.LoadLoadingPageTo_Game();
        StaticVariables.Is_LoadedFromGame = true;
        // Is_ShowLevels is also raised, unlike in Home_Pressed.
        StaticVariables.Is_ShowLevels = true;
        AudioListener.volume = 1;
    }
    public void Call_SecondGameLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.mimenex.superherobikemegaramp2");
    }

    public void Call_Authenticate()
    {
        GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.NONE);
        Debug.Log("Call_Authenticate");
    }

    public void Call_MoreGames()
    {
        // The Unity object test is false both for null and for a destroyed PluginManager.
        if (PluginManager.Instance)
        {
            PluginManager.Instance.MoreGames();
        }
    }

    public void Call_FBLike()
    {
        Application.OpenURL("https://www.facebook.com/caltavogames/");
    }
    public void Call_FbShare()
    {
        FacebookHandler_CaltaVo.Instance.Login(FacebookHandler_CaltaVo.SignIn.SHARE);
    }
    public void Call_Feedback()
    {
    }
    //Achievments
    public void Call_AchShow()
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowAcheivments();
        }
    }
    //LeaderBoard
    public void Call_LbShow()
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowLeaderboard();
        }
    }
    public void Call_PromoCode()
    {
    }
    public void Call_RateGame()
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.RateUS();
        }
    }
    public void Call_PuchaseCheck(int _value)
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.PurchaseProduct(_value, PluginManager.InAppPriceType.Normal);
        }
    }
    public void Call_FBWithOutId()
    {
    }
    public void Call_RewardVideo(RewardType_CaltaVo _videotype)
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.coins);
        }
    }
    /// <summary>
    /// Maps a button's integer to a reward placement: 0 coins, 1 Unlock, 2 Revive, 3 DoubleReward,
    /// and any other value does nothing. The placement is stored on PluginManager.Instance before
    /// the ad is requested, and the same value is passed along with ad slot 0 in every case.
    /// </summary>
    public void Call_RewardVideo(int _videotype)
    {
        switch (_videotype)
        {
            case 0:
                if (PluginManager.Instance)
                {
                    PluginManager.Instance.RewardPlacement = RewardType_CaltaVo.coins;
                    PluginManager.Instance.ShowRewardedVideoAd(0, PluginManager.Instance.RewardPlacement);
                }
                break;
            case 1:
                if (PluginManager.Instance)
                {
                    PluginManager.Instance.RewardPlacement = RewardType_CaltaVo.Unlock;
                    PluginManager.Instance.ShowRewardedVideoAd(0, PluginManager.Instance.RewardPlacement);
                }
                break;
            case 2:
                if (PluginManager.Instance)
                {
                    PluginManager.Instance.RewardPlacement = RewardType_CaltaVo.Revive;
                    PluginManager.Instance.ShowRewardedVideoAd(0, PluginManager.Instance.RewardPlacement);
                }
                break;
            case 3:
                if (PluginManager.Instance)
                {
                    PluginManager.Instance.RewardPlacement = RewardType_CaltaVo.DoubleReward;
                    PluginManager.Instance.ShowRewardedVideoAd(0, PluginManager.Instance.RewardPlacement);
                }
                break;
            default:
                break;
        }
    }
}
