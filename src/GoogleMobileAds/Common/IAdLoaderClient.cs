#region

using System;
using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    ///     Defines a common background object to be used between different GMA Unity platform implementations to load an ad.
    /// </summary>
    internal interface IAdLoaderClient
    {
        #region Event Handler

        /// <summary>
        ///     Called when a request to load an ad fails.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        ///     Called when a native custom template ad is received.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        #endregion

        /// <summary>
        ///     Calls the underlying platform-specific objects to make an ad request.
        /// </summary>
        /// <param name="request">
        ///     The description of the ad request to be sent; includes ad unit ID and targeting parameters.
        /// </param>
        void LoadAd(AdRequest request);
    }
}
