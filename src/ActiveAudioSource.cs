using UnityEngine;

public class ActiveAudioSource : MonoBehaviour
{
	// Invoked by AudioPlayer once the clip has played
	private void ReturnSourceToQueue()
	{
		AudioSource theSource = this.gameObject.GetComponent<AudioSource>();
		theSource.Stop();
		AudioPlayer.instance.ReturnAudiosourceToQueue(theSource);
	}
}
