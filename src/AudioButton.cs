using UnityEngine;

public class AudioButton : MonoBehaviour
{
	private UISprite theSprite;
	/// <summary>
	/// 0 means sound is on and 1 means off. OnEnable sets it from the AudioPlayer, so the first
	/// click always flips the real setting.
	/// </summary>
	private int audioState;

	private void Awake()
	{
		this.theSprite = this.gameObject.GetComponent<UISprite>();// get the button's sprite
	}

	private void OnEnable()
	{
		if (this.theSprite != null  && AudioPlayer.instance != null) {
			// turn button on off
			if (AudioPlayer.instance.IsSFXEnabled()) {
				this.audioState = 0;
				this.theSprite.spriteName = "Button-Icon-Sound";
			} else {
				this.audioState = 1;
				this.theSprite.spriteName = "Button-Icon-SoundOff";
			}
		}
	}

	private void OnClick()
	{
		this.audioState = (this.audioState + 1) % 2;// loop button state between two modes

		// switch to the appropriate state
		if (this.audioState == 0) {
			AudioPlayer.instance.SetSoundEnabled(true);
			this.theSprite.spriteName = "Button-Icon-Sound";
		} else if (this.audioState == 1) {
			AudioPlayer.instance.SetSoundEnabled(false);
			this.theSprite.spriteName = "Button-Icon-SoundOff";
		}
	}
}
