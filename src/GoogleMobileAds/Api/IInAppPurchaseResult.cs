namespace GoogleMobileAds.Api
{
    // Represents an in-app purchase result.
    public interface IInAppPurchaseResult
    {
        // Finishes the purchase.  This method purchases the item, if the item is consumable, and
        // notifies the marketplace that the item was purchased.  Call this method only
        // after your game has fulfilled the in-app purchase request.
        // This method must be called on the main Unity thread.
        void FinishPurchase();

        // Gets the product identifier for which the request was made.
        string ProductId
        {
            // Read-only. It tells the handler which product this result refers to before
            // FinishPurchase is called.
            get;
        }
    }
}
