using UnityEngine;

// Hides the language menu while a submenu or popup is open, and brings it back with the main menu's options.
public class LanguageMenuControler : MonoBehaviour
{
	public static LanguageMenuControler instance;

	private void Awake()
	{
		instance = this;
	}

	public void TurnOffLanguageMenu()
	{
		CancelInvoke("ShowWithMainMenu");
		if (LanguageMenu.instance != null) {
			LanguageMenu.instance.gameObject.SetActive(false);
		}
	}

	// MenuBack calls this before the menu has stepped back, so look on the next frame
	// (Invoke goes on even when this sits on the hidden language menu itself)
	public void TurnOnLanguageMenu()
	{
		Invoke("ShowWithMainMenu", 0f);
	}

	// only beside the main menu's options: stepping back from the computers to the humans keeps it hidden
	private void ShowWithMainMenu()
	{
		if (LanguageMenu.instance != null && MenuButtons.instance != null && MenuButtons.instance.gameObject.activeInHierarchy) {
			LanguageMenu.instance.gameObject.SetActive(true);
		}
	}
}
