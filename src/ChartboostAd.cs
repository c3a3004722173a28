/*
 * Wraps the static Chartboost calls for interstitial, more-apps and rewarded-video ads. Each show
 * method shows an ad only when one is cached for that location, and otherwise requests one for a
 * later call. OnEnable and OnDisable attach and detach the same seven handlers, which set
 * isAdShowing, cache again after each dismissal and pay rewards. Two values are shared on
 * AdManager.Instance: the player waiting for a rewarded video, and the coroutineRunning flag that
 * lets only one SetShowingFalse run at a time.
 */
using System.Collections;
using ChartboostSDK;
using UnityEngine;


public class ChartboostAd : MonoBehaviour
{
	public static ChartboostAd instance;

	public bool isAdShowing { get; private set;}

	void Awake()
	{
		instance = this;
	}

	public void CacheImageAd(CBLocation location)
	{
		Chartboost.cacheInterstitial(location);
	}

	public void CacheMoreApps(CBLocation location)
	{
		Chartboost.cacheMoreApps(location);
	}

	public void CacheRewardVideo(CBLocation location)
	{
		Chartboost.cacheRewardedVideo(location);
	}

	/// <summary>
	/// Returns true only when a cached interstitial was shown; false means one has just been
	/// requested.
	/// </summary>
	public bool ShowImageAd(CBLocation location)
	{
		isAdShowing = false;
		if(Chartboost.hasInterstitial(location))
		{
			Chartboost.showInterstitial(location);
			return true;
		}
		else
		{
			CacheImageAd(location);
			return false;
		}
	}

	public void ShowMoreApps(CBLocation location)
	{
		isAdShowing = false;
		if(Chartboost.hasMoreApps(location))
		{
			Chartboost.showMoreApps(location);
		}
		else
		{
			CacheMoreApps(location);
		}
	}

	void OnEnable ()
	{
		// Listen to the impression events of all three kinds of ad
		Chartboost.didDisplayInterstitial += didDisplayAd;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didDisplayMoreApps += didDisplayAd;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
		Chartboost.didDisplayRewardedVideo += didDisplayAd;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	void OnDisable ()
	{
		Chartboost.didDisplayInterstitial -= didDisplayAd;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didDisplayMoreApps -= didDisplayAd;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
		Chartboost.didDisplayRewardedVideo -= didDisplayAd;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}

	void didDisplayAd(CBLocation location)
	{
		isAdShowing = true;
		Debug.Log("CHARTBOOST didDisplayAd: " + location);
	}

	/// <summary>
	/// Each dismissal requests the next ad of the same kind at the same location.
	/// </summary>
	void didDismissInterstitial(CBLocation location)
	{
		StartCoroutine(SetShowingFalse());
		CacheImageAd(location);
		Debug.Log("CHARTBOOST didDismissInterstitial: " + location);
	}

	void didDismissMoreApps(CBLocation location)
	{
		StartCoroutine(SetShowingFalse());
		CacheMoreApps(location);
		Debug.Log("CHARTBOOST didDismissMoreApps: " + location);
	}

	void didDismissRewardedVideo(CBLocation location)
	{
		StartCoroutine(SetShowingFalse());
		CacheRewardVideo(location);
		Debug.Log("CHARTBOOST didDismissRewardedVideo: " + location);
	}

	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		Debug.Log("CHARTBOOST didCompleteRewardedVideo: " + location + " reward: " + reward);
		// The reward goes to the player AdManager recorded, and the slot is cleared even when it
		// held no one, so one recorded player is paid at most once.
		Player player = AdManager.Instance.playerWatchingReward;
		if(player != null)
		{
			player.GiveReward(reward);
		}
		AdManager.Instance.playerWatchingReward = null;
	}

	IEnumerator SetShowingFalse()
	{
		// If another copy is already waiting, this one stops at once and leaves isAdShowing to
		// that one.
		if(!AdManager.Instance.coroutineRunning)
		{
			AdManager.Instance.coroutineRunning = true;
		}
		else
		{
			yield break;
		}
		isAdShowing = true;
		// For half a second after a dismissal isAdShowing reads true; then it and the shared flag
		// are cleared together.
		yield return new WaitForSeconds(.5f);
		isAdShowing = false;
		AdManager.Instance.coroutineRunning = false;
	}
}
