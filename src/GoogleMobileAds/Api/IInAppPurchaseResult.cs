namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     IInAppPurchaseResult is used to finish in-app billing purchases.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        ///     Gets the product Id.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }

        /// <summary>
        ///     Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
