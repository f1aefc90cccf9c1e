/*
 * On Start, calls a series of PluginManager ad, Facebook login, analytics-page and date-time
 * members once each, in order, with fixed arguments. PluginManager.Instance must already be set
 * when this Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CheckList : MonoBehaviour {

	// Use this for initialization
	private void Start ()
	{
	    PluginManager.Instance.RequestInterstitial(0);
        PluginManager.Instance.ShowLevelCompletedInterstitialAd();
        PluginManager.Instance.ShowLevelFailedInterstitialAd();
        PluginManager.Instance.ShowPauseToHomeInterstitalAd();
        PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.DoubleReward);
        PluginManager.Instance.FacebookLogin(FacebookHandler_CaltaVo.SignIn.NONE);
        PluginManager.Instance.FacebookLogin(FacebookHandler_CaltaVo.SignIn.SHARE);
        PluginManager.Instance.SetReachedPage(AnalyticsHandler_CaltaVo.Page.Game_Page);

        var dt = PluginManager.Instance.CurrentDateTime;
	}
	
}
