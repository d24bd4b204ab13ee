// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once Initialize has been called; Show plays
// the ad through at once and answers ShowResult.Finished through ShowOptions.resultCallback.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static string gameId;

        public static bool isInitialized { get; private set; }
        public static bool testMode { get; private set; }
        public static bool isShowing { get; private set; }

        // The placements played, in order (for tests).
        public static readonly List<string> Shown = new List<string>();

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            // A null or empty game id leaves the stub uninitialized, so every Show answers Failed,
            // while the real service initializes asynchronously.
            isInitialized = !string.IsNullOrEmpty(gameId);
            Debug.Log("Advertisement. initialized game " + gameId + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady() { return isInitialized && !isShowing; }

        public static bool IsReady(string placementId) { return IsReady() && !string.IsNullOrEmpty(placementId); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(placementId))
            {
                isShowing = true;
                Shown.Add(placementId);
                Debug.Log("Advertisement. playing " + placementId + " of game " + gameId + " to the end");
                isShowing = false;
                result = ShowResult.Finished;
            }
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }

        public static void Reset()
        {
            gameId = null;
            isInitialized = testMode = isShowing = false;
            Shown.Clear();
        }
    }
}
