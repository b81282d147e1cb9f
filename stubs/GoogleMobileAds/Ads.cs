// Stand-in for the Google Mobile Ads plug-in: BannerView, InterstitialAd, AdRequest and AdSize pass
// each call to stand-in clients that reach no network. An ad loads when asked; showing or hiding
// one writes a line through Debug.Log. No purchase ever happens.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	/// <summary>With no network behind it, a request carries nothing.</summary>
	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// The device id is ignored here, unlike the plug-in, which adds it to the request's
			/// test devices.
			/// </summary>
			public Builder AddTestDevice(string deviceId) { return this; }

			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		IGoogleMobileAdsBannerClient client = new BannerClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }

		public void Show() { client.ShowBannerView(); }

		public void Hide() { client.HideBannerView(); }

		public void Destroy() { client.DestroyBannerView(); }
	}

	public class InterstitialAd
	{
		IGoogleMobileAdsInterstitialClient client = new InterstitialClient();

		public InterstitialAd(string adUnitId) { client.CreateInterstitialAd(adUnitId); }

		public void LoadAd(AdRequest request) { client.LoadAd(request); }

		public bool IsLoaded() { return client.IsLoaded(); }

		public void Show() { client.ShowInterstitial(); }

		public void Destroy() { client.DestroyInterstitial(); }
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	internal class BannerClient : IGoogleMobileAdsBannerClient
	{
		string adUnitId;
		AdPosition position;
		bool loaded;
		bool shown;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) { loaded = true; }

		public void ShowBannerView()
		{
			shown = loaded;
			Debug.Log("Ad: banner " + adUnitId + (shown ? " shown at " + position : " not loaded"));
		}

		public void HideBannerView()
		{
			shown = false;
			Debug.Log("Ad: banner " + adUnitId + " hidden");
		}

		public void DestroyBannerView() { loaded = false; }
	}

	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		string adUnitId;
		bool loaded;

		public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		/// <summary>
		/// The ad counts as loaded at once, so IsLoaded is true right after LoadAd; the plug-in
		/// loads over the network and may finish later or fail.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		public void ShowInterstitial() { Debug.Log("Ad: interstitial " + adUnitId + " shown"); }

		public void DestroyInterstitial() { loaded = false; }

		public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey) { }
	}
}
