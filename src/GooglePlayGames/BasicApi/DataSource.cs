namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Source to read achievements, leaderboards from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// read local cache if available or fetch from server.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Always fetch from the server.
        /// </summary>
        ReadNetworkOnly
    }
}
