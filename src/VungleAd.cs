/*
 * Initialises the Vungle SDK and plays an ad on Android or iOS when one is available. The SDK's
 * events drive isAdShowing: it turns true when an ad starts and false half a second after it ends,
 * behind the same single-reset flag on AdManager that UnityAd uses. Handlers are attached in
 * OnEnable and removed in OnDisable, in both cases only when ads are enabled.
 */
using System.Collections;
using UnityEngine;


public class VungleAd : MonoBehaviour
{
	public static VungleAd instance;

	public string androidAppId;
	public string iosAppId;
	public bool isAdShowing { get; private set;}

	void Awake()
	{
		instance = this;
	}

	public void Init () 
	{
		// An iOS id takes precedence; the Android id is used alone only when the iOS id has fewer
		// than two characters.
		if(iosAppId.Length > 1)
		{
			Vungle.init(androidAppId, iosAppId);
		}
		else if (androidAppId.Length > 1)
		{
			VungleAndroid.init(androidAppId); 
		}
		else
		{
			Debug.Log("please enter your APP ID for VUNGLE");
		}
	}

	public void ShowVideoAd()
	{
		// Only onAdStartedEvent sets isAdShowing back to true; this call does not.
		isAdShowing =false;
		if(RunningPlatform.CURRENT == RunningPlatform.platforms.ANDROID || RunningPlatform.CURRENT == RunningPlatform.platforms.IOS)
		{
			print("play vungle ad");
			if(Vungle.isAdvertAvailable())
			{
				VungleAndroid.playAd(false, string.Empty);
			}
		}
	}
	public void CacheVideoAd()
	{

	}

	void OnEnable () 
	{
		if(AdManager.Instance.isAdsEnabled())
		{
			// Listen to all impression events
			Vungle.onAdStartedEvent += onAdStartedEvent;
			Vungle.onAdEndedEvent += onAdEndedEvent;
			Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
			Vungle.onAdViewedEvent += onAdViewedEvent;
		}
	}
	
	void OnDisable () 
	{
		if(AdManager.Instance.isAdsEnabled())
		{
			Vungle.onAdStartedEvent -= onAdStartedEvent;
			Vungle.onAdEndedEvent -= onAdEndedEvent;
			Vungle.onCachedAdAvailableEvent -= onCachedAdAvailableEvent;
			Vungle.onAdViewedEvent -= onAdViewedEvent;
		}
	}

	void onAdStartedEvent()
	{
		isAdShowing = true;
		Debug.Log("VUNGLE onAdStartedEvent");
	}
	
	void onAdEndedEvent()
	{
		StartCoroutine(SetShowingFalse());
		Debug.Log("VUNGLE onAdEndedEvent");
	}
	
	void onCachedAdAvailableEvent()
	{
		Debug.Log("VUNGLE onCachedAdAvailableEvent");
	}
	
	void onAdViewedEvent(double timeWatched, double duration)
	{
		Debug.Log("VUNGLE onAdViewedEvent. timeWatched: " + timeWatched + " duration: " + duration);
	}

	IEnumerator SetShowingFalse()
	{
		if(!AdManager.Instance.coroutineRunning)
		{
			AdManager.Instance.coroutineRunning = true;
		}
		else
		{
			yield break;
		}
		isAdShowing = true;
		yield return new WaitForSeconds(.5f);
		isAdShowing = false;
		AdManager.Instance.coroutineRunning = false;
	}
}
