/*
 * Declares the platform hooks that PlayGamesPlatform delegates to. They build a platform
 * configuration from the client configuration, create the token client, place popups and load
 * player stats. The stats load takes a native API client pointer and reports a status code and
 * PlayerStats through a callback instead of returning them.
 */
using GooglePlayGames.Native.PInvoke;
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// An interface for platform implementations (i.e. the native SDK and the fake SDK).  This
    /// interface is used by <see cref="PlayGamesPlatform"/> to do any API calls the particular
    /// platfrom supports and not what is in <see cref="ISocialPlatform"/>.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Turns the client configuration into the PlatformConfiguration used by the platform
        /// layer.
        /// </summary>
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Create a token client object based on the <see cref="AuthFlowContext"/>.
        /// </summary>
        /// <param name="reset">If set to <c>true</c> Create a new token client even if
        /// one has been created before.  This reset all the properties such as accountName, etc.
        /// </param>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Sets where popups appear for the given native API client pointer, using a Gravity value.
        /// </summary>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        /// <summary>
        /// Gets the player stats using a specified API client pointer.
        /// </summary>
        /// <param name="apiClientPtr">API client pointer to use for the task</param>
        /// <param name="callback">Lambda that will be invoked once the task completes</param>
        void GetPlayerStats(IntPtr apiClientPtr, System.Action<CommonStatusCodes, PlayerStats> callback);
    }
}
