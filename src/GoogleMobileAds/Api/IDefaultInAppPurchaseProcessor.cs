namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     IDefaultInAppPurchaseProcessor specifies how to setup default
    ///     processing of in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        ///     Gets the Android Public Key.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }

        /// <summary>
        ///     Process an in app purchase result.
        /// </summary>
        /// <param name="result">Purchase result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        ///     Determines whether an in-app purchase is valid.
        /// </summary>
        /// <returns><c>true</c> if is valid purchase the specified sku; otherwise, <c>false</c>.</returns>
        /// <param name="sku">SKU.</param>
        bool IsValidPurchase(string sku);
    }
}
