#region

using UnityEngine;

#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     The native ad type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        ///     Custom defined native ads.
        ///     You can refer to our documentation on how to construct a basic custom native ad here:
        ///     https://developers.google.com/admob/android/native-custom-targeting.
        /// </summary>
        CustomTemplate
    }
}
