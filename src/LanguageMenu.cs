using UnityEngine;

// The language menu: the current language's flag rests at this object's origin; clicking it opens a circle of the
// other languages, and clicking one of them picks it.
public class LanguageMenu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; with more than one menu, the last one awoken wins.
	/// </summary>
	public static LanguageMenu instance;

	public Material BaseShimMaterial;
	public Texture GradientTexture;
	public UIAtlas languageAtlas;
	public Font BengaliFont;
	public UIFont PunjabiFont;
	public UIFont UnicodeFont;
	public UIFont[] DefaultFont;

	// the circle's centre, from this object's origin, and its radius
	public Vector3 circleCenter;
	public float circleRadius = 250f;

	// a material's colour as a property, so HOTween can tween it
	public class MaterialController
	{
		private Material theMaterial;

		public MaterialController(Material material)
		{
			theMaterial = material;
		}

		public Color MainColor
		{
			get { return theMaterial.color; }
			set { theMaterial.color = value; }
		}
	}

	// each language's name in that language and its flag in languageAtlas, in the order of TranslationManager.LANGUAGES
	private static readonly string[] languageNames = { "English", "العربية", "اردو", "বাংলা", "ਪੰਜਾਬੀ", "简体中文", "繁體中文", "한국어", "日本語", "हिन्दी" };
	private static readonly string[] flagSprites = { "FlagEnglish", "FlagArabic", "FlagUrdu", "FlagBengali", "FlagPunjabi",
		"FlagSimplifiedChinese", "FlagTraditionalChinese", "FlagKorean", "FlagJapanese", "FlagHindi" };

	// LanguageButton turns around the circle at this many degrees a second
	public const float circleSpeed = 900f;

	private CircleBackground circle;
	private LanguageButton[] buttons;
	private float[] circleAngles;
	private LanguageButton currentButton;
	private LanguageButton previousButton;
	private bool isOpen;
	private bool isOpening;
	private bool acceptClicks = true;

	private void Awake()
	{
		instance = this;

		GameObject circleObj = new GameObject("CircleBackground");
		circleObj.layer = gameObject.layer;
		circleObj.transform.parent = transform;
		circleObj.transform.localPosition = circleCenter;
		circleObj.transform.localScale = Vector3.one;
		circle = circleObj.AddComponent<CircleBackground>();
		circle.Init(circleRadius);

		// Without a TranslationManager the menu starts on English, and picking a language changes
		// only the buttons.
		TranslationManager.LANGUAGES current = TranslationManager.LANGUAGES.ENGLISH;
		if (TranslationManager.instance != null) {
			current = TranslationManager.instance.GetLanguage();
		}

		// one button per language, named after it (ENGLISH, JAPANESE, ...); only the current one shows
		buttons = new LanguageButton[languageNames.Length];
		circleAngles = new float[languageNames.Length];
		for (int i = 0; i < buttons.Length; i++) {
			// Index i doubles as the language, so languageNames, flagSprites and the LANGUAGES
			// enum must keep the same order and length. The enum name also names the object, which
			// the tests click by path.
			TranslationManager.LANGUAGES language = (TranslationManager.LANGUAGES)i;
			GameObject buttonObj = new GameObject(language.ToString());
			buttonObj.layer = gameObject.layer;
			buttonObj.transform.parent = transform;
			buttonObj.transform.localPosition = Vector3.zero;
			buttonObj.transform.localScale = Vector3.one;
			buttons[i] = buttonObj.AddComponent<LanguageButton>();
			buttons[i].Init(language, languageNames[i], flagSprites[i], this, circleCenter, circleRadius);

			if (language == current) {
				currentButton = buttons[i];
			} else {
				buttonObj.SetActive(false);
			}
		}
	}

	private void Update()
	{
		// the circle is open once every other button has turned to its place
		if (isOpening && AllOnCircle()) {
			isOpening = false;
			acceptClicks = true;
		}
	}

	private bool AllOnCircle()
	{
		foreach (LanguageButton button in buttons) {
			// The 0.01-degree slack still counts a button as placed when float rounding stops it
			// just short of its angle.
			if (button != currentButton && button.currAngle < circleAngles[(int)button.GetLanguage()] - 0.01f) {
				return false;
			}
		}
		return true;
	}

	public void ButtonClicked(LanguageButton button)
	{
		if (!acceptClicks) {
			return;
		}

		if (!isOpen) {
			if (button == currentButton) {
				OpenCircle();
			}
		} else {
			// While the circle is open, any button picks, the current one too. It then stays
			// current, so AcceptClicks keeps it shown.
			PickLanguage(button);
		}
	}

	private void OpenCircle()
	{
		acceptClicks = false;
		isOpen = true;
		isOpening = true;
		circle.DisplayMesh(0f);

		// the others leave one after another, the farthest first, so they all reach their places together
		float step = 360f / (buttons.Length - 1);
		int slot = 0;
		foreach (LanguageButton button in buttons) {
			if (button == currentButton) {
				continue;
			}
			float angle = 360f - slot * step;
			circleAngles[(int)button.GetLanguage()] = angle;
			// Starting from 0 keeps AllOnCircle false until this button has turned again.
			button.currAngle = 0f;
			button.MoveToCircle(slot * step / circleSpeed, angle);
			slot++;
		}
	}

	private void PickLanguage(LanguageButton chosen)
	{
		acceptClicks = false;
		isOpen = false;
		previousButton = currentButton;
		currentButton = chosen;
		if (TranslationManager.instance != null) {
			TranslationManager.instance.SetLanguage(chosen.GetLanguage());
		}

		// the old language's button stays at rest until the chosen one covers it (AcceptClicks)
		foreach (LanguageButton button in buttons) {
			if (button != chosen && button != previousButton) {
				button.RetractThroughCircle(0f);
			}
		}
		chosen.MoveToCenterOfCircle();
	}

	// called by the chosen button once it is back at rest
	public void AcceptClicks()
	{
		acceptClicks = true;
		if (previousButton != null && previousButton != currentButton) {
			previousButton.gameObject.SetActive(false);
		}
		previousButton = null;
	}

	public void TurnOffShim()
	{
		circle.HideMesh(0f);
	}
}
