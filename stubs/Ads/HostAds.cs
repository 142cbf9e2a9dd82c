// The host's side of the ad stand-ins: only a test's own call makes a video ad finish.
namespace UnityEngine.StandIn
{
	public static partial class Host
	{
		// Gives the maio stand-in one rewarded video (the first network AdManager.PlayVideoAds
		// tries). Once shown it is reported finished on the next frame: watched to the end, or
		// skipped when watchToEnd is false. A reset takes it away.
		public static void ReadyVideoAd( bool watchToEnd = true )
		{
			global::Maio.s_HasVideo = true;
			global::Maio.s_WatchToEnd = watchToEnd;
		}
	}
}
