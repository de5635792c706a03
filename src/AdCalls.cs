/*
 * Keeps one ad object alive across scene loads and shows a full-screen ad when asked. It uses
 * Unity Ads when a video is ready and falls back to the AdMob interstitial. Start must run before
 * any show call, because it creates the static interstitial.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdCalls : MonoBehaviour {

	public string UnityId;

	public static AdCalls instance;

	private static string AMInterstitialLoc = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	public static InterstitialAd interstitial;

	public static void InitializeAdmobInterstitial()
	{
		interstitial = new InterstitialAd(AMInterstitialLoc);
		interstitial.LoadAd(createAdRequest());
	}

	public void CallAdmob(){

		ShowAdmobInterstitial ();
		// Requesting a new interstitial right after Show means the next fallback call has a loaded
		// ad waiting.
		InitializeAdmobInterstitial ();
	}

	public static void ShowAdmobInterstitial()
	{
		interstitial.Show();
	}

	static AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}
	// Use this for initialization
	void Start () {

		// A later copy of this object, such as one made when scene 0 loads again, destroys itself,
		// so ads stay with the first instance only.
		if (instance == null) {
			instance = this;
		} else {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
		InitializeAdmobInterstitial ();
		Advertisement.Initialize(UnityId, false);
	}


	public void UnityInterstitial()
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		else
		{
			CallAdmob();
		}
	}
}
