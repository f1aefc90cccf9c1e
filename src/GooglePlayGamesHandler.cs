/*
 * Wraps Unity's Social API behind a singleton. Sign-in records its outcome in isSignIn and reports
 * it to BridgeManager_Caltavo, while score and progress results are only logged.
 */
using UnityEngine;

/// <summary>
/// Play Games sign-in, achievements and leaderboard, through Social.
/// </summary>
public class GooglePlayGamesHandler : MonoBehaviour
{
    public static GooglePlayGamesHandler Instance;
    public bool isSignIn;

    public enum SignInType
    {
        NONE
    }

    void Awake()
    {
        Instance = this;
    }

    public void SignIn(SignInType type)
    {
        Social.localUser.Authenticate(success =>
        {
            // It is set from the callback, so it stays false until authentication answers.
            isSignIn = success;
            BridgeManager_Caltavo.Instance.OnSignInEvent(success);
        });
    }

    public void ReportProgress(string id, double progress)
    {
        Social.ReportProgress(id, progress, success => Debug.Log("ReportProgress " + id + ": " + success));
    }

    public void PostScore(string id, int score)
    {
        // Social.ReportScore takes the score before the board id, the reverse of this method's
        // parameter order.
        Social.ReportScore(score, id, success => Debug.Log("ReportScore " + id + ": " + success));
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
