using UnityEngine;
using System.Collections.Generic;

public class TranslationManager : MonoBehaviour
{
	public enum LANGUAGES { ENGLISH, ARABIC, URDU, BENGALI, PUNJABI, SIMPLIFIEDCHINESE, TRADITIONALCHINESE, KOREAN, JAPANESE, HINDI }

	public static TranslationManager instance;

	// Translations.txt: a header line "KEY<TAB>ENGLISH<TAB>ARABIC...", then a key per line with a column per language
	public TextAsset translationFile;

	private LANGUAGES currentLanguage = LANGUAGES.ENGLISH;
	private Dictionary<string, string[]> translations = new Dictionary<string, string[]>();
	private int[] columnOfLanguage = new int[System.Enum.GetValues(typeof(LANGUAGES)).Length];

	// the labels that are enabled now; they take the new text when the language changes
	private static List<StringToTranslate> liveLabels = new List<StringToTranslate>();

	private void Awake()
	{
		instance = this;
		if (translationFile != null) {
			ReadTranslations(translationFile.text);
		}
	}

	private void ReadTranslations(string fileText)
	{
		string[] lines = fileText.Split('\n');
		string[] header = lines[0].TrimEnd('\r').Split('\t');
		for (int column = 1; column < header.Length; column++) {
			LANGUAGES language;
			if (System.Enum.TryParse(header[column].Trim(), out language)) {
				columnOfLanguage[(int)language] = column;
			}
		}

		for (int i = 1; i < lines.Length; i++) {
			string[] cells = lines[i].TrimEnd('\r').Split('\t');
			string key = cells[0].Trim();
			if (key != "") {
				translations[key] = cells;
			}
		}
	}

	// the key's text in the current language, ready to show
	public string Translate(string key)
	{
		return FixForDisplay(GetText(key));
	}

	// the key's text in the current language as written in the file; a key with no entry, or an empty cell, gives the key itself
	public string GetText(string key)
	{
		string[] cells;
		int column = columnOfLanguage[(int)currentLanguage];
		if (key == null || column == 0 || !translations.TryGetValue(key, out cells) || column >= cells.Length || cells[column].Trim() == "") {
			return key;
		}
		return cells[column].Trim();
	}

	// Arabic and Urdu letters are joined and the line ordered for left-to-right display, as LanguageButton does
	public string FixForDisplay(string text)
	{
		if (currentLanguage == LANGUAGES.ARABIC || currentLanguage == LANGUAGES.URDU) {
			return ArabicSupport.ArabicFixer.Fix(text);
		}
		return text;
	}

	public LANGUAGES GetLanguage()
	{
		return currentLanguage;
	}

	public void SetLanguage(LANGUAGES language)
	{
		currentLanguage = language;
		liveLabels.RemoveAll(label => label == null);
		foreach (StringToTranslate label in liveLabels.ToArray()) {
			label.UpdateText();
		}
	}

	public static void AddLabel(StringToTranslate label)
	{
		if (!liveLabels.Contains(label)) {
			liveLabels.Add(label);
		}
	}

	public static void RemoveLabel(StringToTranslate label)
	{
		liveLabels.Remove(label);
	}
}
