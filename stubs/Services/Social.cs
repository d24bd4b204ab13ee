// Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): Social forwards
// to the active platform (PlayGamesPlatform once it is activated). Until a platform is activated there is
// none to sign in to: authentication and reports answer false.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active { get { return active ?? (active = new NoPlatform()); } set { active = value; } }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

        public static void Reset() { active = null; }

        /// <summary>
        /// Unity's default platform is its local one, whose Authenticate signs the user in and
        /// answers true; this stub's fallback answers false.
        /// </summary>
        sealed class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public string userName { get { return string.Empty; } }
            public string id { get { return string.Empty; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { Answer("sign in", callback); }
            public void ReportScore(long score, string board, Action<bool> callback) { Answer("score " + score + " for " + board, callback); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Answer("progress " + progress + " for " + achievementID, callback); }

            static void Answer(string what, Action<bool> callback)
            {
                Debug.Log("Social. no platform active: " + what + " failed");
                if (callback != null) callback(false);
            }
        }
    }
}
