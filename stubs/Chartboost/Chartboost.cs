// Stand-in for the Chartboost SDK (the ad service is not here): no rewarded video exists unless the host makes one
// available; showing it then reports it completed, with its reward, and closed. Without one the load fails.
using System;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;

		// Host side: whether a rewarded video is available, and the reward it reports.
		public static bool hasRewardedVideo;
		public static int rewardedVideoReward;

		// No ad view is ever on screen: a shown video completes at once.
		public static bool isAnyViewVisible() { return false; }

		public static void showRewardedVideo(CBLocation location)
		{
			if (!hasRewardedVideo)
			{
				if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
				return;
			}
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, rewardedVideoReward);
			if (didCloseRewardedVideo != null) didCloseRewardedVideo(location);
		}
	}

	public class CBLocation
	{
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public static CBLocation locationFromName(string name) { return new CBLocation(name); }

		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound, ImpressionAlreadyVisible }
}
