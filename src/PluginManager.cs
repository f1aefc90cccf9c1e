using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The one entry point of the game's scripts to ads, store, sign-in, sharing, analytics and links.
/// Lives on the plugins object, kept across scene loads, beside the handlers it hands on to.
/// </summary>
public class PluginManager : MonoBehaviour
{
    public static PluginManager Instance;

    /// <summary>
    /// This game's store page, opened by RateUS and shared on Facebook.
    /// </summary>
    public const string GameStoreUrl = "https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER";

    public enum InAppPriceType
    {
        Normal
    }

    public int RequestInterstitialIndex;
    /// <summary>
    /// The reward of the rewarded video under way.
    /// </summary>
    public RewardType_CaltaVo RewardPlacement;

    public System.DateTime CurrentDateTime
    {
        get { return System.DateTime.Now; }
    }

    public bool isInternetAvailable
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void RequestInterstitial(int index)
    {
        Phone.RequestInterstitial(index);
    }

    public void ShowLevelCompletedInterstitialAd()
    {
        ShowInterstitial("LevelCompleted");
    }

    public void ShowLevelFailedInterstitialAd()
    {
        ShowInterstitial("LevelFailed");
    }

    public void ShowPauseToHomeInterstitalAd()
    {
        ShowInterstitial("PauseToHome");
    }

    /// <summary>
    /// No interstitial once no-ads is bought.
    /// </summary>
    void ShowInterstitial(string placement)
    {
        if (!GameDataHandler.Instance.GameData.NoadsPurchased)
        {
            Phone.ShowInterstitial(placement);
        }
    }

    public void ShowRewardedVideoAd(int index, RewardType_CaltaVo placement)
    {
        RewardPlacement = placement;
        Phone.ShowRewardedVideo(BridgeManager_Caltavo.Instance.MainThreadOnRewardedFinished);
    }

    public void FacebookLogin(FacebookHandler_CaltaVo.SignIn signIn)
    {
        FacebookHandler_CaltaVo.Instance.Login(signIn);
    }

    public void SetReachedPage(AnalyticsHandler_CaltaVo.Page page)
    {
        AnalyticsHandler_CaltaVo.Instance.SetReachedPage(page);
    }

    public void ShowToast(string message)
    {
        Phone.ShowToast(message);
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=PUBLISHER_ID_PLACEHOLDER");
    }

    public void RateUS()
    {
        GameDataHandler.Instance.GameData.isRated = true;
        Application.OpenURL(GameStoreUrl);
    }

    public void ShowRatePopUp(int level)
    {
        GameManager.Instance.Ratepopup_UI.SetActive(true);
    }

    public void ShowAcheivments()
    {
        GooglePlayGamesHandler.Instance.ShowAchievements();
    }

    public void ShowLeaderboard()
    {
        GooglePlayGamesHandler.Instance.ShowLeaderboard();
    }

    public void PushScoreToLeaderboard(string id, int score)
    {
        GooglePlayGamesHandler.Instance.PostScore(id, score);
    }

    public void PurchaseProduct(int index, InAppPriceType type)
    {
        InappPurchaseHandler.Instance.BuyProduct(index);
    }

    /// <summary>
    /// Shows the store's price of product InAppProducts[index]; the text is left alone until the
    /// store has initialised.
    /// </summary>
    public void SetProductText(int index, Text text, InAppPriceType type)
    {
        Product product;
        if (InappPurchaseHandler.Instance.products.TryGetValue(InappPurchaseHandler.Instance.InAppProducts[index], out product))
        {
            text.text = product.metadata.localizedPriceString;
        }
    }
}
