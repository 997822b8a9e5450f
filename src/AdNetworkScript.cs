/*
 * Wraps the AdMob, Chartboost and Leadbolt SDKs in static calls, each gated on the stored
 * ads-enabled preference equalling 1. LoadAdNetworks is the entry point: it loads a hidden banner,
 * requests an interstitial, and starts a Leadbolt session with the "inapp" module cached. The
 * shared banner and interstitial fields are used by the show, hide and destroy methods, so those
 * methods need the request methods to have run first. Closing either kind of interstitial triggers
 * a reload for the next showing.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using ChartboostSDK;
public static class AdNetworkScript {
	private static InterstitialAd interstitial;
	private static BannerView bannerView;
   	private static string AdmobBannerAdUnitId_android = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private static string AdmobInterstitialAdUnitId_android = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    private static string LeadboltInterstitialId_android = "YOUR_LEADBOLT_APP_KEY";

    		public static void LoadAdNetworks()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					AdmobRequestBanner();
					AdmobRequestInterstitial();
					// The close handler re-caches "inapp" so each later ShowLeadboltInterstitial
					// has a module ready.
					AppTrackerAndroid.onModuleClosedEvent += OnLeadBoltClosed;
					AppTrackerAndroid.startSession(LeadboltInterstitialId_android);
					AppTrackerAndroid.loadModuleToCache("inapp");
				}
			}

			public static void AdmobRequestBanner()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					bannerView = new BannerView(AdmobBannerAdUnitId_android, AdSize.Banner, AdPosition.TopLeft);
					AdRequest request = new AdRequest.Builder().Build();
					bannerView.LoadAd(request);
					// The banner starts hidden until ShowAdmobBanner is called.
					HideAdmobBanner();
				}
			}

			public static void AdmobRequestInterstitial()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					interstitial = new InterstitialAd(AdmobInterstitialAdUnitId_android);
					// Each call builds a new instance, so the close handler is attached again to
					// every replacement.
					interstitial.AdClosed += HandleAdClosed;
					AdRequest request = new AdRequest.Builder().Build();
					interstitial.LoadAd(request);
				}
			}

        public static void ShowAdmobInterstitial()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					// Shows nothing if loading has not finished.
					if(interstitial.IsLoaded())
					{
						interstitial.Show();
					}
				}
		}

        public static void ShowAdmobBanner()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					bannerView.Show();
				}
			}

			public static void HideAdmobBanner()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					bannerView.Hide();
				}
			}

			public static void DestroyAdmobBanner()
			{
				// Checks for null instead of the ads preference, so the banner is destroyed even
				// after ads are turned off.
				if(bannerView != null)
				{
					bannerView.Destroy();
				}
			}

			public static void DestroyAdmobInterstitial()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					interstitial.Destroy();
				}
			}

			public static void ShowChartBoostInterstitial()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					Chartboost.showInterstitial(CBLocation.MainMenu);
				}
			}

			public static void ShowLeadboltInterstitial()
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled) == 1)
				{
					AppTrackerAndroid.loadModule("inapp");
				}
			}

    			private static void HandleAdClosed(object sender, EventArgs args)
			{
				// Destroy the shown ad, then load a fresh one for the next showing.
				DestroyAdmobInterstitial();
				AdmobRequestInterstitial();
			}

			private static void OnLeadBoltClosed(string placement) 
			{
				AppTrackerAndroid.loadModuleToCache("inapp");
			} 
}
