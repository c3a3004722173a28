/*
 * Initialises Unity Ads with the configured app id when the platform supports it. ShowImageAd
 * shows an ad only on Android or iOS when one is ready and returns whether it did. isAdShowing
 * stays true until half a second after the ad reports its result.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAd : MonoBehaviour {

	public static UnityAd instance;

	public string AndroidAppId;

	public bool isAdShowing { get; private set;}

	void Awake()
	{
		instance = this;
	}

	public void Init()
	{
		if (Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			// An id needs at least two characters to be used.
			if(AndroidAppId.Length > 1)
			{
				Advertisement.Initialize (AndroidAppId);
			}
			else
			{
				Debug.Log("please enter your APP ID for UNITY_ADS");
			}
		}
		else
		{
			Debug.Log("platform not supported for Unity Ads");
		}
	}

	public void CacheImageAd()
	{
	}

	public bool ShowImageAd()
	{
		isAdShowing = false;
		if(RunningPlatform.CURRENT == RunningPlatform.platforms.ANDROID || RunningPlatform.CURRENT == RunningPlatform.platforms.IOS)
		{
			if(Advertisement.isReady())
			{
				isAdShowing = true;
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = result => {

					Debug.Log(result.ToString());	
					if (result == ShowResult.Failed) {
						StartCoroutine(SetShowingFalse());
					}
					else if (result == ShowResult.Finished)
					{
						StartCoroutine(SetShowingFalse());
					}
					else if (result == ShowResult.Skipped)
					{
						StartCoroutine(SetShowingFalse());
					}
				};
				Advertisement.Show(null, options);
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}

	IEnumerator SetShowingFalse()
	{
		// The AdManager flag, shared with VungleAd, lets only one delayed reset run at a time; a
		// second call exits at once and leaves the first to clear isAdShowing.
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
