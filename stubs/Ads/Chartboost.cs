// Stands in for the Chartboost Unity SDK (namespace ChartboostSDK): ads cached and shown per location, no network.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

		private readonly string name;

		private CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		// Stands for the reward per completed rewarded video set on the Chartboost dashboard.
		public static int rewardedVideoReward = 2000;

		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didDisplayMoreApps;
		public static event Action<CBLocation> didDismissMoreApps;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		private static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
		private static readonly HashSet<CBLocation> moreApps = new HashSet<CBLocation>();
		private static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

		/// <summary>
		/// Caching succeeds at once in this stub, whereas the real SDK first loads the ad over the
		/// network.
		/// </summary>
		public static void cacheInterstitial(CBLocation location) { interstitials.Add(location); }
		public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location); }
		/// <summary>
		/// Both events fire within this call in this stub; the real SDK raises dismissal only when
		/// the user closes the ad.
		/// </summary>
		public static void showInterstitial(CBLocation location)
		{
			if (!interstitials.Remove(location)) return;
			didDisplayInterstitial?.Invoke(location);
			didDismissInterstitial?.Invoke(location);
		}

		public static void cacheMoreApps(CBLocation location) { moreApps.Add(location); }
		public static bool hasMoreApps(CBLocation location) { return moreApps.Contains(location); }
		public static void showMoreApps(CBLocation location)
		{
			if (!moreApps.Remove(location)) return;
			didDisplayMoreApps?.Invoke(location);
			didDismissMoreApps?.Invoke(location);
		}

		public static void cacheRewardedVideo(CBLocation location) { rewardedVideos.Add(location); }
		public static bool hasRewardedVideo(CBLocation location) { return rewardedVideos.Contains(location); }
		public static void showRewardedVideo(CBLocation location)
		{
			if (!rewardedVideos.Remove(location)) return;
			didDisplayRewardedVideo?.Invoke(location);
			didDismissRewardedVideo?.Invoke(location);
			didCompleteRewardedVideo?.Invoke(location, rewardedVideoReward);
		}
	}
}
