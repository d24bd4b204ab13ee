namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Gravity for popup placement.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Gravity: TOP.
        /// </summary>
        TOP = 48,

        /// <summary>
        /// Gravity: BOTTOM.
        /// </summary>
        BOTTOM = 80,

        /// <summary>
        /// Gravity: LEFT.
        /// </summary>
        LEFT = 3,

        /// <summary>
        /// Gravity: RIGHT.
        /// </summary>
        RIGHT = 5,

        /// <summary>
        /// Gravity: CENTER_HORIZONTAL.
        /// </summary>
        CENTER_HORIZONTAL = 1
    }
}
