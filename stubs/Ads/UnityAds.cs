// Stands in for the Unity Ads SDK (namespace UnityEngine.Advertisements): ready once initialised with an app id, no network.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		private static bool initialised;

		public static void Initialize(string appId)
		{
			if (!string.IsNullOrEmpty(appId)) initialised = true;
		}

		public static bool isReady(string zoneId = null) { return initialised; }

		// The ad plays through at once; the callback hears Finished, or Failed when nothing is ready.
		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			ShowResult result = isReady(zoneId) ? ShowResult.Finished : ShowResult.Failed;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
