#region


#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Values for positioning your banner or native ad, top or bottom.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values follow declaration order from 0, so new entries belong at the end.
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
