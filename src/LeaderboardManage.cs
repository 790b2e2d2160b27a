/*
 * Signs the local user in to Google Play Games at start and reports scores to, or shows, one
 * leaderboard whose ID comes from an inspector field.
 */
using UnityEngine;

public class LeaderboardManage : MonoBehaviour
{

    public static LeaderboardManage instance;

    public string googlePlayLeaderboardID;
    public string gameCenterLeaderboardID;

    private string leaderboardIdToUse;
    protected bool isLogged;


    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // initialize must run first. Activating Play Games makes it the Social platform, so the
        // Authenticate call in signIn goes to it, and initialize also sets leaderboardIdToUse.
        initialize();
        signIn();
    }

    private void signIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                isLogged = true;
            }
            else
            {
                isLogged = false;
            }

        });
    }
    public void ReportScore(long score)
    {
        // The callback logs the score whether the report succeeded or not.
        Social.ReportScore(score, leaderboardIdToUse, (bool success) =>
        {
            // handle success or failure
            Debug.Log("==iOS GC report score ok: " + score + "\n");

        });
    }

    public void ShowLeaderboard()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardIdToUse);
    }

    private void initialize()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        leaderboardIdToUse = googlePlayLeaderboardID;
    }
}
