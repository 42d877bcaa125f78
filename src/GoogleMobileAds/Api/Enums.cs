namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents types of custom native ad formats requested by Native Express App
    /// Install Ad Loader.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native top banner.
        /// </summary>
        CustomTemplate,
    }

    /// <summary>
    /// Position type of the ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Ad appears at the top center of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Ad appears at the bottom center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Ad appears at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Ad appears at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Ad appears at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Ad appears at the bottom right of the screen.
        /// </summary>
        BottomRight,
    }

    /// <summary>
    /// Represents an enum of the type of resolution or consumption of a completed
    /// in-app purchase that will be recorded by ICustomInAppPurchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The in-app purchase transaction has encountered an error and failed.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// The in-app purchase has successfully consumed the product.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The in-app purchase was cancelled by the user.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// The application has requested to process an in-app purchase for a
        /// product that has not been authorized for purchase by the plugin.
        /// </summary>
        InvalidProduct = 3,
    }

    /// <summary>
    /// The gender of a user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female = 2,
    }
}
