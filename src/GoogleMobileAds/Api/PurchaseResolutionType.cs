#region


#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Represents the possible resolutions types reported by an ICustomInAppPurchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        ///     The purchase failed due to application error.
        /// </summary>
        Failure,

        /// <summary>
        ///     The purchase finished with success.
        /// </summary>
        Success,

        /// <summary>
        ///     The user cancelled the purchase.
        /// </summary>
        Cancelled,

        /// <summary>
        ///     The product was invalid.
        /// </summary>
        InvalidProduct
    }
}
