// Stand-in for the Google Play Games plug-in (GooglePlayGames...): the platform, its client configuration,
// and the plug-in types that src's GooglePlayGames/ files name but do not hold. After Activate,
// Social.localUser.Authenticate signs the device's local player in; scores (best per leaderboard) and
// achievement progress are kept while signed in; ShowLeaderboardUI prints that leaderboard.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // What the platform's server keeps (for tests): the best score per leaderboard id, the highest
        // progress per achievement id, and the leaderboards shown, in order.
        public static readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();
        public static readonly List<string> ShownLeaderboards = new List<string>();

        readonly PlayGamesLocalUser user;

        PlayGamesPlatform() { user = new PlayGamesLocalUser(); }

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (Instance != null) { Debug.Log("PlayGamesPlatform. already initialized"); return; }
            Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) InitializeInstance(new PlayGamesClientConfiguration());
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated && !string.IsNullOrEmpty(board);
            if (ok && (!BestScores.TryGetValue(board, out long best) || score > best)) BestScores[board] = score;
            Debug.Log("PlayGamesPlatform. score " + score + " for " + board + (ok ? " reported, best " + BestScores[board] : " not reported: not signed in"));
            if (callback != null) callback(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated && !string.IsNullOrEmpty(achievementID);
            if (ok && (!AchievementProgress.TryGetValue(achievementID, out double before) || progress > before)) AchievementProgress[achievementID] = progress;
            Debug.Log("PlayGamesPlatform. progress " + progress + " for " + achievementID + (ok ? " reported" : " not reported: not signed in"));
            if (callback != null) callback(ok);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (!user.authenticated) { Debug.Log("PlayGamesPlatform. leaderboard " + leaderboardId + " not shown: not signed in"); return; }
            ShownLeaderboards.Add(leaderboardId);
            Debug.Log("PlayGamesPlatform. leaderboard " + leaderboardId + ": " + user.userName + " " +
                      (BestScores.TryGetValue(leaderboardId ?? string.Empty, out long best) ? "best score " + best : "no score yet"));
        }

        public static void Reset()
        {
            Instance = null;
            BestScores.Clear();
            AchievementProgress.Clear();
            ShownLeaderboards.Clear();
        }
    }

    // The device's local player: Authenticate signs it in.
    public class PlayGamesLocalUser : ILocalUser
    {
        internal PlayGamesLocalUser() { }

        public bool authenticated { get; private set; }
        public string userName { get { return authenticated ? SystemInfo.deviceName : string.Empty; } }
        public string id { get { return authenticated ? "local:" + SystemInfo.deviceName : string.Empty; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("PlayGamesPlatform. signed in as " + userName);
            if (callback != null) callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    // Named by src's IClientImpl only.
    public enum CommonStatusCodes { SuccessCached = -1, Success = 0, SignInRequired = 4, NetworkError = 7, InternalError = 8, Error = 13, Timeout = 15, Canceled = 16 }

    // Named by src's IClientImpl only.
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    // Named by src in a using directive only: this placeholder makes the namespace exist.
    internal static class Namespace { }
}

namespace GooglePlayGames.OurUtils
{
    // Named by src in a using directive only: this placeholder makes the namespace exist.
    internal static class Namespace { }
}

namespace GooglePlayGames.Native.PInvoke
{
    // Named by src's IClientImpl only.
    public class PlatformConfiguration { }
}
