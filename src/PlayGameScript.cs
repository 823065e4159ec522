using UnityEngine;

/// <summary>
/// Sign-in and leaderboard calls over Social.
/// </summary>
public static class PlayGameScript
{
    public static void SignIn()
    {
        Social.localUser.Authenticate(success => Debug.Log("Sign in: " + success));
    }

    public static void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Reports the score to the board; the service refuses it while no user is signed in.
    /// </summary>
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, success => Debug.Log("Score reported: " + success));
    }
}
