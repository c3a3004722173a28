/*
 * Tests hand ranking and comparison in Hand, minimum raises and side pots in PotManager, full
 * betting hands played through the UI, and the menu's seat limits. It also covers how AdManager
 * switches between ad services. HandTests.Cards parses text like "TS" and is reused by
 * BettingTests to overwrite dealt cards, so the game's payouts can be checked against known hands.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class HandTests
	{
		/// <summary>
		/// The value is the index in "  23456789TJQKA", so '2' gives 2 and 'A' gives 14. The suit
		/// is the index in "HDCS", so "TS" gives value 10 and suit 3.
		/// </summary>
		internal static Card.CardInfo[] Cards(string cards)
		{
			return cards.Split(' ').Select(c => new Card.CardInfo((Card.CardInfo.Suit)"HDCS".IndexOf(c[c.Length - 1]),
				"  23456789TJQKA".IndexOf(c[0]))).ToArray();
		}

		/// <summary>
		/// A negative result means hand a ranks higher; the ace-low straight compared with the
		/// six-high straight gives a positive result.
		/// </summary>
		static int Compare(string a, string b) { return new Hand(Cards(a)).CompareTo(new Hand(Cards(b))); }

		[Fact]
		public void EachRankBeatsTheOneBelow()
		{
			// Listed from high card to straight flush, so each index equals the type number that
			// GetType returns.
			string[] ranks = { "2C 5D 9H JS KC", "2C 2D 9H JS KC", "2C 2D 9H 9S KC", "2C 2D 2H JS KC", "5C 6D 7H 8S 9C",
				"2C 5C 9C JC KC", "2C 2D 2H KS KC", "2C 2D 2H 2S KC", "5C 6C 7C 8C 9C" };
			for (int i = 0; i < ranks.Length; i++)
			{
				Assert.Equal(i, new Hand(Cards(ranks[i])).GetType());
				if (i > 0) Assert.True(Compare(ranks[i], ranks[i - 1]) < 0, ranks[i]);
			}
		}

		[Fact]
		public void AceLowStraightIsTheLowestStraight()
		{
			Assert.Equal(4, new Hand(Cards("AC 2D 3H 4S 5C")).GetType());
			Assert.True(Compare("AC 2D 3H 4S 5C", "2C 3D 4H 5S 6C") > 0);
			Assert.True(Compare("AC 2D 3H 4S 5C", "AD AH KS QC 9D") < 0);
		}

		[Fact]
		public void KickersAndPairsDecideEqualRanks()
		{
			Assert.True(Compare("KC KD AH 7S 2C", "KH KS QH 7D 2D") < 0);
			// The second pair decides before the kicker: nines over eights beats nines over fours
			// with an ace.
			Assert.True(Compare("9C 9D 4H 4S AC", "9H 9S 8C 8D 2H") > 0);
			Assert.True(Compare("3C 3D 3H 2S 2C", "2D 2H 2S AD AH") < 0);
			Assert.True(Compare("7C 7D 7H 7S 2C", "7C 7D 7H 7S 3C") > 0);
			// Suits never break ties.
			Assert.Equal(0, Compare("KC KD AH 7S 2C", "KH KS AD 7D 2H"));
		}

		[Fact]
		public void BestHandIsTheBestFiveOfSeven()
		{
			Hand best = Hand.GetBestHand(Cards("2H 5H 9H JS KC"), Cards("AH 3H"));
			Assert.Equal(5, best.GetType());
			Assert.All(best.GetCards(), c => Assert.Equal(Card.CardInfo.Suit.HEART, c.theSuit));
			// Two hearts in the pocket plus three on the board make an ace-high flush, which
			// GetCards lists from high to low.
			Assert.Equal(new[] { 14, 9, 5, 3, 2 }, best.GetCards().Select(c => c.cardValue));
		}
	}

	public class BettingTests
	{
		[Fact]
		public void MinimumRaiseFollowsTheLastRaise()
		{
			Engine.Reset();
			PotManager pots = new GameObject("PotManager").AddComponent<PotManager>();
			pots.NewHand();
			pots.SetRaise(pots.GetMinBet());
			// Raises to 600, 1200 and 2400 leave 1200, the size of the last increment, as the
			// current raise.
			foreach (int bet in new[] { 600, 1200, 2400 }) pots.RaiseBet(0, bet, null);
			Assert.Equal(2400, pots.GetCurrBet());
			Assert.Equal(1200, pots.GetCurrRaise());
		}

		[Fact]
		public void AnAllInForLessMakesASidePotThatAFoldLeaves()
		{
			Game.Play(3, 0);
			Player[] order = GameMaster.instance.GetPlayOrder();
			// With three players, the dealer acts first before the flop.
			Player small = order[0], big = order[1], dealer = order[2];
			Game.Set(small, "money", 400);
			Assert.Equal(dealer, Game.Turn());
			Game.Click(Game.Panel + "RaiseUp");
			Game.Click(Game.Panel + "RaiseUp");
			Game.Click(Game.Panel + "Raise");
			Game.Click(Game.Panel + "Call");
			Assert.Equal("CALL ALL IN", Game.Action(small));
			Game.Click(Game.Panel + "Call");
			Engine.Run(0.6f);
			PotManager.Pot[] pots = PotManager.instance.GetPots();
			// The main pot is 500 from each of three players. The side pot holds the 300 that the
			// dealer and big blind each paid past the all-in, so the dealer's raise reached 800.
			Assert.Equal(new[] { 1500, 600 }, pots.Select(p => p.potSize));
			Assert.Equal(2, pots[1].elegiblePlayers.Count);

			Assert.Equal(big, Game.Turn());
			Game.Click(Game.Panel + "Raise");
			Assert.Equal("BET: 200", Game.Action(big));
			Game.Click(Game.Panel + "Fold");
			// After the dealer folds, only the all-in small blind and the big blind remain, and
			// the board runs out.
			Game.Until(() => Game.Board().Length == 5, 10f);
			SetHands(small, "AS AH", big, "7C 2D", "3C 8D 9H JS KC");
			Engine.Run(2.5f);
			Assert.Equal(1500, small.GetMoney());
			// The big blind paid 800 plus a 200 bet and wins both back along with the 600 side
			// pot, since only that player remains in it.
			Assert.Equal(10000 - 1000 + 800, big.GetMoney());
			Assert.Equal(10000 - 800, dealer.GetMoney());
		}

		[Fact]
		public void EqualHandsSplitThePot()
		{
			Player[] players = Game.Play(2, 0);
			// Two actions in each of the first three betting rounds; the river's two calls follow
			// below.
			for (int i = 0; i < 6; i++)
			{
				Game.Turn();
				Game.Click(Game.Panel + "Call");
			}
			Game.Until(() => Game.Board().Length == 5, 10f);
			// The royal flush on the board plays for both players, so the pot splits evenly.
			SetHands(players[0], "2C 3D", players[1], "4C 5D", "TS JS QS KS AS");
			Game.Turn();
			Game.Click(Game.Panel + "Call");
			Game.Click(Game.Panel + "Call");
			Engine.Run(1f);
			Assert.All(players, p => Assert.Equal(10000, p.GetMoney()));
		}

		static void SetHands(Player a, string aCards, Player b, string bCards, string board)
		{
			Set(a.GetPocketCards(), aCards);
			Set(b.GetPocketCards(), bCards);
			Set(Game.Board(), board);
		}

		static void Set(Card[] cards, string infos)
		{
			Card.CardInfo[] parsed = HandTests.Cards(infos);
			// Loops over the dealt cards, so the text must hold at least that many cards.
			for (int i = 0; i < cards.Length; i++) Game.SetCard(cards[i], parsed[i].theSuit, parsed[i].cardValue);
		}

		[Fact]
		public void ComputerChoicesKeepTheTableAtTwoToFiveSeats()
		{
			Game.Menu();
			ComputerParent computers = Host.Find("UI Root/Menu/Computers").GetComponent<ComputerParent>();
			// Indexed by the number of humans; each string lists the computer buttons offered,
			// keeping seats at two to five. One human allows 1 to 4 computers.
			string[] allowed = { "2345", "1234", "0123", "012", "01" };
			for (int humans = 0; humans < allowed.Length; humans++)
			{
				MenuLayer.instance.numHumans = humans;
				computers.Display();
				Assert.Equal(allowed[humans], string.Concat(computers.GetComponentsInChildren<ComputersButton>().Select(b => b.name)));
			}
		}
	}

	public class AdTests
	{
		[Fact]
		public void ImageAdsSkipByTheRateAndFallBackFromChartboostToUnityAds()
		{
			Game.Menu();
			AdManager ads = AdManager.Instance;
			// With the seed that Game.Menu sets, the first request is skipped and the second
			// shows.
			ads.ShowImageAd(true);
			Assert.False(ChartboostAd.instance.isAdShowing);
			ads.ShowImageAd(true);
			Assert.True(ChartboostAd.instance.isAdShowing);
			Engine.Run(1f);

			// With the Chartboost component disabled and an interstitial already requested through
			// the SDK, the next image ad goes to Unity Ads.
			ChartboostAd.instance.enabled = false;
			Chartboost.showInterstitial(CBLocation.MainMenu);
			ads.ShowImageAd(false);
			Assert.False(ChartboostAd.instance.isAdShowing);
			Assert.True(UnityAd.instance.isAdShowing);
		}
	}
}
