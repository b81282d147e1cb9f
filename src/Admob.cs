/*
 * Wraps Google Mobile Ads in static state that all callers share: one banner view and one
 * interstitial, each recreated on request. Start must run before ShowSplashAd, because
 * ShowSplashAd hides the banner Start created and shows the interstitial only once it has loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public static class AdMob
{
	static BannerView bannerView;
	static InterstitialAd interstitial;
	static string outputMessage = string.Empty;

	public static string OutputMessage 
	{
		set { outputMessage = value; }
	}

	public static void Start()
	{
		RequestBanner();
		bannerView.Show ();
		// Requested ahead, so it has loaded by the time ShowSplashAd or ShowInterstitial shows it;
		// one still loaded is kept for the next show.
		if (interstitial == null || !interstitial.IsLoaded())
			RequestInterstitial();
	}

	static void Update()
	{
	}

	public static void RequestBanner()
	{
		string bannerId = "ca-app-pub-0000000000000000/0000000000";
		// Destroys the previous banner before replacing it, so repeated Start calls keep a single
		// banner.
		if (bannerView != null)
			bannerView.Destroy ();
		bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.TopRight);
		bannerView.LoadAd(createAdRequest());
	}

	public static void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-0000000000000000/1111111111";
		if (interstitial != null)
			interstitial.Destroy ();
		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(createAdRequest());
	}

	public static AdRequest createAdRequest()
	{
		// Every request built here lists the same test devices and is used for both ad kinds.
		return new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")      // Simulator.
				.AddTestDevice("TEST_DEVICE_ID_1")// Old phone
				.AddTestDevice("TEST_DEVICE_ID_2")  // phone
				.Build();
	}

	public static void ShowSplashAd()
	{
		bannerView.Hide ();
		ShowInterstitial ();
	}

	public static void ShowInterstitial()
	{
		if(interstitial.IsLoaded()) 
		{
			interstitial.Show();
		}
	}
}
