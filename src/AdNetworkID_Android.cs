/// <summary>
/// Store addresses and ad loading of the Android build.
/// </summary>
public class AdNetworkID_Android {

	// Placeholders: the project holds no real store id.
	public const string MORE_APPS_URL = "market://search?q=pub:PUBLISHER";
	public const string Rate_US_URL = "market://details?id=PACKAGE";

	/// <summary>
	/// Loads the ad networks so that the interstitial is ready to show.
	/// </summary>
	public static void LoadAdNetworks () {
		Chartboost.CBBinding.cacheInterstitial ();
		AdMob.requestInterstitial ();
	}
}
