/*
 * Shows a rewarded video ad through Unity Ads and routes its outcome. A finished view credits the
 * player through GameManager and reports it to AnalyticsManager, while a skipped or failed view is
 * only logged. Awake initializes the ad service in test mode and claims the static instance, so
 * ShowAd depends on this object having woken first.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    public static AdManager instance;

    private string iOSGameID = "YOUR_IOS_GAME_ID";
    private string AndroidGameID = "YOUR_ANDROID_GAME_ID";


    private void Awake() {

        MakeInstance();
        Advertisement.Initialize (AndroidGameID, true); // true - test mode

    }


    void MakeInstance() {

        // Keeps the first AdManager that wakes; a later copy leaves instance pointing at the
        // earlier one.
        if (instance == null) instance = this;

    }


    public void ShowAd() {

        ShowOptions options = new ShowOptions ();
        options.resultCallback = AdCallbackhandler;

        // If no rewarded placement is ready, nothing is shown and no analytics event is sent.
        if (Advertisement.IsReady ("rewardedVideo")) {

            Advertisement.Show ("rewardedVideo", options);
            AnalyticsManager.instance.AdStarted();
        }
    }



    void AdCallbackhandler (ShowResult result) {

        switch (result) {
            case ShowResult.Finished:
                    Debug.Log ("Ad Watched");
                    GameManager.instance.AdWatched();
                    AnalyticsManager.instance.AdWatched();
                break;
            case ShowResult.Skipped:
                    Debug.Log ("Ad Skipped");
                break;
            case ShowResult.Failed:
                    Debug.Log ("Ad Failed");
                break;
        }
    }



    System.Collections.IEnumerator WaitForAd() {

        // Saves the time scale so it can be restored, pauses game time, waits one frame, then
        // polls isShowing until the ad closes.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }


}
