/*
 * Chains asynchronous Facebook SDK steps: Login initialises the SDK if needed, LogInAndShare logs
 * in only when no session exists, and Share posts the store link. A completed share is reported to
 * BridgeManager_Caltavo with the SignIn value first passed in. A failed or cancelled log-in or
 * share ends the chain with nothing reported.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook log-in and sharing of the game's store link.
/// </summary>
public class FacebookHandler_CaltaVo : MonoBehaviour
{
    public static FacebookHandler_CaltaVo Instance;

    /// <summary>
    /// NONE only logs in; SHARE and SHAREPOPUP both share and are handed to the bridge unchanged.
    /// </summary>
    public enum SignIn
    {
        NONE,
        SHARE,
        SHAREPOPUP
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Initialises Facebook when needed, logs in, then for SHARE and SHAREPOPUP shares the link.
    /// </summary>
    public void Login(SignIn signIn)
    {
        if (!FB.IsInitialized)
        {
            // The rest runs in the init callback, so nothing happens until the SDK is ready.
            FB.Init(() => LogInAndShare(signIn));
        }
        else
        {
            LogInAndShare(signIn);
        }
    }

    void LogInAndShare(SignIn signIn)
    {
        if (FB.IsLoggedIn)
        {
            Share(signIn);
        }
        else
        {
            // Only the public_profile read permission is asked for.
            FB.LogInWithReadPermissions(new List<string> { "public_profile" }, result =>
            {
                if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
                {
                    Share(signIn);
                }
            });
        }
    }

    void Share(SignIn signIn)
    {
        if (signIn == SignIn.SHARE || signIn == SignIn.SHAREPOPUP)
        {
            FB.ShareLink(new Uri(PluginManager.GameStoreUrl), "Try this bike stunt game", "Ride the ramps and unlock every bike.", null, result =>
            {
                if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
                {
                    BridgeManager_Caltavo.Instance.OnFacebookShare(signIn);
                }
            });
        }
    }
}
