// Stand-in for the Play services Java proxy types (Com.Google.Android.Gms...) that src's Com/Google/
// files name but do not hold. Nothing in the game calls them: they only need to exist.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class GoogleApiClient { }

    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
