/*
 * Builds each scene from code and registers it with Engine by name. Root makes an inactive object,
 * Child parents and places objects under it, and small helpers add labels, sprites, box colliders,
 * silent audio clips and asset components. Each builder adds components and sets their fields
 * while the root is inactive and calls SetActive(true) last. Unity delays Awake and OnEnable on an
 * inactive object until activation, so those methods already see the fields. Loading builds the
 * splash, the shared managers and a loading bar whose LoadingScript is set to Poker. Poker and
 * AdsExample build the managers themselves when AdManager.Instance is null.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

// The scenes, built in code as the editor would have saved them: each root is built inactive, its fields set,
// then activated. Art and sound are blank placeholders.
public static class Scenes
{
	public static void Register()
	{
		// Host.Start loads a scene by one of these names, and Program falls back to "Loading" when
		// given none.
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("Poker", Poker);
		Engine.RegisterScene("AdsExample", AdsExample);
		Engine.RegisterScene("HandEvaluationTesting", HandEvaluationTesting);
		Engine.RegisterScene("ArabicText", ArabicText);
	}

	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		// Deactivating before any component is added is what holds back Awake and OnEnable until
		// the builder activates the root.
		go.SetActive(false);
		return go;
	}

	static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		// A child made under an inactive root is inactive in the hierarchy, so it wakes together
		// with the root.
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static UILabel Label(GameObject parent, string name, string text, float x = 0f, float y = 0f, string key = null)
	{
		UILabel label = Child(parent, name, x, y).AddComponent<UILabel>();
		label.text = text;
		// With a key, the StringToTranslate component later replaces the given text with the
		// translation of that key, once the TranslationManager exists.
		if (key != null) label.gameObject.AddComponent<StringToTranslate>().key = key;
		return label;
	}

	static UISprite Sprite(GameObject go, string spriteName)
	{
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static void Collider(GameObject go, float width, float height)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1f);
	}

	static AudioClip Clip(string name, float seconds)
	{
		// 44100 samples a second on one channel, not streamed, so half a second is 22050 samples.
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	static T Asset<T>(GameObject art, string name) where T : Component
	{
		// In Poker and HandEvaluationTesting these sit under an Art root that is never activated,
		// so their components are referenced but never wake.
		return Child(art, name).AddComponent<T>();
	}

	// the persistent managers of the Loading scene
	static void Managers()
	{
		GameObject platform = Root("RunningPlatform");
		platform.AddComponent<RunningPlatform>().currentPlatorm = RunningPlatform.platforms.ANDROID;
		platform.SetActive(true);

		GameObject audio = Root("AudioPlayer");
		AudioPlayer player = audio.AddComponent<AudioPlayer>();
		player.sfxOutput = new AudioMixerGroup();
		// Every public field of type AudioPackage gets its own package with a half-second clip
		// named after the field, so no sound field is left null.
		foreach (FieldInfo field in typeof(AudioPlayer).GetFields())
			if (field.FieldType == typeof(AudioPackage))
				field.SetValue(player, new AudioPackage { theClip = Clip(field.Name, 0.5f) });
		GameObject music = Child(audio, "MusicPlayer");
		music.AddComponent<AudioSource>();
		MusicPlayer musicPlayer = music.AddComponent<MusicPlayer>();
		musicPlayer.clips = new MusicPlayer.AudioPackage[3];
		for (int i = 0; i < musicPlayer.clips.Length; i++)
			musicPlayer.clips[i] = new MusicPlayer.AudioPackage { clip = Clip("Song" + (i + 1), 90f + 30f * i), volume = 0.8f };
		audio.SetActive(true);

		GameObject ads = Root("AdManager");
		ads.AddComponent<AdManager>().adSkipRate = 1;
		ads.AddComponent<UnityAd>().AndroidAppId = "1234567";
		VungleAd vungle = ads.AddComponent<VungleAd>();
		vungle.androidAppId = "poker-android";
		vungle.iosAppId = string.Empty;
		ads.AddComponent<ChartboostAd>();
		ads.SetActive(true);
	}

	static void Loading()
	{
		Splash();
		Managers();

		GameObject screen = Root("LoadingScreen");
		GameObject bar = Child(screen, "LoadingBar", 0f, -600f);
		// fillAmount 0 starts the bar empty.
		Sprite(bar, "LoadingBar").fillAmount = 0f;
		LoadingScript loading = bar.AddComponent<LoadingScript>();
		loading.levelName = "Poker";
		// parentGoToDestroy is given the LoadingScreen root, not the bar object the script sits
		// on.
		loading.parentGoToDestroy = screen;
		screen.SetActive(true);
	}

	// started directly, Poker gets the managers and the splash that Loading leaves it
	static void Splash()
	{
		GameObject splash = Root("Splash");
		splash.AddComponent<SplashManager>();
		Child(splash, "Main Camera").AddComponent<Camera>();
		Child(splash, "Logo").AddComponent<MeshRenderer>();
		Child(splash, "Industry", 0f, -250f).AddComponent<MeshRenderer>();
		Child(splash, "BlackFader").AddComponent<MeshRenderer>();
		splash.transform.Find("Logo").localScale = new Vector3(400f, 400f, 1f);
		splash.transform.Find("Industry").localScale = new Vector3(800f, 100f, 1f);
		splash.SetActive(true);
	}

	static void Poker()
	{
		// A null AdManager.Instance is the test for whether the managers already exist from an
		// earlier scene.
		if (AdManager.Instance == null)
		{
			Splash();
			Managers();
		}

		GameObject art = Root("Art");
		UIAtlas pokerAtlas = Asset<UIAtlas>(art, "PokerAtlas");
		UIFont unicodeFont = Asset<UIFont>(art, "UnicodeFont");

		GameObject bank = Root("VisualBank");
		VisualBank visualBank = bank.AddComponent<VisualBank>();
		visualBank.PokerAtlas = pokerAtlas;
		visualBank.trafficFont = new Font("Traffic");
		bank.SetActive(true);

		GameObject translations = Root("TranslationManager");
		// The translation file is read from the program's base directory while the scene is built,
		// and File.ReadAllText throws if Translations.txt is not there.
		translations.AddComponent<TranslationManager>().translationFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Translations.txt")));
		translations.SetActive(true);

		GameObject ui = Root("UI Root");
		GameObject cam = Child(ui, "Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();

		GameObject menu = Child(ui, "Menu");
		menu.AddComponent<UIPanel>();
		menu.AddComponent<MenuLayer>();
		Sprite(Child(menu, "Title", 0f, 450f), "Title");
		GameObject options = Child(menu, "MenuOptions", 0f, -100f);
		options.AddComponent<MenuButtons>();
		MenuButton<PlayButton>(options, "PlayButton", "PLAY", 0f);
		MenuButton<RulesButton>(options, "RulesButton", "RULES", -200f);
		MenuButton<CreditsButton>(options, "CreditsButton", "CREDITS", -400f);

		GameObject humans = Child(menu, "Humans");
		humans.AddComponent<HumanParent>();
		Label(humans, "Label", "HUMANS", 0f, 250f, "HUMANS");
		GameObject humanButtons = Child(humans, "Buttons");
		GameObject computers = Child(menu, "Computers");
		computers.AddComponent<ComputerParent>();
		Label(computers, "Label", "COMPUTERS", 0f, 250f, "COMPUTERS");
		GameObject computerButtons = Child(computers, "Buttons");
		// Both rows get six buttons, 0 to 5, at x = -500 + 200 * i, that is from -500 to 500. Each
		// stores its number on its component and shows the sprite "Number" + i.
		for (int i = 0; i <= 5; i++)
		{
			GameObject h = Child(humanButtons, i.ToString(), -500f + 200f * i, 0f);
			h.AddComponent<HumansButton>().numHuman = i;
			Sprite(h, "Number" + i);
			Collider(h, 150f, 150f);
			GameObject c = Child(computerButtons, i.ToString(), -500f + 200f * i, 0f);
			c.AddComponent<ComputersButton>().numComputer = i;
			Sprite(c, "Number" + i);
			Collider(c, 150f, 150f);
		}
		GameObject back = Child(menu, "BackButton", -900f, -600f);
		back.AddComponent<MenuBack>();
		Label(back, "Label", "BACK", 0f, 0f, "BACK");
		Collider(back, 250f, 120f);

		GameObject language = Child(ui, "LanguageMenu", 0f, -700f);
		LanguageMenu languageMenu = language.AddComponent<LanguageMenu>();
		languageMenu.BaseShimMaterial = new Material(Shader.Find("Unlit/Transparent"));
		languageMenu.GradientTexture = new Texture2D(256, 1);
		languageMenu.languageAtlas = Asset<UIAtlas>(art, "LanguageAtlas");
		languageMenu.BengaliFont = new Font("Bengali");
		languageMenu.PunjabiFont = Asset<UIFont>(art, "PunjabiFont");
		languageMenu.UnicodeFont = unicodeFont;
		languageMenu.DefaultFont = new UIFont[] { Asset<UIFont>(art, "DefaultFont") };
		languageMenu.circleCenter = new Vector3(0f, 700f, 0f);
		languageMenu.circleRadius = 400f;
		language.AddComponent<LanguageMenuControler>();

		Popup<RulesPopup>(ui, "RulesPopup", "RULES",
			"TWO CARDS EACH, FIVE SHARED ON THE TABLE.",
			"BET, CALL, RAISE OR FOLD IN FOUR ROUNDS.",
			"THE BEST FIVE-CARD HAND WINS THE POT.",
			"STRAIGHT FLUSH, FOUR OF A KIND, FULL HOUSE, FLUSH, STRAIGHT, THREE OF A KIND, TWO PAIR, PAIR, HIGH CARD.");
		Popup<CreditsPopup>(ui, "CreditsPopup", "CREDITS", "DESIGN AND CODE: THE POKER TEAM", "MUSIC AND SOUND: THE POKER TEAM");

		GameObject sound = Child(ui, "AudioButton", 900f, 650f);
		Sprite(sound, "Button-Icon-Sound");
		sound.AddComponent<AudioButton>();
		Collider(sound, 120f, 120f);

		GameObject moreApps = Child(ui, "MoreAppsButton", 900f, -650f);
		moreApps.AddComponent<MoreAppsButton>().BubblePop = Clip("BubblePop", 0.3f);
		Child(moreApps, "Icon").AddComponent<UITexture>().mainTexture = new Texture2D(128, 128);
		Collider(moreApps, 150f, 150f);

		Table(ui);
		// The UI root is activated only after the table is added, so the menu, language menu,
		// popups and table all wake in the same step.
		ui.SetActive(true);
	}

	static void MenuButton<T>(GameObject options, string name, string text, float y) where T : Component
	{
		GameObject button = Child(options, name, 0f, y);
		button.AddComponent<T>();
		Collider(button, 400f, 150f);
		Sprite(Child(button, "Background"), "Button");
		Label(button, "Label", text, 0f, 0f, text);
	}

	static void Popup<T>(GameObject ui, string name, string title, params string[] lines) where T : Component
	{
		GameObject popup = Child(ui, name);
		popup.AddComponent<UIPanel>();
		popup.AddComponent<T>();
		// The 2048 by 1536 collider covers the popup, so a click anywhere on it goes to the popup
		// object, where RulesPopup handles OnClick.
		Collider(popup, 2048f, 1536f);
		Sprite(Child(popup, "Background"), "PopupBackground");
		Label(popup, "Title", title, 0f, 500f, title);
		for (int i = 0; i < lines.Length; i++)
		{
			// Only RulesPopup lines pass their own text as a translation key, so credit lines stay
			// as written. Line i sits at y = 300 - 150 * i, putting the four rule lines at 300,
			// 150, 0 and -150.
			UILabel line = Label(popup, "Line" + (i + 1), lines[i], 0f, 300f - 150f * i, typeof(T) == typeof(RulesPopup) ? lines[i] : null);
			line.width = 1600;
		}
	}

	static void Table(GameObject ui)
	{
		GameObject table = Child(ui, "Table");
		table.AddComponent<UIPanel>();
		table.AddComponent<TableLayer>();

		GameObject master = Child(table, "GameMaster");
		// GameMaster gets five name colours, and PlayerPoints below gets five children named "0"
		// to "4" at the seat positions.
		master.AddComponent<GameMaster>().NameColors = new Color[] {
			new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.6f, 0.9f), new Color(0.2f, 0.8f, 0.3f),
			new Color(0.9f, 0.7f, 0.1f), new Color(0.7f, 0.3f, 0.9f) };
		GameObject points = Child(master, "PlayerPoints");
		Vector3[] seats = { new Vector3(-1400f, 100f, 0f), new Vector3(-800f, -500f, 0f), new Vector3(0f, -600f, 0f),
			new Vector3(800f, -500f, 0f), new Vector3(1400f, 100f, 0f) };
		for (int i = 0; i < seats.Length; i++) Child(points, i.ToString(), seats[i].x, seats[i].y);
		Sprite(Child(master, "DealerButton"), "DealerButton");
		UILabel winning = Label(master, "WinningLabel", string.Empty, 0f, 200f);
		winning.fontSize = 120;

		// This local position becomes restPoint in ControlButtons.Awake, whose y and z
		// DisplayControls keeps.
		Child(table, "Deck", -1000f, 600f).AddComponent<Deck>();
		Child(table, "PotManager", 0f, 150f).AddComponent<PotManager>();
		Child(table, "ControlButtons", 0f, -200f).AddComponent<ControlButtons>();
		GameObject chips = Child(table, "EarnMoreChipsButton", -900f, 650f);
		Sprite(chips, "EarnMoreChips");
		chips.AddComponent<EarnMoreChipsButton>();
		Collider(chips, 300f, 120f);
	}

	static void AdsExample()
	{
		// Only the managers are built here, not the splash.
		if (AdManager.Instance == null) Managers();
		GameObject root = Root("AdsExample");
		GameObject cam = Child(root, "Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		string[] names = { "VUNGLE", "UNITY ADS", "CHARTBOOST", "MORE APPS" };
		for (int i = 0; i < names.Length; i++)
		{
			// Four labels sit at y = 300, 100, -100 and -300, each named after its own text, so a
			// path like "AdsExample/VUNGLE" reaches it. The collider gives each one a click
			// target.
			UILabel label = Label(root, names[i], names[i], 0f, 300f - 200f * i);
			Collider(label.gameObject, 600f, 150f);
		}
		root.AddComponent<AdsExample>();
		root.SetActive(true);
	}

	static void HandEvaluationTesting()
	{
		GameObject art = Root("Art");
		GameObject bank = Root("VisualBank");
		// This scene needs only VisualBank with its atlas and a Deck, with no managers or UI.
		bank.AddComponent<VisualBank>().PokerAtlas = Asset<UIAtlas>(art, "PokerAtlas");
		bank.SetActive(true);
		GameObject root = Root("HandEvaluationTesting");
		Child(root, "Deck", 0f, 500f).AddComponent<Deck>();
		root.AddComponent<HandEvaluationTesting>();
		root.SetActive(true);
	}

	static void ArabicText()
	{
		GameObject root = Root("ArabicText");
		Fix3dTextCS text3d = Child(root, "3DText", 0f, 300f).AddComponent<Fix3dTextCS>();
		// The TextMesh and GUIText sit beside the Fix3dTextCS, FixGUITextCS and
		// SetArabicTextExample components. Their text is set on those components, not on the
		// TextMesh or GUIText, before the root wakes.
		text3d.gameObject.AddComponent<TextMesh>();
		text3d.text = "مرحبا بالعالم 2024";
		FixGUITextCS guiText = Child(root, "GUIText", 0f, 0f).AddComponent<FixGUITextCS>();
		guiText.gameObject.AddComponent<GUIText>();
		guiText.text = "لعبة البوكر";
		SetArabicTextExample example = Child(root, "Example", 0f, -300f).AddComponent<SetArabicTextExample>();
		example.gameObject.AddComponent<GUIText>();
		example.text = "السلام عليكم";
		root.SetActive(true);
	}
}
