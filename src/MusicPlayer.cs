using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour 
{
	public AudioPackage[] clips;




	AudioSource theSource;

	Queue<int> songQueue = new Queue<int>();




	private void Awake()
	{

		// get the AudioSource
		theSource = gameObject.GetComponent<AudioSource>();


		// randomize the song order
		List<int> clipsToRead = new List<int>(clips.Length);
		for (int i = 0; i < clips.Length; i++)
		{
			clipsToRead.Add(i);
		}
		// Builds a random order of clip indices. Re-enqueuing each played song then loops that
		// order forever.
		while (clipsToRead.Count > 0)
		{
			int nextIndex = Random.Range(0, clipsToRead.Count);
			songQueue.Enqueue(clipsToRead[nextIndex]);
			clipsToRead.RemoveAt(nextIndex);
		}
	}



	public void PlayMusic()
	{
		// Started by name so that StopCoroutine("PlaySongs") can stop it.
		StartCoroutine("PlaySongs");
	}


	public void StopMusic()
	{
		theSource.Stop();
		StopCoroutine("PlaySongs");
	}


	private void Update()
	{
		// Restarting the loop skips to the next song in the queue.
		if (Input.GetKeyDown(KeyCode.N))
		{
			StopCoroutine("PlaySongs");
			StartCoroutine("PlaySongs");
		}
	}


	/// <summary>
	/// clips must be non-empty, or Dequeue throws on the first pass.
	/// </summary>
	IEnumerator PlaySongs()
	{

		while(true)
		{
			// get next song
			int nextSong = songQueue.Dequeue();

			// set the next song info
			theSource.clip = clips[nextSong].clip;
			// MasterMusicVolume is read as each song starts, so a change takes effect from the
			// next song.
			theSource.volume = clips[nextSong].volume * AudioPlayer.instance.MasterMusicVolume;

			// play
			theSource.Play();

			// enqueue the current song
			songQueue.Enqueue(nextSong);

			// wait the length of the song
			yield return new WaitForSeconds(clips[nextSong].clip.length);
		}



	}





	[System.Serializable]
	public class AudioPackage
	{
		// basic audioclip variables
		public AudioClip clip;
		[Range(0f,1f)]
		public float volume = 1f;
	}
}
