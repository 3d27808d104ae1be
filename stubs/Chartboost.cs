// Stand-in for the Chartboost ad plug-in (ads are not rebuilt): prints what it is asked.
namespace Chartboost
{
	public static class CBBinding
	{
		public static void cacheInterstitial ()
		{
			System.Console.WriteLine ("ad Chartboost interstitial cached");
		}
	}
}
