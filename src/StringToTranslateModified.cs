using UnityEngine;

// For the action label: translates the word part of its text ("RAISE TO: 600" -> "RAISE TO:") and keeps the rest (the amount).
public class StringToTranslateModified : StringToTranslate
{
	private string amount = "";

	// the text without a trailing number: "RAISE TO: 600" gives "RAISE TO:", "CALL ALL IN" stays whole
	public string GetWordFromString(string text)
	{
		text = text.Trim();
		int lastSpace = text.LastIndexOf(' ');
		if (lastSpace < 0) {
			return text;
		}

		string lastPart = text.Substring(lastSpace + 1);
		foreach (char c in lastPart) {
			if (!char.IsDigit(c) && c != ',' && c != '.') {
				return text;
			}
		}
		return text.Substring(0, lastSpace).TrimEnd();
	}

	// Player.SetActionLabel sets key, writes the English text, then turns the object off and on
	protected override void OnEnable()
	{
		KeepAmount();
		base.OnEnable();
	}

	protected override void Start()
	{
		KeepAmount();
		base.Start();
	}

	// when the label holds the English text, what follows the key is the amount
	private void KeepAmount()
	{
		if (theLabel != null && !string.IsNullOrEmpty(key) && theLabel.text.StartsWith(key, System.StringComparison.Ordinal)) {
			amount = theLabel.text.Substring(key.Length);
		}
	}

	// the whole line is fixed for display, so in Arabic and Urdu the amount comes out on the reading side
	protected override string TranslatedText()
	{
		TranslationManager translations = TranslationManager.instance;
		return translations.FixForDisplay(translations.GetText(key) + amount);
	}
}
