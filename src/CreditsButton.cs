/*
 * Unless the menu is transitioning, hides the language menu and more-apps button, plays a sound
 * and opens the credits.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour
{
	private void OnClick()
	{
		if (MenuLayer.instance.isTransitioning)
			return;

		LanguageMenuControler.instance.TurnOffLanguageMenu();
		MoreAppsButton.instance.DisableButton();
		AudioPlayer.instance.PlayMenuSelect();
		CreditsPopup.instance.DisplayCredits();
	}
}
