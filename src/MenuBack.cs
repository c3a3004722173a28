/*
 * A back button singleton. A click, or Escape while it is active, restores the language menu and
 * more-apps button, plays the back sound and lets MenuLayer.BackClicked choose the screen.
 */
using UnityEngine;

public class MenuBack : MonoBehaviour 
{
	public static MenuBack instance;

	private void Awake()
	{
		instance = this;
	}
	
	private void OnClick()
	{
		LanguageMenuControler.instance.TurnOnLanguageMenu();
		MoreAppsButton.instance.EnableButton();
		AudioPlayer.instance.PlayMenuBack();
		MenuLayer.instance.BackClicked();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			this.OnClick();
		}
	}
}
