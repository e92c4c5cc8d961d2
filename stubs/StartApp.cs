// Stand-in for the StartApp ad SDK, not the SDK: no network and no real ad. It keeps which
// banners are up and counts the ads shown; a rewarded video plays to its end at once, unless a
// test has set videoAvailable to false.
using System;
using System.Collections.Generic;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { TOP }

		public static readonly HashSet<BannerPosition> banners = new HashSet<BannerPosition>();
		public static int adsShown, videosShown;
		public static bool videoAvailable = true;

		public static void addBanner(BannerType type, BannerPosition position)
		{
			banners.Add(position);
		}

		public static void removeBanner(BannerPosition position)
		{
			banners.Remove(position);
		}

		public static void showAd()
		{
			adsShown++;
		}

		/// <summary>
		/// Plays a rewarded video and calls onWatched at its end; false when there is no video.
		/// </summary>
		public static bool showRewardedVideo(Action onWatched)
		{
			if (!videoAvailable) {
				return false;
			}
			videosShown++;
			onWatched();
			return true;
		}
	}
}
