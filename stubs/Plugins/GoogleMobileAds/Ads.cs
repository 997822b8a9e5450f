// Stand-in for the Google Mobile Ads plug-in, an ad service: written from its callers. The ads
// get their clients from GoogleMobileAdsClientFactory; the Android clients keep each ad's state
// and print a line for each change. A shown interstitial is closed at once.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
	public interface IAdListener
	{
		void FireAdClosed();
	}

	public interface IGoogleMobileAdsBannerClient
	{
		void CreateBannerView(string adUnitId, Api.AdSize adSize, Api.AdPosition position);
		void LoadAd(Api.AdRequest request);
		void ShowBannerView();
		void HideBannerView();
		void DestroyBannerView();
	}

	public interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(Api.AdRequest request);
		bool IsLoaded();
		void ShowInterstitial();
		void DestroyInterstitial();
	}
}

namespace GoogleMobileAds.Android
{
	/// <summary>An ad's state, with one printed line for each change.</summary>
	public abstract class AndroidAdClient
	{
		string name, state;

		protected string State { get { return state; } }

		protected void Create(string adName)
		{
			name = adName;
			Set("created");
		}

		protected void Set(string newState)
		{
			if (newState == state)
				return;
			state = newState;
			Console.WriteLine(name + ": " + state);
		}
	}

	public class AndroidBannerClient : AndroidAdClient, IGoogleMobileAdsBannerClient
	{
		/// <summary>
		/// The listener is ignored, so a banner here never raises ad events, unlike the real
		/// client, which forwards them.
		/// </summary>
		public AndroidBannerClient(IAdListener listener) { }

		public void CreateBannerView(string adUnitId, Api.AdSize adSize, Api.AdPosition position)
		{
			Create("Admob banner " + adUnitId + " (" + adSize.Width + "x" + adSize.Height + ", " + position + ")");
		}

		public void LoadAd(Api.AdRequest request) { Set("loaded"); }
		public void ShowBannerView() { Set("shown"); }
		public void HideBannerView() { Set("hidden"); }
		public void DestroyBannerView() { Set("destroyed"); }
	}

	public class AndroidInterstitialClient : AndroidAdClient, IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;

		public AndroidInterstitialClient(IAdListener listener)
		{
			this.listener = listener;
		}

		public void CreateInterstitialAd(string adUnitId) { Create("Admob interstitial " + adUnitId); }
		/// <summary>
		/// Loading succeeds at once here, while the real SDK loads over the network and can fail.
		/// </summary>
		public void LoadAd(Api.AdRequest request) { Set("loaded"); }
		public bool IsLoaded() { return State == "loaded"; }
		public void DestroyInterstitial() { Set("destroyed"); }

		/// <summary>Shows a loaded ad, which is closed at once.</summary>
		public void ShowInterstitial()
		{
			if (!IsLoaded())
				return;
			// Here the ad is shown, closed and reported as closed in the same call; with the real
			// SDK it stays up until the user closes it.
			Set("shown");
			Set("closed");
			listener.FireAdClosed();
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public readonly int Width, Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public static readonly AdSize Banner = new AdSize(320, 50);
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView : IAdListener
	{
		readonly IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }

		void IAdListener.FireAdClosed() { }
	}

	public class InterstitialAd : IAdListener
	{
		readonly IGoogleMobileAdsInterstitialClient client;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }

		void IAdListener.FireAdClosed()
		{
			if (AdClosed != null)
				AdClosed(this, EventArgs.Empty);
		}
	}
}
