/*
 * Unless the menu is transitioning, hides the language menu and more-apps button, plays a sound
 * and shows the rules.
 */
using UnityEngine;

public class RulesButton : MonoBehaviour 
{
	private void OnClick()
	{
		if (MenuLayer.instance.isTransitioning)
			return;

		LanguageMenuControler.instance.TurnOffLanguageMenu();
		MoreAppsButton.instance.DisableButton();
		AudioPlayer.instance.PlayMenuSelect();
		RulesPopup.instance.DisplayRules();
	}
}
