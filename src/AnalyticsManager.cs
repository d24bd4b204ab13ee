/*
 * Sends Unity Analytics custom events for game, ad, purchase, gift and language milestones. Each
 * event carries the device name (plus the character name for purchases) as a parameter with value
 * 1. Awake fills a list of known test device names and compares SystemInfo.deviceName against it.
 * On a match, every event except UserDevice is suppressed, though the Debug.Log lines still run.
 * Awake also sets the static instance unconditionally and uses DebugManager.instance, so
 * DebugManager must already be set up.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class AnalyticsManager : MonoBehaviour {

    public static AnalyticsManager instance;

    [HideInInspector]
    public List<string> listTestDevices = new List<string> ();

    private string deviceName;
    private string deviceModel;

    private string goroiphone6s;
    private string goroiphone5;
    private string belvanixsmacbookpro;

    private bool itIsTestDevice;


    private void Awake() {

        // Whichever Awake runs last wins, replacing any earlier instance.
        instance = this;

        deviceName = SystemInfo.deviceName;
        deviceModel = SystemInfo.deviceModel;

        goroiphone6s = "GoroiPhone6s";
        goroiphone5 = "GoroiPhone5";
        belvanixsmacbookpro = "Belvanix’s MacBook Pro";

        DebugManager.instance.TempText (deviceName + " / " + deviceModel);

        // update list
        AddDeviceToTestList();

        // define type of device
        if (listTestDevices.Contains (deviceName))
            itIsTestDevice = true;
        else 
            itIsTestDevice = false;
        
    }


    // if add a new name, then change in WelcomeScreenManager
    void AddDeviceToTestList () {

        // Cleared first so repeated calls don't duplicate entries; the later Contains check is
        // exact and case-sensitive on the whole device name.
        listTestDevices.Clear ();

        listTestDevices.Add (goroiphone6s);
        listTestDevices.Add (goroiphone5);
        listTestDevices.Add (belvanixsmacbookpro);
    }




    public void GameStartedFirstTime() {

        if (!itIsTestDevice) {

            string eventName = "gameStartedFirstTime";

            var stat = new Dictionary<string, object> ();
            // The parameter key is the device name itself, so each device shows up as its own
            // parameter under the event.
            stat.Add (deviceName, 1);

            Analytics.CustomEvent (eventName, stat);
        }
    }


    public void GameStarted() {

        if (!itIsTestDevice) {

            string eventName = "gameStarted";

            var stat = new Dictionary<string, object> ();
            stat.Add (deviceName, 1);
            Analytics.CustomEvent (eventName, stat);

        }

        // Logged even on test devices, where no event was sent.
        Debug.Log ("AnalyticsManager. gameStarted. device name: " + deviceName);
    }


    public void AdStarted() {

        if (!itIsTestDevice) {

            string eventName = "adStarted";

            var stat = new Dictionary<string, object> ();
            stat.Add (deviceName, 1);
            Analytics.CustomEvent (eventName, stat);
        }
    }


    public void AdWatched() {

        if (!itIsTestDevice) {

            string eventName = "adWatched";

            var stat = new Dictionary<string, object> ();
            stat.Add (deviceName, 1);
            Analytics.CustomEvent (eventName, stat);
        }
    }





    public void BuyCharacterForCoins(string currentCharacter) {

        if (!itIsTestDevice) {

            string eventName = "buyCharacterForCoins";

            var stat = new Dictionary<string, object> ();
            // Dictionary.Add throws ArgumentException on a duplicate key, so a character name
            // equal to the device name would throw before the event is sent.
            stat.Add (currentCharacter, 1);
            stat.Add (deviceName, 1);

            Analytics.CustomEvent (eventName, stat);
        }

        Debug.Log ("AnalyticsManager. buyCharacterForCoins: " + currentCharacter + ". device name: " + deviceName);
    }


    public void BuyCharacterForRealMoney(string currentCharacter) {

        if (!itIsTestDevice) {

            string eventName = "buyCharacterForRealMoney";

            var stat = new Dictionary<string, object> ();
            stat.Add (currentCharacter, 1);
            stat.Add (deviceName, 1);

            Analytics.CustomEvent (eventName, stat);
        }

        Debug.Log ("AnalyticsManager. buyCharacterForRealMoney: " + currentCharacter + ". device name: " + deviceName);
    }




    public void UserTakeFreeGift() {

        if (!itIsTestDevice) {

            string eventName = "userTakeFreeGift";

            var stat = new Dictionary<string, object> ();
            stat.Add (deviceName, 1);

            Analytics.CustomEvent (eventName, stat);
        }

    }



    public void UserTakeGiftForChallenge() {

        if (!itIsTestDevice) {

            string eventName = "userTakeGiftForChallenge";

            var stat = new Dictionary<string, object> ();
            stat.Add (deviceName, 1);

            Analytics.CustomEvent (eventName, stat);
        }

    }


    public void Language() {

        // The language is sent as the SystemLanguage enum name, e.g. English.
        string languageName = Application.systemLanguage.ToString ();

        if (!itIsTestDevice) {

            string eventName = "language";

            var stat = new Dictionary<string, object> ();
            stat.Add (languageName, 1);
            Analytics.CustomEvent (eventName, stat);
        }

        Debug.Log ("AnalyticsManager. language: " + languageName);
    }




    public void UserDevice() {

        if (deviceModel.Contains ("samsung")) {

        }

        // Sent on every device, test devices included, and keyed by the model string rather than
        // the device name.
        string eventName = "AndroidDevice";

        var stat = new Dictionary<string, object> ();
        stat.Add (deviceModel, 1);
        Analytics.CustomEvent (eventName, stat);

        Debug.Log ("AnalyticsManager. device model: " + deviceModel);
    }

   

}
