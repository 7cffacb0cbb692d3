namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the allowed positions for an ad view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Fixed anchors for ad views that are created without explicit x and y coordinates.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
