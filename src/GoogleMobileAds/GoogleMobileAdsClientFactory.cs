using GoogleMobileAds.Android;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds
{
    /// <summary>
    /// Android-only factory: every call builds a new client tied to the given listener, and the
    /// caller keeps and owns the returned client.
    /// </summary>
    class GoogleMobileAdsClientFactory
    {
        #region Client Consructors

        /// <summary>
        /// Gets the GoogleMobileAdsBannerClient.
        /// </summary>
        /// <returns>
        /// The GoogleMobileAdsBannerClient.
        /// </returns>
        /// <param name="listener">Listener.</param>
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            return new AndroidBannerClient(listener);
        }

        /// <summary>
        /// Gets the GoogleMobileAdsInterstitialClient.
        /// </summary>
        /// <returns>
        /// The interstitial ad client.
        /// </returns>
        /// <param name="listener">Listener.</param>
        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(IAdListener listener)
        {
            return new AndroidInterstitialClient(listener);
        }

        #endregion
    }
}
