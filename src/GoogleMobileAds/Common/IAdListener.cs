namespace GoogleMobileAds.Common
{
    // This is an internal interface for Banner Ad event handling.
    internal interface IAdListener
    {
        /// <summary>
        /// Raised when a banner request completes; FireAdFailedToLoad carries the error message
        /// instead.
        /// </summary>
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
