// Stand-in for the AdMob ad plug-in (ads are not rebuilt): prints what it is asked.
public static class AdMob
{
	private static bool loaded;

	public static void requestInterstitial ()
	{
		loaded = true;
		System.Console.WriteLine ("ad AdMob interstitial loaded");
	}

	public static void showInterstitial ()
	{
		System.Console.WriteLine (loaded ? "ad AdMob interstitial shown" : "ad AdMob interstitial not loaded");
		loaded = false;
	}
}
