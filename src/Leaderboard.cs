/*
 * Connects the game to Google Play Games. On the main menu it activates the platform and signs the
 * user in, then records the outcome through HighScoreCounter as 1 or 0. Later it opens the
 * leaderboard screen or posts a score. Start calls the same entry point outside the main menu,
 * where only the stored status is refreshed. ShowLeaderboard acts only while canShowLeaderboard is
 * true, and both it and ReportScore target the Android leaderboard ID.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public class Leaderboard : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake; other scripts such as MainMenuController reach this
    /// component through it.
    /// </summary>
    public static Leaderboard instance;    
    [HideInInspector]
    public bool canShowLeaderboard;    
    string iOSleaderboardID =                   "YOUR_IOS_LEADERBOARD_ID";
    string AndroidleaderboardID =               "YOUR_ANDROID_LEADERBOARD_ID";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // In any scene other than the main menu, the call below skips activation and only
        // refreshes the leaderboard status.
        if (GameManager.instance.currentScene.name != GameManager.instance.sceneMainMenu)
        {
            AuthenticateLeaderbord();
        }
    }

    public void AuthenticateLeaderbord()
    {
        // Platform configuration, activation and sign-in happen only on the main menu, so the Play
        // Games client is set up before the scenes that show or report scores.
        if (GameManager.instance.currentScene.name == GameManager.instance.sceneMainMenu)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
            // The sign-in result is delivered to ProcessAuthentication rather than returned here.
            Social.localUser.Authenticate(ProcessAuthentication);
        }

        HighScoreCounter.instance.Get_CanShowLeaderboardStatus();
         
    }

    void ProcessAuthentication(bool success)
    {
        string debugString = "Leaderboard. null.";
        if (success)
        {
            debugString = ("Leaderboard. succes to authenticate.");
            DebugManager.instance.LeaderboardText(debugString);
            // A successful sign-in is stored as 1 and a failed one as 0 below; HighScoreCounter
            // keeps the value.
            HighScoreCounter.instance.Set_CanShowLeaderboardStatus(1);
        }
        else
        {
            HighScoreCounter.instance.Set_CanShowLeaderboardStatus(0);
            debugString = ("Leaderboard. succes to authenticate.");
            DebugManager.instance.LeaderboardText(debugString);
            Debug.Log(debugString);
        }
    }

    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        if (achievements.Length == 0)
        {
            Debug.Log("Error: no achievements found");
        }
        else
        {
            Debug.Log("Got " + achievements.Length + " achievements");
        }

        Social.ReportProgress("Achievement01", 100.0, (bool result) => {
            if (result)
            {
                Debug.Log("Successfully reported achievement progress");
            }
            else
            {
                Debug.Log("Failed to report achievement");
            }
        });
    }

    public void ShowLeaderboard()
    {
        string debugString = "Leaderboard. null.";

        // While the flag is false the request is ignored and nothing is logged.
        if (canShowLeaderboard == true)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(AndroidleaderboardID);
            debugString = ("Leaderboard. open Leaderboard.");
            DebugManager.instance.LeaderboardText(debugString);
        }

        
    }

    public void ReportScore(int gettedHowManyQuestsDone)
    {
        
        string debugString = "Leaderboard. null.";
        string currentLeaderboard = "Leaderboard. null.";

        // The int widens to long because Social.ReportScore takes a long score.
        long score = gettedHowManyQuestsDone;
        currentLeaderboard = AndroidleaderboardID;
        

        Debug.Log("Leaderboard. reporting score: " + score + ". leaderboard: " + currentLeaderboard);

        // The callback runs when the platform answers. The lambda captures debugString, so the
        // text sent to DebugManager reflects the outcome.
        Social.ReportScore(score, currentLeaderboard, (bool success) => {
            if (success)
            {
                debugString = ("Leaderboard. success score reported.");
                Debug.Log(debugString);
            }
            else
            {
                debugString = ("Leaderboard. failed to report score.");
                Debug.Log(debugString);
            }

            DebugManager.instance.LeaderboardText(debugString);
        });
    }
}
