/*
 * Keeps one instance across scene loads and copies its Inspector-chosen platform into the static
 * CURRENT, which the ad classes check; any later duplicate destroys itself.
 */
using UnityEngine;

public class RunningPlatform : MonoBehaviour {

	public enum platforms
	{
		SPARK = 0,
		ANDROID = 1, 
		IOS = 2,
		WINDOWS_PHONE = 3,
		WINDOWS_STORE = 4,
		WEB = 5,
		STAND_ALONE = 6
	}
	
	public static RunningPlatform instance;
	public platforms currentPlatorm;
	public static platforms CURRENT;

	void Awake()
	{
		if(instance != null)
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		CURRENT = currentPlatorm;
		DontDestroyOnLoad(gameObject);
	}
}
