/*
 * Keeps one ad controller alive across scenes and uses it to cache and show ads from three
 * networks, all gated by adsEnabled. Start initialises the networks and caches their ads, and each
 * interstitial show caches ads again. A skip counter can make only some interstitial requests
 * actually show an ad.
 */
using UnityEngine;
using ChartboostSDK;

public class AdManager : MonoBehaviour{
	private static AdManager instance = null;
	public static AdManager Instance {get { return instance; }}

	public bool adsEnabled = true;
	public int adSkipRate = 1;

	[HideInInspector]
	public bool coroutineRunning = false;
	
	private int skipIndex;

	[HideInInspector]
	public Player playerWatchingReward;

	/// <summary>
	/// A second copy loaded with a later scene destroys itself, so the first instance and its skip
	/// count persist.
	/// </summary>
	void Awake () {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		skipIndex = adSkipRate;
	}

	void Start () {
		Init();
		if(MoreAppsButton.instance != null)
			MoreAppsButton.instance.Init();
	}

	void OnLevelWasLoaded(int level) {
		if(MoreAppsButton.instance != null)
			MoreAppsButton.instance.Init();
	}

	public void Init () {
		if(adsEnabled){
			UnityAd.instance.Init ();
			VungleAd.instance.Init ();
			CacheAds ();
		}
	}

	public void CacheAds () {
		if(adsEnabled){
			ChartboostAd.instance.CacheImageAd(CBLocation.MainMenu);
			ChartboostAd.instance.CacheMoreApps(CBLocation.Default);
			ChartboostAd.instance.CacheRewardVideo(CBLocation.Default);
			UnityAd.instance.CacheImageAd ();
			VungleAd.instance.CacheVideoAd ();
		}
	}

	public void ShowImageAd (bool countdown) {
		if(adsEnabled){
			// With countdown set, an ad shows only when skipIndex is 0. With adSkipRate 1 the
			// index goes 1, 0, then resets to 1, so every second counted call shows an ad.
			if(skipIndex==0 || !countdown){
				// Tries Chartboost, then Unity, then Vungle, moving on only when the previous
				// network returns false.
				if(!ChartboostAd.instance.ShowImageAd(CBLocation.MainMenu))
					if(!UnityAd.instance.ShowImageAd ())
						VungleAd.instance.ShowVideoAd ();
				CacheAds ();
			}
			if(countdown)
				decrementSkipIndex ();
		}
	}

	public void ShowVideoAd () {
		if(adsEnabled){
			VungleAd.instance.ShowVideoAd ();
		}
	}

	public void ShowRewardVideo () {
		if(adsEnabled){
			Chartboost.showRewardedVideo(CBLocation.Default);
		}
	}

	public void ShowMoreApps () {
		if(adsEnabled){
			ChartboostAd.instance.ShowMoreApps(CBLocation.Default);
		}
	}
	
	void decrementSkipIndex () {
		skipIndex--;
		if(skipIndex < 0)
			skipIndex = adSkipRate;
	}

	public bool isAdsEnabled () {
		return adsEnabled;
	}

	public bool isAdShowing () {
		if(ChartboostAd.instance.isAdShowing){
			print ("chart true");
			return true;
		}
		if(UnityAd.instance.isAdShowing){
			print ("unity true");
			return true;
		}
		if(VungleAd.instance.isAdShowing){
			print ("chart vungle");
			return true;
		}

		print ("all false");
		return false;
	}

	/// <summary>
	/// When no rewarded video is ready, this requests one so a later check may succeed, but still
	/// returns false.
	/// </summary>
	public bool hasRewardVideo () {
		if(Chartboost.hasRewardedVideo(CBLocation.Default)){
			return true;
		}
		ChartboostAd.instance.CacheRewardVideo(CBLocation.Default);
		return false;
	}
}
