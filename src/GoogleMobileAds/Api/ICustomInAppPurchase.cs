using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     ICustomInAppPurchase allows apps to represent their in-app purchases in a
    ///     way that is not specific to a monetization platform.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        ///     Gets the product Id.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }

        /// <summary>
        ///     Records the resolution to the purchase.
        /// </summary>
        /// <param name="resolution">The user's or app's resolution of the purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
