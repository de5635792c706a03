// Stand-ins for Unity Ads (UnityEngine.Advertisements) and Google Mobile Ads (GoogleMobileAds.Api):
// no ad network is reached; an ad that would show is printed as one line.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;

		/// <summary>Ready once a game id is given.</summary>
		public static void Initialize(string gameId, bool testMode) => ready = !string.IsNullOrEmpty(gameId);

		public static bool IsReady() => ready;

		public static void Show() => Console.WriteLine("ad: Unity Ads");
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	/// <summary>Shows only once loaded, and each show uses its load up.</summary>
	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) => loaded = true;

		public void Show()
		{
			if (loaded) Console.WriteLine("ad: AdMob interstitial");
			loaded = false;
		}
	}
}
