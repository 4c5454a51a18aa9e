using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum for ad position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen placement for an ad.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    /// <summary>
    /// Enum for gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is this enum's default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
