#region

using System;
using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    ///     Defines a common background object to be used between different GMA Unity platform implementations to create
    ///     banner views.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        #region Event handler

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
        ///     Called when the click happens and the user will leave the application (e.g. because it has opened the Play Store
        ///     app or a browser).
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        /// <summary>
        ///     This creates a NativeExpressAdView on the screen.
        /// </summary>
        /// <param name='adUnitId'>
        ///     Ad unit identifier.
        /// </param>
        /// <param name="adSize">
        ///     The type of ad to display.
        /// </param>
        /// <param name='position'>
        ///     Ad Position indicating were on the screen the NativeExpressAdView should be placed.
        /// </param>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        ///     Loads an ad for the current NativeExpressAdView.
        /// </summary>
        /// <param name='request'>
        ///     The description of the ad request to be sent; includes ad unit ID and targeting parameters.
        /// </param>
        void LoadAd(AdRequest request);

        /// <summary>
        ///     Shows the NativeExpressAdView on the screen.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        ///     Hides the NativeExpressAdView from the screen.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        ///     Destroys the NativeExpressAdView.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
