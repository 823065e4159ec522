using UnityEngine;

/// <summary>
/// Signs the player in when the game starts; sign-in and leaderboard calls over Social.
/// </summary>
public class PlayGameScript : MonoBehaviour
{
    void Start()
    {
        SignIn();
    }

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
