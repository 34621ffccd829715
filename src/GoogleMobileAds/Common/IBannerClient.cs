#region

using System;
using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    ///     Defines a common background object to be used between different GMA Unity platform
    ///     implementations to create banner views.
    /// </summary>
    internal interface IBannerClient
    {
        #region Event Handler

        /// <summary>
        ///     Called when an ad request successfully loaded an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        ///     Called when an ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        ///     Called when the user is about to return to the app after tapping on an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        ///     Called when the user returned from the app after an ad has been clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        ///     Called when the click happens and the user will leave the application (e.g. because
        ///     it has opened the Play Store app or a browser).
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        /// <summary>
        ///     This creates a BannerView on the screen.
        /// </summary>
        /// <param name='adUnitId'>
        ///     Ad unit identifier.
        /// </param>
        /// <param name="adSize">
        ///     The type of ad to display.
        /// </param>
        /// <param name='position'>
        ///     Ad Position indicating were on the screen the BannerView should be placed.
        /// </param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        ///     Loads an ad for the current BannerView.
        /// </summary>
        /// <param name="request">
        ///     The description of the ad request to be sent; includes ad unit ID and targeting parameters.
        /// </param>
        void LoadAd(AdRequest request);

        /// <summary>
        ///     Shows the BannerView on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        ///     Hides the BannerView from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        ///     Destroys the BannerView.
        /// </summary>
        void DestroyBannerView();
    }
}
