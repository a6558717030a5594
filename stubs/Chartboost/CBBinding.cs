// Stand-in for Chartboost's ad binding (Chartboost.CBBinding): no network, no ads; it only keeps
// whether an interstitial is showing.
namespace Chartboost
{
	public static class CBBinding
	{
		public static bool initialised, showing;

		public static void init ()
		{
			initialised = true;
		}

		public static void showInterstitial ()
		{
			if (!initialised)
				return;
			showing = true;
			UnityEngine.Debug.Log ("Chartboost: interstitial shown");
		}

		// True, and the interstitial closes, when one is showing.
		public static bool onBackPressed ()
		{
			bool was = showing;
			showing = false;
			return was;
		}
	}
}
