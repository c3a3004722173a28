using System.Linq;
using ArabicSupport;
using ChartboostSDK;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class JobTests
	{
		const string Menu = "UI Root/Menu/";

		[Fact]
		public void SplashLeadsToTheMenuAndAnyKeySkipsIt()
		{
			Game.Start();
			// At 0.7 s the splash logo and the loading bar are both up, and a key hides the splash
			// in the same frame.
			Engine.Run(0.7f);
			Assert.Contains("Splash/Logo: (mesh)", Host.Show());
			Assert.Contains("LoadingScreen/LoadingBar: (sprite LoadingBar)", Host.Show());
			Game.Key(KeyCode.Space);
			Assert.False(Host.Find("Splash").activeSelf);
			Engine.Run(0.5f);
			Assert.Null(Host.Find("LoadingScreen"));
			Engine.Run(4f);
			Assert.Equal(Vector3.one, Host.Find(Menu + "Title").transform.localScale);
			Assert.Equal(1f, Host.Find(Menu + "MenuOptions/PlayButton/Label").GetComponent<UILabel>().alpha);
			Assert.Contains(Menu + "MenuOptions/CreditsButton/Label: CREDITS", Host.Show());

			// A later skip, at 1.3 s, must still leave the title at full size 3 s after the start.
			Game.Start();
			Engine.Run(1.3f);
			Game.Key(KeyCode.Space);
			Engine.Run(1.7f);
			Assert.Equal(Vector3.one, Host.Find(Menu + "Title").transform.localScale);
		}

		[Fact]
		public void PlayersAreChosenAndBackAndEscapeStepBack()
		{
			Game.Menu();
			Game.Click(Menu + "MenuOptions/PlayButton");
			Assert.True(Host.Find(Menu + "Humans").activeSelf);
			// Escape from the player choice goes back to the main options; only Escape on the main
			// menu quits.
			Game.Key(KeyCode.Escape);
			Assert.True(Host.Find(Menu + "MenuOptions").activeSelf);
			Assert.False(Engine.quitRequested);

			Engine.Run(1f);
			Game.Click(Menu + "MenuOptions/PlayButton");
			Game.Click(Menu + "Humans/Buttons/2");
			Engine.Run(2f);
			Assert.Equal(new[] { "0", "1", "2", "3" }, Host.Find(Menu + "Computers/Buttons").GetComponentsInChildren<ComputersButton>().Select(b => b.name));
			Game.Click(Menu + "BackButton");
			Engine.Run(1f);
			Assert.True(Host.Find(Menu + "Humans").activeSelf);
			Assert.False(Host.Find(Menu + "Computers").activeSelf);

			Game.Click(Menu + "Humans/Buttons/1");
			Engine.Run(1.5f);
			Game.Click(Menu + "Computers/Buttons/2");
			Engine.Run(2f);
			Assert.False(Host.Find("UI Root/Menu").activeSelf);
			Assert.Equal(3, Game.Players().Length);
			Assert.Single(Game.Players().OfType<HumanPlayer>());

			Game.Menu();
			Game.Key(KeyCode.Escape);
			Assert.True(Engine.quitRequested);
		}

		[Fact]
		public void ComputersPlayAGameToItsWinner()
		{
			Game.Play(0, 2);
			// This is game time, not wall time: the cap allows up to 300,000 frames of 1/60 s.
			Game.Until(() => Host.Find(Game.Table + "GameMaster/WinningLabel").activeSelf, 5000f);
			Player winner = Game.Players().Single();
			Assert.Equal(winner.name + " WINS!", Game.Text(Game.Table + "GameMaster/WinningLabel"));
			Assert.Equal(20000, winner.GetMoney());
			Assert.Equal(400, PotManager.instance.GetMinBet());
		}

		[Fact]
		public void ComputersBetFromTheirChenScoreBeforeTheFlop()
		{
			Game.Play(0, 2);
			Game.Until(() => Game.Players().All(p => p.GetNumberOfCards() == 2), 2f);
			Player[] order = GameMaster.instance.GetPlayOrder();
			Card[] first = order[0].GetPocketCards(), second = order[1].GetPocketCards();
			// The pocket cards are rewritten after the deal but before either player acts, so both
			// actions come from these four cards alone.
			Game.SetCard(first[0], Card.CardInfo.Suit.SPADE, 14);
			Game.SetCard(first[1], Card.CardInfo.Suit.HEART, 14);
			Game.SetCard(second[0], Card.CardInfo.Suit.CLUB, 7);
			Game.SetCard(second[1], Card.CardInfo.Suit.DIAMOND, 2);
			Game.Until(() => order[1].GetNumberOfCards() == 0, 5f);
			Assert.StartsWith("RAISE TO: ", Game.Action(order[0]));
			Assert.Equal("FOLD", Game.Action(order[1]));
		}

		[Fact]
		public void AHumanFoldsChecksCallsAndRaisesWithTheButtons()
		{
			Game.Play(1, 1);
			Player human = Game.Turn();
			int money = human.GetMoney(), bet = human.GetBetThisRoundAmount();
			// The smallest raise goes to the current bet plus the larger of the last raise and the
			// minimum bet. A bet of 200, a last raise of 0 and a minimum of 200 give 400.
			int min = PotManager.instance.GetCurrBet() + Mathf.Max(PotManager.instance.GetCurrRaise(), PotManager.instance.GetMinBet());
			Assert.Equal("RAISE TO: " + min, Game.Text(Game.Panel + "Raise"));
			// RaiseDown stops at the minimum. Two steps up and one down leave it 200 above, so one
			// step is 200.
			Game.Click(Game.Panel + "RaiseDown");
			Assert.Equal("RAISE TO: " + min, Game.Text(Game.Panel + "Raise"));
			Game.Click(Game.Panel + "RaiseUp");
			Game.Click(Game.Panel + "RaiseUp");
			Game.Click(Game.Panel + "RaiseDown");
			Assert.Equal("RAISE TO: " + (min + 200), Game.Text(Game.Panel + "Raise"));
			Game.Click(Game.Panel + "Raise");
			// Only the amount above what the human has already put in this round leaves the stack.
			Assert.Equal(money - (min + 200 - bet), human.GetMoney());
			Assert.Equal("$" + human.GetMoney().ToString("N0"), human.transform.Find("Money").GetComponent<UILabel>().text);
			Assert.Equal("RAISE TO: " + (min + 200), Game.Action(human));

			Game.Turn();
			money = human.GetMoney();
			string call = Game.Text(Game.Panel + "Call");
			// The amount follows the first five characters, as in "CALL 200", which gives 200.
			int toCall = call == "CHECK" ? 0 : int.Parse(call.Substring(5));
			Game.Click(Game.Panel + "Call");
			Assert.Equal(money - toCall, human.GetMoney());
			Assert.Equal(toCall == 0 ? "CHECK" : "CALL", Game.Action(human));

			Game.Turn();
			Game.Click(Game.Panel + "Fold");
			Assert.Equal("FOLD", Game.Action(human));
			Assert.Equal(0, human.GetNumberOfCards());
			Assert.False(ControlButtons.instance.gameObject.activeSelf);
		}

		[Fact]
		public void PassAndPlayCardsShowOnlyWhileTheirOwnerPresses()
		{
			Game.Play(2, 0);
			Player active = Game.Turn();
			Player other = Game.Players().Single(p => p != active);
			string[] Sprites(Player p) => p.GetPocketCards().Select(c => c.GetSprite().spriteName).ToArray();
			Assert.All(Sprites(active).Concat(Sprites(other)), s => Assert.Equal("Back-Poker", s));
			Assert.True(active.transform.Find("TouchToView").GetComponent<UILabel>().enabled);
			Assert.False(other.transform.Find("TouchToView").GetComponent<UILabel>().enabled);

			// Pressing the waiting player's cards shows nothing; the active player's cards face up
			// only while held.
			UICamera.Notify(other.gameObject, "OnPress", true);
			Assert.All(Sprites(other), s => Assert.Equal("Back-Poker", s));
			UICamera.Notify(active.gameObject, "OnPress", true);
			Assert.DoesNotContain("Back-Poker", Sprites(active));
			Assert.False(active.transform.Find("TouchToView").GetComponent<UILabel>().enabled);
			UICamera.Notify(active.gameObject, "OnPress", false);
			Assert.All(Sprites(active), s => Assert.Equal("Back-Poker", s));
			Assert.True(active.transform.Find("TouchToView").GetComponent<UILabel>().enabled);
		}

		[Fact]
		public void RulesAndCreditsOpenFromTheMenuAndCloseOnClickOrEscape()
		{
			Game.Menu();
			Game.Click(Menu + "MenuOptions/RulesButton");
			Engine.Run(0.6f);
			Assert.Equal(1f, Host.Find("UI Root/RulesPopup").GetComponent<UIPanel>().alpha);
			// The language menu hides while a popup is open and comes back when it closes.
			Assert.False(Host.Find("UI Root/LanguageMenu").activeSelf);
			Game.Click("UI Root/RulesPopup");
			Engine.Run(0.6f);
			Assert.False(Host.Find("UI Root/RulesPopup").activeSelf);
			Assert.True(Host.Find("UI Root/LanguageMenu").activeSelf);

			Game.Click(Menu + "MenuOptions/CreditsButton");
			Engine.Run(0.6f);
			Assert.True(Host.Find("UI Root/CreditsPopup").activeSelf);
			Game.Key(KeyCode.Escape);
			Engine.Run(0.6f);
			Assert.False(Host.Find("UI Root/CreditsPopup").activeSelf);
			Assert.False(Engine.quitRequested);
		}

		[Fact]
		public void PickingALanguageTranslatesEveryLabel()
		{
			Game.Menu();
			// The first click on the current flag only opens the circle; the next click on a flag
			// picks that language.
			Game.Click("UI Root/LanguageMenu/ENGLISH");
			Engine.Run(1f);
			Game.Click("UI Root/LanguageMenu/JAPANESE");
			Engine.Run(1f);
			Assert.Equal("プレイ", Game.Text(Menu + "MenuOptions/PlayButton/Label"));
			// Clicking the current flag again reopens the circle, so its background mesh shows.
			Game.Click("UI Root/LanguageMenu/JAPANESE");
			Engine.Run(1f);
			Assert.True(Host.Find("UI Root/LanguageMenu/CircleBackground").GetComponent<MeshRenderer>().enabled);
			Game.Click("UI Root/LanguageMenu/ARABIC");
			Engine.Run(1.5f);
			// Arabic labels come out as presentation forms, the range ArabicFixer writes.
			Assert.Contains(Game.Text(Menu + "MenuOptions/PlayButton/Label"), c => c >= '\uFE70' && c <= '\uFEFF');
			Game.Click("UI Root/LanguageMenu/ARABIC");
			Engine.Run(1f);
			Game.Click("UI Root/LanguageMenu/JAPANESE");
			Engine.Run(1.5f);

			Game.Click(Menu + "MenuOptions/PlayButton");
			Game.Click(Menu + "Humans/Buttons/1");
			Engine.Run(1.5f);
			Game.Click(Menu + "Computers/Buttons/1");
			Player human = Game.Turn();
			Assert.Equal("フォールド", Game.Text(Game.Panel + "Fold"));
			Assert.Equal("プレイヤー 1", human.transform.Find("PlayerName").GetComponent<UILabel>().text);
			Game.Click(Game.Panel + "Raise");
			Assert.StartsWith("レイズ", Game.Action(human));
		}

		[Fact]
		public void SoundTurnsOffAndOnAndMusicSkipsToTheNextSong()
		{
			Game.Menu();
			Game.Click("UI Root/AudioButton");
			Assert.Equal(0f, AudioListener.volume);
			Assert.Equal("Button-Icon-SoundOff", Host.Find("UI Root/AudioButton").GetComponent<UISprite>().spriteName);
			Game.Click("UI Root/AudioButton");
			Assert.Equal(1f, AudioListener.volume);

			AudioSource music = Host.Find("AudioPlayer/MusicPlayer").GetComponent<AudioSource>();
			AudioClip first = music.clip;
			Assert.True(music.isPlaying);
			Game.Key(KeyCode.N);
			Assert.NotEqual(first, music.clip);
			// Waiting one full song after the second skip brings the first clip back.
			Game.Key(KeyCode.N);
			Engine.Run(music.clip.length);
			Assert.Equal(first, music.clip);
		}

		[Fact]
		public void MoreAppsGrowsInAndPopsToShowItsAd()
		{
			Game.Start();
			Engine.Run(1.1f);
			// The button is not up at 1.1 s but is by 4.1 s, and it hides while the ad shows.
			Assert.DoesNotContain("MoreAppsButton", Host.Show());
			Engine.Run(3f);
			Assert.Contains("MoreAppsButton", Host.Show());
			Game.Click("UI Root/MoreAppsButton");
			Engine.Run(0.2f);
			Assert.True(ChartboostAd.instance.isAdShowing);
			Assert.DoesNotContain("MoreAppsButton", Host.Show());
			Engine.Run(3f);
			Assert.Contains("MoreAppsButton", Host.Show());
		}

		[Fact]
		public void AShortPlayerEarnsChipsFromARewardedVideo()
		{
			Player human = Game.Play(1, 1).OfType<HumanPlayer>().Single();
			Game.Set(human, "money", 1500);
			Game.Until(() => GameMaster.instance.GetActivePlayer() is ComputerPlayer, 10f);
			Assert.Contains(Game.Table + "EarnMoreChipsButton: (sprite EarnMoreChips)", Host.Show());
			int[] money = Game.Players().Select(p => p.GetMoney()).ToArray();
			// On a computer's turn the button changes no one's money; it pays only on the human's
			// own turn.
			Game.Click(Game.Table + "EarnMoreChipsButton");
			Assert.Equal(money, Game.Players().Select(p => p.GetMoney()));
			Game.Turn();
			Game.Click(Game.Table + "EarnMoreChipsButton");
			Assert.Equal(1500 + Chartboost.rewardedVideoReward, human.GetMoney());
			Assert.Equal("$" + human.GetMoney().ToString("N0"), human.transform.Find("Money").GetComponent<UILabel>().text);
		}

		[Fact]
		public void AdsExampleReportsAndShowsEachAd()
		{
			Game.Start("AdsExample");
			Game.Click("AdsExample/VUNGLE");
			Assert.Equal("VUNGLE True", Game.Text("AdsExample/VUNGLE"));
			Assert.True(VungleAd.instance.isAdShowing);
			Game.Click("AdsExample/UNITY ADS");
			Assert.Equal("UNITY ADS True", Game.Text("AdsExample/UNITY ADS"));
			Assert.True(UnityAd.instance.isAdShowing);
			Game.Click("AdsExample/CHARTBOOST");
			Assert.Equal("CHARTBOOST True", Game.Text("AdsExample/CHARTBOOST"));
			Game.Click("AdsExample/MORE APPS");
			Assert.Equal("MORE APPS True", Game.Text("AdsExample/MORE APPS"));
			Assert.True(ChartboostAd.instance.isAdShowing);
		}

		[Fact]
		public void HandEvaluationTestingDealsSevenCardsFaceUp()
		{
			Game.Start("HandEvaluationTesting");
			Card[] cards = Host.Find("HandEvaluationTesting").GetComponentsInChildren<Card>().Where(c => c.transform.parent.name == "HandEvaluationTesting").ToArray();
			Assert.Equal(7, cards.Length);
			Assert.All(cards, c => Assert.NotEqual("Back-Poker", c.GetSprite().spriteName));
		}

		[Fact]
		public void ArabicTextScriptsShowTheFixedText()
		{
			Game.Start("ArabicText");
			// This text is made with marks kept and Hindu digits, so 2024 shows in Arabic-Indic
			// digits.
			Assert.Equal(ArabicFixer.Fix("مرحبا بالعالم 2024", true, true), Host.Find("ArabicText/3DText").GetComponent<TextMesh>().text);
			Assert.Contains("٢٠٢٤", Host.Find("ArabicText/3DText").GetComponent<TextMesh>().text);
			Assert.Contains('\uFEEE', Host.Find("ArabicText/GUIText").GetComponent<GUIText>().text);
			Assert.EndsWith("Will appear correctly as:\n" + ArabicFixer.Fix("السلام عليكم"), Host.Find("ArabicText/Example").GetComponent<GUIText>().text);
		}
	}
}
