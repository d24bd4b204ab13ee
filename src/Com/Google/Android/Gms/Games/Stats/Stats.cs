/*
 * Declares loadPlayerStats, which takes a GoogleApiClient and a boolean and returns a
 * PendingResult of the load-player-stats result.
 */
using System;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, global::System.Boolean arg_bool_2);
    }
}
