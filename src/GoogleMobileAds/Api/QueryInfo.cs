namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Callback interface for in-app purchase validation.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in-app purchase.
        /// </summary>
        /// <param name="purchase">Used for processing the in-app purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Callback interface for in-app purchase validation.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Gets the Android public key used for in-app purchase validation.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Determines whether this instance is valid purchase the specified sku.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid purchase the specified sku;
        /// otherwise, <c>false</c>.</returns>
        /// <param name="sku">The finished in-app purchase.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Processes the completed in-app purchase.
        /// </summary>
        /// <param name="result">Result used for processing in-app purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
    }
}
