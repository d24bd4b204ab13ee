/*
 * Declares token retrieval. The setters choose what to request: auth code, email, ID token,
 * scopes, web client ID, account name and hidden popups. NeedsToRun reports whether a fetch is
 * required, and FetchTokens performs it and passes an int to its callback.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    /// <summary>
    /// An interface for doing all token retrieval.  The implementations
    /// are used by <see cref="ISocialPlatform"/> but extracted here
    /// for code modularization.
    /// </summary>
    internal interface TokenClient
    {
        string GetEmail();
        string GetAuthCode();
        string GetIdToken();
        /// <summary>
        /// Asynchronously obtains a further server auth code and hands it to the callback as a
        /// string.
        /// </summary>
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);
        void Signout();
        void SetRequestAuthCode(bool flag, bool forceRefresh);
        void SetRequestEmail(bool flag);
        void SetRequestIdToken(bool flag);
        void SetWebClientId(string webClientId);
        void SetAccountName(string accountName);
        void AddOauthScopes(string[] scopes);
        void SetHidePopups(bool flag);
        bool NeedsToRun();
        void FetchTokens(Action<int> callback);
    }
}
