#region

using UnityEngine;

#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Represents a gender associated with an AdMob ad.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default value of any unset Gender field.
        /// </summary>
        Unknown,
        /// Indicates that the AdMob ad's targeting specifies male.
        Male,
        /// Indicates that the AdMob ad's targeting specifies female.
        Female
    }
}
