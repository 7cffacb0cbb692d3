namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Resolution state of an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure.
        /// </summary>
        Failure,

        /// <summary>
        /// Success.
        /// </summary>
        Success,

        /// <summary>
        /// Cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Invalid product
        /// </summary>
        InvalidProduct
    };

    /// <summary>
    /// A custom, third party in-app purchase.
    /// Implemented by developers to handle IAPs from ad networks (e.g.
    /// FreeMobs/NativeX).
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <returns>The product identifier.</returns>
        string ProductId
        {
            // The interface only reads the identifier. Callers report how the purchase ended
            // through RecordResolution, passing one of the PurchaseResolutionType values.
            get;
        }

        /// <summary>
        /// Records the purchase's resolution.
        /// </summary>
        /// <param name="resolution">A value indicating the state of the purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
