namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an in-app purchase result.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the Product ID of this in-app purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Records how this in-app purchase was resolved.
        /// </summary>
        /// <param name="resolution">Represents the resolution of the in-app purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Represents an in-app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the Product ID of this in-app purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase by indicating to the Mobile Ads SDK that it should
        /// finish the completion of this purchase and record the appropriate action
        /// for this in-app purchase in the appropriate app store.
        /// </summary>
        void FinishPurchase();
    }
}
