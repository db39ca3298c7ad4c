// Stand-in for the Appodeal ad network, written from the game's calls: not the real SDK. The initialized types are
// loaded; a shown ad is printed; a rewarded video plays to its end.
using System;

using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}
}

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int REWARDED_VIDEO = 2;

		private static int _adTypes;
		private static IRewardedVideoAdListener _listener;

		public static void initialize(string appKey, int adTypes) => _adTypes = adTypes;

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => _listener = listener;

		public static bool isLoaded(int adType) => (_adTypes & adType) == adType;

		public static void show(int adType)
		{
			Console.WriteLine(adType == REWARDED_VIDEO ? "Ad: rewarded video" : "Ad: interstitial");
			if (adType == REWARDED_VIDEO)
			{
				_listener.onRewardedVideoShown();
				_listener.onRewardedVideoFinished(1, "reward");
				_listener.onRewardedVideoClosed();
			}
		}
	}
}
