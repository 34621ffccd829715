namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     ICustomInAppPurchaseProcessor allows custom handling of in-app purchase events.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        ///     Processes an in-app purchase.
        /// </summary>
        /// <param name="purchase">The callback for in-app purchases.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
