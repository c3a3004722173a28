/*
 * Test screen that caches ads on start. On each click it raycasts from the UI camera and picks an
 * ad network by the name of the object hit.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdsExample : MonoBehaviour {
	void Start () {
		AdManager.Instance.CacheAds();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit = new RaycastHit();
			Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
		 
			// Clicks that hit no collider, or hit an object with another name, do nothing.
			if (Physics.Raycast(ray, out hit) ) {
				switch(hit.collider.transform.gameObject.name){
					case "VUNGLE":
						// The label shows whether the network had an ad available before the ad is
						// requested.
						hit.collider.transform.gameObject.GetComponent<UILabel>().text = "VUNGLE " + Vungle.isAdvertAvailable();
						VungleAd.instance.ShowVideoAd();
						break;
					case "UNITY ADS":
						hit.collider.transform.gameObject.GetComponent<UILabel>().text = "UNITY ADS " + Advertisement.isReady(null);
						UnityAd.instance.ShowImageAd();
					break;
					case "CHARTBOOST":
						hit.collider.transform.gameObject.GetComponent<UILabel>().text = "CHARTBOOST " + Chartboost.hasInterstitial(CBLocation.MainMenu);
						ChartboostAd.instance.ShowImageAd(CBLocation.MainMenu);
					break;
					case "MORE APPS":
						hit.collider.transform.gameObject.GetComponent<UILabel>().text = "MORE APPS " + Chartboost.hasMoreApps(CBLocation.Default);
						ChartboostAd.instance.ShowMoreApps(CBLocation.Default);
						// After the show attempt, more-apps content is cached again if none is
						// ready.
						if(!Chartboost.hasMoreApps(CBLocation.Default)){
							Chartboost.cacheMoreApps(CBLocation.Default);
						}
					break;
				}
			}
		}
	}
}
