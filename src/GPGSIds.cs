/// <summary>
/// Holds the leaderboard ID as a compile-time constant for leaderboard calls.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_best_time = "LEADERBOARD_ID_PLACEHOLDER";
}
