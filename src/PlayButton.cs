/*
 * Unless the menu is transitioning, hides the language menu and more-apps button, plays a sound
 * and opens human selection.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour 
{
	private void OnClick()
	{
		if (MenuLayer.instance.isTransitioning)
			return;

		LanguageMenuControler.instance.TurnOffLanguageMenu();
		MoreAppsButton.instance.DisableButton();
		AudioPlayer.instance.PlayMenuPlayButton();
		MenuLayer.instance.PlayClicked();
	}
}
