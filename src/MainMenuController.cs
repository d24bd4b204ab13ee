/*
 * Runs the main-menu intro. After a short pause it reveals and animates the title, then starts
 * in-app purchasing and Play Games sign-in. Three seconds later it flags the start as coming from
 * the menu and loads the Gameplay scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    float waitForGameStart_mobilePlatform;
    float waitForGameStart_Unity;
    float waitForGameStart;
    float waitForAnimation;
    public GameObject gameNameText;

    void Awake()
    {
        // Hidden in Awake so the title stays off until the coroutine turns it on.
        gameNameText.SetActive(false);
    }

    void Start()
    {
        waitForGameStart_mobilePlatform = 3f;
        waitForGameStart_Unity = 3f;

        waitForAnimation = 0.24f;
        
        waitForGameStart = waitForGameStart_mobilePlatform;

        StartCoroutine(WaitingWhileShowingGameNameAndGameLogo());
    }

    IEnumerator WaitingWhileShowingGameNameAndGameLogo()
    {
        // The loop body ends with yield break, so it runs once; the scene loads about 3.51 seconds
        // after Start.
        while (true)
        {

            yield return new WaitForSeconds(0.25f);
            gameNameText.SetActive(true);
            gameNameText.GetComponent<Animator>().Play("GameNameIn");
            yield return new WaitForSeconds(waitForAnimation);
            // AuthenticateLeaderbord only activates Play Games while the current scene is the main
            // menu.
            IAPManager.instance.InitializePurchasing();
            Leaderboard.instance.AuthenticateLeaderbord();
            yield return new WaitForSeconds(waitForGameStart);
            GameManager.instance.gameStartedFromMainMenu = true;
            yield return new WaitForSeconds(0.02f);
            SceneManager.LoadScene("Gameplay");
            yield break;

        }
    }

    
}
