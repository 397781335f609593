namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies an ad placement position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// On the screen, aligned at to the top.
        /// </summary>
        Top,

        /// <summary>
        /// On the screen, aligned at to the bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// On the screen, aligned to the top, left.
        /// </summary>
        TopLeft,

        /// <summary>
        /// On the screen, aligned to the top, right.
        /// </summary>
        TopRight,

        /// <summary>
        /// On the screen, aligned to the bottom, left.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// On the screen, aligned to the bottom, right.
        /// </summary>
        BottomRight,

        /// <summary>
        /// On the screen, aligned to center.
        /// </summary>
        Center
    }
}
