/*
 * Keeps one ad object alive across scene loads: Start loads a bottom banner and the first
 * interstitial, and the static Show lets gameplay code ask for an interstitial without holding a
 * reference. Show counts calls and displays only on some of them. It loads the next interstitial
 * right after each attempt so that one can be ready for a later call. Every ad event handler only
 * writes to the log.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;


public class GoogleMobileAdsScript : MonoBehaviour {
	
	/// <summary>
	/// Filled by Show on first use through FindObjectOfType.
	/// </summary>
	public static GoogleMobileAdsScript instance;
	/// <summary>
	/// Calls left before the next interstitial. It starts at 0, so the first Show displays one.
	/// Calls 2 and 3 bring it to 2 and 1, and call 4 reaches 0 and shows again.
	/// </summary>
	public static int count;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	private bool show;

	public static void Show() {
		if (instance == null) {
			instance = GameObject.FindObjectOfType<GoogleMobileAdsScript>();
		}

		count--;

		if (count <= 0) {
			count = 3;
			instance.ShowInterstitial ();
			// A fresh interstitial is requested right after each show attempt, whether or not one
			// was ready.
			instance.RequestInterstitial ();
		}
	}



	void Start () {
		// Survives scene reloads so the banner and the loaded interstitial stay in place across
		// replays.
		GameObject.DontDestroyOnLoad(gameObject);

		RequestBanner ();

		show = true;
		
		RequestInterstitial();
	}
	
	
	void RequestBanner() {
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";


		// A smart banner spans the screen width, anchored at the bottom.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}

	
	public void RequestInterstitial() {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// Release the previous interstitial before a new one replaces it.
		if (interstitial != null) {
			interstitial.Destroy();
		}

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}
	
	/// <summary>
	/// Every banner and interstitial load uses this one request: test devices, a keyword, targeting
	/// fields and a background color extra.
	/// </summary>
	AdRequest createAdRequest() {
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();
	}
	
	void ShowInterstitial() {
		// If the interstitial has not finished loading nothing is shown, and Show has already
		// reset the count, so this turn is lost.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			print("Interstitial is not ready yet.");
		}
	}
	
	/// <summary>
	/// Banner event handlers; each only prints to the log.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: "
		      + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	
	/// <summary>
	/// Interstitial event handlers, likewise log-only.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: "
		      + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

}
