// Stands in for the Vungle Unity SDK (classes Vungle and VungleAndroid): ready once initialised with an app id, no network.
using System;

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action onCachedAdAvailableEvent;
	public static event Action<double, double> onAdViewedEvent;

	private static bool initialised;

	// Length in seconds of the stand-in video, reported by onAdViewedEvent as watched to the end.
	private const double adDuration = 15;

	public static void init(string androidAppId, string iosAppId)
	{
		if (string.IsNullOrEmpty(androidAppId) && string.IsNullOrEmpty(iosAppId)) return;
		initialised = true;
		onCachedAdAvailableEvent?.Invoke();
	}

	public static bool isAdvertAvailable() { return initialised; }

	internal static void playAd()
	{
		if (!initialised) return;
		onAdStartedEvent?.Invoke();
		onAdViewedEvent?.Invoke(adDuration, adDuration);
		onAdEndedEvent?.Invoke();
	}
}

public static class VungleAndroid
{
	public static void init(string appId) { Vungle.init(appId, null); }

	public static void playAd(bool incentivized, string user) { Vungle.playAd(); }
}
