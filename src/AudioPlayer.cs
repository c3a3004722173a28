/*
 * Plays the game's sound effects and controls music through one persistent instance that other
 * scripts reach through the static instance field. Effects are played on AudioSource children kept
 * in a pool: a source is taken from the queue, or created when the queue is empty, then
 * configured, played, and scheduled to be handed back once its clip finishes. Each public Play
 * method reads one AudioPackage and forwards its settings, often with a stereo pan taken from a
 * screen x position divided by 1500. Music is handled by a child MusicPlayer found in Awake and
 * started in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

public class AudioPlayer : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to wake; later copies destroy their own GameObject, so scripts
	/// elsewhere always reach the surviving player.
	/// </summary>
	public static AudioPlayer instance;

	/// <summary>
	/// Cached in Awake and used as the parent for every pooled source.
	/// </summary>
	private Transform theTransform;




	/// <summary>
	/// Found by child name in Awake; Start and SetMusicEnabled dereference it, so a child named
	/// "MusicPlayer" carrying a MusicPlayer component must exist.
	/// </summary>
	private MusicPlayer musicPlayer;
	/// <summary>
	/// Assigned to each pooled source when it is created, so changing it later does not affect
	/// sources already made.
	/// </summary>
	public AudioMixerGroup sfxOutput;




	[Header("Packages")]
	public AudioPackage MenuPlayButton;
	public AudioPackage MenuSelect;
	public AudioPackage MenuBack;

	public AudioPackage CardShuffling;
	public AudioPackage CardDealing;
	public AudioPackage CardFolding;
	public AudioPackage FoldConfirm;
	public AudioPackage BetChange;
	public AudioPackage BetConfirm;
	public AudioPackage CallConfirm;
	public AudioPackage ChipClearing;
	public AudioPackage ChipWinning;
	public AudioPackage DealerChipMoving;
	public AudioPackage Check;
	public AudioPackage PotWin;
	public AudioPackage PotLose;





	// source pooling
	private Queue<AudioSource> inactiveSources = new Queue<AudioSource>();


	// settings
	private bool musicEnabled = true;

	/// <summary>
	/// Tracks only the value last passed to SetSoundEnabled; the muting itself happens through
	/// AudioListener.volume.
	/// </summary>
	private bool sfxEnabled = true;


	[Header("Master")]
	[Range(0f, 1f)]
	public float MasterSFXVolume = 1f;
	[Range(0f, 1f)]
	public float MasterMusicVolume = 1f;











	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			// Keeps the player, its pool and its music child alive across scene loads.
			DontDestroyOnLoad(this.gameObject);
		}
		else 
		{
			Destroy(this.gameObject);
		}


		theTransform = this.transform;

		// find music player
		foreach (Transform child in theTransform)
		{
			if (child.gameObject.name == "MusicPlayer")
			{
				musicPlayer = child.gameObject.GetComponent<MusicPlayer>();
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Create initial AudioSources for pooling
		for (int i = 0; i < 10; ++i)
		{
			// Ten sources are made up front; GetAudioSource adds more when the queue runs dry, so
			// the pool grows under load and is never shrunk.
			inactiveSources.Enqueue(CreateNewSource());
		}

		// start playing music
		musicPlayer.PlayMusic();

	}



	// Create a new AudioSource and return it
	private AudioSource CreateNewSource()
	{
		// create the new object
		GameObject newSource = new GameObject("AudioSource");
		newSource.transform.parent = theTransform;
		newSource.transform.localPosition = Vector3.zero;

		// add and set the audio source
		AudioSource audioSource = newSource.AddComponent<AudioSource>();
		// The companion component is what the Play methods call Invoke on to give the source back
		// later.
		newSource.AddComponent<ActiveAudioSource>();
		audioSource.outputAudioMixerGroup = sfxOutput;

		return audioSource;
	}



	private AudioSource GetAudioSource()
	{
		if (inactiveSources.Count > 0)
		{
			return inactiveSources.Dequeue();
		}
		else 
		{
			return CreateNewSource();
		}
	}


	/// <summary>
	/// volRange only lowers volume: base 0.8 with volRange 0.25 divides by a random 1 to 1.25,
	/// giving 0.64 to 0.8, then scaled by MasterSFXVolume; pitch 1 with pitchRange 0.2 picks 0.9 to
	/// 1.1.
	/// </summary>
	private void PlaySound(AudioClip theClip, float volume = 1f, float volRange = 0f, float pitch = 1f, float pitchRange = 0f, float basePan = 0f)
	{
		AudioSource theSource = GetAudioSource();

		// set all basic attributes
		theSource.clip = theClip;
		theSource.volume = volume / Random.Range(1f, 1f + volRange) * MasterSFXVolume;
		theSource.pitch = Random.Range(pitch - (pitchRange / 2f), pitch + (pitchRange / 2f));
		theSource.panStereo = basePan;

		// play
		theSource.Play();
		// The wait is the clip length divided by pitch because a higher pitch plays faster: a 2 s
		// clip at pitch 1.25 ends after 1.6 s.
		theSource.gameObject.GetComponent<ActiveAudioSource>().Invoke("ReturnSourceToQueue", theClip.length / theSource.pitch);
	}


	private void PlayDelayedSound(AudioClip theClip, float volume = 1f, float volRange = 0f, float pitch = 1f, float pitchRange = 0f, float delay = 0f, float basePan = 0f)
	{
		AudioSource theSource = GetAudioSource();

		// set all basic attributes
		theSource.clip = theClip;
		theSource.volume = volume / Random.Range(1f, 1f + volRange) * MasterSFXVolume;
		theSource.pitch = Random.Range(pitch - (pitchRange / 2f), pitch + (pitchRange / 2f));
		theSource.panStereo = basePan;

		// play
		theSource.PlayDelayed(delay);
		// The delay is added so the source is not handed back before its delayed playback has
		// finished.
		theSource.gameObject.GetComponent<ActiveAudioSource>().Invoke("ReturnSourceToQueue", theClip.length / theSource.pitch + delay);
	}




	/// <summary>
	/// Puts a finished source back in the queue so GetAudioSource can reuse it.
	/// </summary>
	public void ReturnAudiosourceToQueue(AudioSource theSource)
	{
		inactiveSources.Enqueue(theSource);
	}




	public void SetMusicEnabled(bool newState)
	{
		// return if no change
		if (musicEnabled == newState) 
		{
			return;
		}

		musicEnabled = newState;

		if (musicEnabled)
		{
			musicPlayer.PlayMusic();
		}
		else
		{
			musicPlayer.StopMusic();
		}

	}




	public void SetSoundEnabled(bool newState)
	{
		// return if no change
		if (sfxEnabled == newState)
		{
			return;
		}

		sfxEnabled = newState;

		if (sfxEnabled)
		{
			// AudioListener.volume is the global listener volume, so this mutes every AudioSource
			// heard, music included, independently of musicEnabled.
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
		}


	}

	public bool IsSFXEnabled()
	{
		return sfxEnabled;
	}

	public bool IsMusicEnabled()
	{
		return musicEnabled;
	}

	// ---------------------------------------------------------------------

	public void PlayMenuPlayButton()
	{
		PlaySound(MenuPlayButton.theClip, MenuPlayButton.baseVolume);
	}


	public void PlayMenuSelect()
	{
		PlaySound(MenuSelect.theClip, MenuSelect.baseVolume);
	}

	public void PlayMenuBack()
	{
		PlaySound(MenuBack.theClip, MenuBack.baseVolume);
	}


	public void PlayCardShuffling()
	{
	}

	public void PlayCardDealing(float dealPan = 0f, float delay = 0f)
	{
		// Maps a screen x to Unity's -1 to 1 pan range, so x = 750 pans 0.5 to the right.
		float basePan = dealPan / 1500f;
		PlayDelayedSound(CardDealing.theClip, CardDealing.baseVolume, CardDealing.volRandom, CardDealing.basePitch, CardDealing.pitchRandom, delay, basePan);
	}


	public void PlayCardFolding(float delay = 0f, float foldPan = 0f)
	{
		float basePan = foldPan / 1500f;
		PlayDelayedSound(CardFolding.theClip, CardFolding.baseVolume, CardFolding.volRandom, CardFolding.basePitch, CardFolding.pitchRandom, delay, basePan);
	}


	public void PlayFoldConfirm()
	{
		PlaySound(FoldConfirm.theClip, FoldConfirm.baseVolume);
	}


	public void PlayBetChange(float pan = 0f)
	{
		float basePan = pan / 1500f;
		PlaySound(BetChange.theClip, BetChange.baseVolume, BetChange.volRandom, BetChange.basePitch, BetChange.pitchRandom, basePan);
	}


	public void PlayBetConfirm()
	{
		PlaySound(BetConfirm.theClip, BetConfirm.baseVolume);
	}


	public void PlayCallConfirm()
	{
		PlaySound(CallConfirm.theClip, CallConfirm.baseVolume);
	}


	public void PlayChipClearing()
	{
		PlaySound(ChipClearing.theClip, ChipClearing.baseVolume, ChipClearing.volRandom, ChipClearing.basePitch, ChipClearing.pitchRandom);
	}


	/// <summary>
	/// Pans to the average x of the receivers; players at x -600 and 300 give -300 / 3000 = -0.1.
	/// Expects at least one player.
	/// </summary>
	public void PlayChipWinning(Player[] receivingPlayers, float delay = 0f)
	{
		float pan = 0f;

		for (int i = 0; i < receivingPlayers.Length; i++)
		{
			pan += receivingPlayers[i].transform.localPosition.x;
		}
		pan /= (receivingPlayers.Length * 1500f);

		PlayDelayedSound(ChipWinning.theClip, ChipWinning.baseVolume, ChipWinning.volRandom, ChipWinning.basePitch, ChipWinning.pitchRandom, delay, pan);
	}



	public void PlayDealerChipMoving(float delay = 0f, float pan = 0f)
	{
		float basePan = pan / 1500f;
		PlayDelayedSound(DealerChipMoving.theClip, DealerChipMoving.baseVolume, DealerChipMoving.volRandom, DealerChipMoving.basePitch, DealerChipMoving.pitchRandom, delay, basePan);
	}


	public void PlayCheck(float pan = 0f)
	{
		// Fixed offset so the check sound lands a moment after it is triggered.
		float delay = 0.16f;
		float basePan = pan / 1500f;
		PlayDelayedSound(Check.theClip, Check.baseVolume, Check.volRandom, Check.basePitch, Check.pitchRandom, delay, basePan);
	}


	public void PlayPotWin()
	{
		PlaySound(PotWin.theClip, PotWin.baseVolume, PotWin.volRandom, PotWin.basePitch, PotWin.pitchRandom);
	}


	public void PlayPotLose()
	{
		PlaySound(PotLose.theClip, PotLose.baseVolume, PotLose.volRandom, PotLose.basePitch, PotLose.pitchRandom);
	}
}
