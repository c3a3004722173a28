using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using AnimationOrTween;
using System.Linq;

/// <summary>
/// Runs a game from seating to game over: deals each hand, drives betting through two queues,
/// settles pots and removes players who have no money left.
/// </summary>
public class GameMaster : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it is only valid after this component has awoken, and a later Awake
	/// replaces it.
	/// </summary>
	public static GameMaster instance;
	private Player[] thePlayers;
	private Vector3[] playerPoints = new Vector3[5];
	private int dealerIndex;
	private List<Player> handPlayOrder = new List<Player>();
	private int activeHumanPlayers;
	private int currBet;
	private int bettingRound;
	private Queue<Player> bettingQueue = new Queue<Player>();
	private Queue<Player> finishedBetting = new Queue<Player>();
	private Card[] communalCards = new Card[5];
	private UISprite dealerButton;
	private UILabel winningLabel;
	public Color[] NameColors;


	void Awake() {
		instance = this;
		foreach(Transform t in transform) {

			if(t.gameObject.name == "PlayerPoints") {
				//Get the actual player positions
				foreach(Transform child in t) {
					// Each child's name must parse as an integer from 0 to 4, or this throws.
					playerPoints[int.Parse(child.gameObject.name)] = child.localPosition;
				}

			} else if(t.gameObject.name == "DealerButton") {
				//Get the dealer button
				dealerButton = t.gameObject.GetComponent<UISprite>();
				
			} else if(t.gameObject.name == "WinningLabel") {
				//Get the winning label
				winningLabel = t.gameObject.GetComponent<UILabel>();
				// Hidden here and shown only by GameOver.
				t.gameObject.SetActive(false);
			}

		}
	}

	public void NewGame(int numHumans, int numComputers) {
		thePlayers = new Player[numHumans+numComputers];
		
		List<Vector3> points = new List<Vector3>(thePlayers.Length);

		// Skips the outer seats for small tables. 5 players start at 2-2=0; 3 players start at
		// 2-1=1 and take points 1 to 4. Totals above 5 give a negative start and throw.
		for(int i = ((2 - (thePlayers.Length / 2)));i < playerPoints.Length; i ++) {
			points.Add(playerPoints[i]);
		}

		activeHumanPlayers = numHumans;

		int humanCounter = 1;
		int computerCounter = 1;

		// Holds numHumans zeros followed by ones. Drawing from it without replacement below puts
		// the humans in random seats, while the counters still number names in seat order.
		List<int> playerTypeList = new List<int>(thePlayers.Length);

		//Make a list of what player will be which type of player (human or computer)
		for(int i = 0; i < thePlayers.Length; i ++) {
			if(i < numHumans) {
				playerTypeList.Add(0); //If "i" is less than the number of humans, add 0 at index i
			} else {
				playerTypeList.Add(1);	//Else add 1 at i
			}
		}

		//Create the players
		for(int i = 0; i < thePlayers.Length; i ++) {
			//Make a new player
			GameObject obj = new GameObject("Player");
			obj.layer = gameObject.layer;
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localPosition = points[i];

			//Pick the type of player to create
			int typeIndex = UnityEngine.Random.Range(0,playerTypeList.Count);
			int playerType = playerTypeList[typeIndex];
			playerTypeList.RemoveAt(typeIndex);

			//Determine if it is a middle seat
			bool isMiddle = false;

			// With 5 players seats 0 and 4 are flagged, with 4 players only seat 0, otherwise
			// none.
			if(thePlayers.Length == 5) {
				if(i == 0 || i == 4) {
					isMiddle = true;
				} else {
					isMiddle = false;
				}
			} else if(thePlayers.Length == 4) {
				if(i == 0) {
					isMiddle = true;
				} else {
					isMiddle = false;
				}
			} else {
				isMiddle = false;
			}

			//Create the player type and initialize it
			if(playerType == 0) {
				thePlayers[i] = obj.AddComponent<HumanPlayer>();
				// NameColors is indexed by seat, so it needs at least as many entries as there are
				// players.
				thePlayers[i].Init("PLAYER " + humanCounter++, NameColors[i], isMiddle);
			} else {
				thePlayers[i] = obj.AddComponent<ComputerPlayer>();
				thePlayers[i].Init("COMPUTER " + computerCounter++, new Color(0.8f,0.8f,0.8f,0.8f), isMiddle);
			}

		}

		dealerIndex = UnityEngine.Random.Range(0,thePlayers.Length);

		MoveDealerButton();

		NewHand();

	}

	private void MoveDealerButton() {
		TweenParms tp = new TweenParms().Prop("localPosition",thePlayers[dealerIndex].GetTransform().localPosition + new Vector3(100f,200f,0f)).Ease(EaseType.Linear);
		HOTween.To(dealerButton.transform,0.5f,tp);
	}


	private void NewHand() {

		Deck.instance.Init();

		for(int i = 0; i < thePlayers.Length; i ++) {
			thePlayers[i].NewHand();
		}

		bettingRound = 0;

		PotManager.instance.NewHand();

		handPlayOrder.Clear();
		bettingQueue.Clear();
		finishedBetting.Clear();

		// Starts at the seat after the dealer and wraps, so index 0 posts the small blind, index 1
		// the big blind, and the dealer comes last. Dealer 2 of 4 gives seats 3,0,1,2.
		for(int i = (dealerIndex+1); i < thePlayers.Length; i ++) {
			handPlayOrder.Add(thePlayers[i]);
		}
		for(int j = 0; j <= dealerIndex; j ++) {
			handPlayOrder.Add(thePlayers[j]);
		}

		// The slots are not nulled, so cards from the previous hand are still referenced until
		// they are overwritten.
		for(int i = 0; i < communalCards.Length; i ++) {
			if(communalCards[i] != null && communalCards[i].gameObject != null) {
				Destroy(communalCards[i].gameObject);
			}
		}

		// Blinds read handPlayOrder[0] and [1], so a hand needs at least two players.
		PlaceBlinds();

		StartCoroutine(DealPocketCards());

	}

	private void PlaceBlinds() {

		// Integer division: a minimum bet of 25 gives a small blind of 12.
		int smallBlind = PotManager.instance.GetMinBet()/2;
		int largeBlind = PotManager.instance.GetMinBet();

		handPlayOrder[0].PlaceBlind(smallBlind);
		handPlayOrder[1].PlaceBlind(largeBlind);

		PotManager.instance.SetRaise(PotManager.instance.GetMinBet());

	}

	private IEnumerator DealPocketCards() {

		// Two passes of one card per player, in play order, 0.25s apart.
		for(int i = 0; i < 2; i ++) {
			for(int j = 0; j < handPlayOrder.Count;j ++) {
				Deck.instance.DealCard().DealTo(handPlayOrder[j]);
				yield return new WaitForSeconds(0.25f);
			}
		}

		yield return new WaitForSeconds(.5f);

		StartFirstBettingRound();

		yield return null;

	}

	private void StartFirstBettingRound() {

		int numNonAll = 0;

		// Before the flop the player after the big blind acts first and the blinds act last. With
		// two players the order is small blind, then big blind.
		for(int i = 2; i < handPlayOrder.Count; i ++) {
			bettingQueue.Enqueue(handPlayOrder[i]);
		}
		bettingQueue.Enqueue(handPlayOrder[0]);
		bettingQueue.Enqueue(handPlayOrder[1]);

		//Check for any player with less than the starting amount for the game, enable the earn more chips button if so
		bool theSpriteRemainsDisabled = false;
		foreach(Player player in bettingQueue) {
			if(!player.IsAllIn()) {
				numNonAll ++;
			}
			// Enabled if any player in the hand has fewer than 2000; disabled only when none do.
			if(player.GetMoney() < 2000) {
				EarnMoreChipsButton.instance.EnableSprite();
				theSpriteRemainsDisabled = true;
			}
		}
		if(!theSpriteRemainsDisabled) {
			EarnMoreChipsButton.instance.DisableSprite();
		}

		//If all have not all-in'd, do a round of betting, else skip it
		if(numNonAll >= 2) {
			NextPlayerAction();
		} else {
			finishedBetting.Clear();
			foreach(Player player in handPlayOrder) {
				finishedBetting.Enqueue(player);
				player.RevealCards();
			}
			StartCoroutine(Flop());
		}
		
	}

	/// <summary>
	/// Peek throws on an empty queue, so callers must only call this while someone is waiting to
	/// act. All-in players are passed through as a call.
	/// </summary>
	public void NextPlayerAction() {
		if(bettingQueue.Peek().IsAllIn()) {
			PlayerCalls();
		} else {
			bettingQueue.Peek().BetDecision();
		}
	}

	public void PlayerCalls() {

		ControlButtons.instance.gameObject.SetActive(false);

		// The round ends only when every waiting player has called or checked.
		finishedBetting.Enqueue(bettingQueue.Dequeue());

		if(bettingQueue.Count == 0) {
			StartCoroutine(NextRound());
		} else {
			NextPlayerAction();
		}

	}

	/// <summary>
	/// A folder leaves handPlayOrder, so later streets skip them, and never enters finishedBetting,
	/// so they are kept out of the showdown.
	/// </summary>
	public void PlayerFolds() {

		ControlButtons.instance.gameObject.SetActive(false);

		handPlayOrder.Remove(bettingQueue.Dequeue());

		if(bettingQueue.Count == 0) {
			// Nobody left to act and only one player has acted, so that player takes the hand
			// without more cards. Pots are computed before chips move, as in NextRound.
			if(finishedBetting.Count == 1) {
				PotManager.instance.RoundOverCalculatePots();
				for(int i = 0; i < thePlayers.Length; i ++) {
					thePlayers[i].MoveChipsToPot();
				}
				StartCoroutine(DetermineWinner());
			} else {
				StartCoroutine(NextRound());
			}
		} else if(bettingQueue.Count == 1 && finishedBetting.Count == 0) {
			finishedBetting.Enqueue(bettingQueue.Dequeue());
			PotManager.instance.RoundOverCalculatePots();
			for(int i = 0; i < thePlayers.Length; i ++) {
				thePlayers[i].MoveChipsToPot();
			}
			StartCoroutine(DetermineWinner());
		} else {
			NextPlayerAction();
		}

	}

	public void PlayerRaises(int amount) {
		
		ControlButtons.instance.gameObject.SetActive(false);

		// A raise reopens the action for everyone who already acted. They go behind those still
		// waiting. With queue [C,D], finished [A,B] and C raising, the queue becomes [D,A,B] and
		// finished becomes [C].
		while(finishedBetting.Count > 0) {
			bettingQueue.Enqueue(finishedBetting.Dequeue());
		}

		finishedBetting.Enqueue(bettingQueue.Dequeue());

		NextPlayerAction();

	}

	private IEnumerator NextRound() {

		yield return new WaitForSeconds(0.5f);

		AudioPlayer.instance.PlayChipClearing();

		PotManager.instance.RoundOverCalculatePots();

		for(int i = 0; i < thePlayers.Length; i ++) {
			thePlayers[i].MoveChipsToPot();
		}

		// 1 = flop, 2 = turn, 3 = river, 4 = showdown.
		bettingRound ++;

		int allInCount = 0;
		foreach(Player player in finishedBetting) {
			if(player.IsAllIn()) {
				allInCount ++;
			}
		}
		// Cards are shown once at most one remaining player can still bet. With 3 finished and 2
		// all-in, 2 >= 2 reveals.
		if(allInCount >= (finishedBetting.Count-1)) {
			foreach(Player player in finishedBetting) {
				player.RevealCards();
			}
		}

		if(bettingRound == 1) {		// Flop time
			// Cleared because each street refills the queue from handPlayOrder. At round 4 it is
			// kept, because DetermineWinner reads it as the showdown players.
			finishedBetting.Clear();
			StartCoroutine(Flop());
		} else if(bettingRound == 2) {		// Turn time
			finishedBetting.Clear();
			StartCoroutine(Turn());
		} else if(bettingRound == 3) {		// River time
			finishedBetting.Clear();
			StartCoroutine(River());
		} else if(bettingRound == 4) {		// Winner time
			StartCoroutine(DetermineWinner());
		}

		yield return null;

	}

	private IEnumerator Flop() {

		for(int i = 0; i < 3; i ++) {
			communalCards[i] = Deck.instance.DealCard();
			// Slots are 252 apart: x = -504, -252 and 0 here, then 252 for the turn and 504 for
			// the river.
			communalCards[i].AddToCommunity(new Vector3(-252 * 2f + 252f * i, 600f, 0f));
			yield return new WaitForSeconds(.5f);
		}

		yield return new WaitForSeconds(2f);

		int nonAllInPlayers = 0;

		// Each street starts from the first player left of the dealer who has not folded.
		for(int i = 0; i < handPlayOrder.Count; i ++) {
			if(!handPlayOrder[i].IsAllIn()) {
				nonAllInPlayers ++;
			}
			handPlayOrder[i].NewBettingRound();
			bettingQueue.Enqueue(handPlayOrder[i]);
		}

		if(nonAllInPlayers >= 2) {
			PotManager.instance.NextBettingRound();
			NextPlayerAction();
		} else {
			finishedBetting.Clear();
			foreach(Player player in handPlayOrder) {
				finishedBetting.Enqueue(player);
				player.RevealCards();
			}
			StartCoroutine(Turn());
		}

		yield return null;

	}

	private IEnumerator Turn() {

		communalCards[3] = Deck.instance.DealCard();
		communalCards[3].AddToCommunity(new Vector3(252f,600f,0f));
		
		yield return new WaitForSeconds(2f);

		int nonAllInPlayers = 0;

		for(int i = 0; i < handPlayOrder.Count; i ++) {
			if(!handPlayOrder[i].IsAllIn()) {
				nonAllInPlayers ++;
			}
			handPlayOrder[i].NewBettingRound();
			bettingQueue.Enqueue(handPlayOrder[i]);
		}

		if(nonAllInPlayers >= 2) {
			PotManager.instance.NextBettingRound();
			NextPlayerAction();
		} else {
			finishedBetting.Clear();
			foreach(Player player in handPlayOrder) {
				finishedBetting.Enqueue(player);
				player.RevealCards();
			}
			StartCoroutine(River());
		}

		yield return null;

	}

	private IEnumerator River() {

		communalCards[4] = Deck.instance.DealCard();
		communalCards[4].AddToCommunity(new Vector3(504f,600f,0f));
		
		yield return new WaitForSeconds(2f);

		int nonAllInPlayers = 0;

		for(int i = 0; i < handPlayOrder.Count; i ++) {
			if(!handPlayOrder[i].IsAllIn()) {
				nonAllInPlayers ++;
			}
			handPlayOrder[i].NewBettingRound();
			bettingQueue.Enqueue(handPlayOrder[i]);
		}

		if(nonAllInPlayers >= 2) {
			PotManager.instance.NextBettingRound();
			NextPlayerAction();
		} else {
			finishedBetting.Clear();
			foreach(Player player in handPlayOrder) {
				finishedBetting.Enqueue(player);
				player.RevealCards();
			}
			StartCoroutine(DetermineWinner());
		}

		yield return null;

	}

	/// <summary>
	/// finishedBetting must hold exactly the players still in the hand when this starts.
	/// </summary>
	private IEnumerator DetermineWinner() {

		//Reveal the final player's cards
		if(finishedBetting.Count > 1) {
			foreach(Player player in finishedBetting) {
				player.RevealCards();
			}
		}

		//Get the players in an array
		Player[] finalPlayers = finishedBetting.ToArray();

		//Get the pots in an array
		PotManager.Pot[] allPots = PotManager.instance.GetPots();

		//Two things to keep track of, see FIRST USE
		List<List<Player>> winningPlayers = new List<List<Player>>();

		//Hands used for card fading, see SECOND USE
		List<Hand> bestHands = new List<Hand>();

		//Go through each pot
		for(int i = 0; i < allPots.Length; i ++) {
			//Get the players eligible for this pot
			Player[] eligiblePlayers = allPots[i].elegiblePlayers.ToArray();

			winningPlayers.Add(new List<Player>());
			List<int> winningIndicies = new List<int>();
			List<Hand> winningHands = new List<Hand>();

			// A lone remaining player takes every pot they are eligible for with no hand
			// evaluation. winningHands stays empty, so bestHands stays empty and no cards fade.
			if(finishedBetting.Count == 1) {
				//If there is only one person eligible anyway, there is no need to do any hand checking...
				for(int j = 0; j < eligiblePlayers.Length; j ++) {
					if(eligiblePlayers[j] == finishedBetting.Peek()) {
						winningIndicies.Add(j);
					}
				}
			} else {
				//...Else, determine the best hand of each player eligible for this pot
				for(int j = 0; j < eligiblePlayers.Length; j ++) {
					// Needs all five community cards, so this runs only after the river or after
					// every betting round was skipped.
					Hand playersBest = Hand.GetBestHand(communalCards,eligiblePlayers[j].GetPocketCards());
					
					//If there are no hands currently in this list, just add it as first place
					if(winningHands.Count == 0) {
						winningHands.Add(playersBest);
						winningIndicies.Add(j);
					//Else figure out what place the hand belongs in
					} else {
						int compareTest = playersBest.CompareTo(winningHands[0]);

						//If it is 'better'...
						if(compareTest < 0) {
							winningHands.Clear();
							winningHands.Add(playersBest);
							winningIndicies.Clear();
							winningIndicies.Add(j);
						//...else if they are equal add it to the list...
						} else if(compareTest == 0) {
							winningHands.Add(playersBest);
							winningIndicies.Add(j);
						}
						//...Note that if compareTest > 0, then the "winningHand" is better, so there is really no change
						//...Note also that throughout the whole process, there will only ever be one "best" hand or multiple equal best hands
					}

				}
			}

			//Examine the list and see if there is one or many winners for this hand
			if(winningIndicies.Count == 1) {
				//A single winner wins the whole pot
				eligiblePlayers[winningIndicies[0]].AddWinnings( allPots[i].potSize );
				eligiblePlayers[winningIndicies[0]].CreateReceivingBetLabel( allPots[i].potSize );
				//FIRST "USE"
				winningPlayers[i].Add(eligiblePlayers[winningIndicies[0]]);
			} else {
				//Else split the pot for winning players
				for(int j = 0; j < winningIndicies.Count; j ++) {
					// The remainder goes to the first winner. A pot of 101 split two ways pays 51
					// and 50.
					int share = allPots[i].potSize / winningIndicies.Count + (j == 0 ? allPots[i].potSize % winningIndicies.Count : 0);
					eligiblePlayers[winningIndicies[j]].AddWinnings( share );
					//FIRST "USE"
					winningPlayers[i].Add(eligiblePlayers[winningIndicies[j]]);
					eligiblePlayers[winningIndicies[j]].CreateReceivingBetLabel( share );
				}
			}

			//SECOND "USE"
			if(bestHands.Count == 0) {
				for(int j = 0; j < winningHands.Count; j ++) {
					bestHands.Add(winningHands[j]);
				}
			} else {
				int compareTest = winningHands[0].CompareTo(bestHands[0]);
				if(compareTest < 0) {
					bestHands.Clear();
					for(int j = 0; j < winningHands.Count; j ++) {
						bestHands.Add(winningHands[j]);
					}
				} else if(compareTest == 0) {
					for(int j = 0; j < winningHands.Count; j ++) {
						bestHands.Add(winningHands[j]);
					}
				}
			}
		}

		//Let's say there was no one eligible :(; not going to happen, but this is here just in case it was being used were they should
		if(bestHands.Count > 0) {

			List<Card> cardsToSortThrough = new List<Card>();

			//Add the community cards to a list
			foreach(Card card in communalCards) {
				cardsToSortThrough.Add(card);
			}

			//Add all the players cards to a list
			for(int i = 0; i < thePlayers.Length; i ++) {
				// Includes folded players' pocket cards, so those fade as well.
				foreach(Card card in thePlayers[i].GetPocketCards()) {
					cardsToSortThrough.Add(card);
				}
			}

			//Go through the best list of the best hand winners and find the intersections, then remove those since they are the cards to be made grey
			foreach(Hand hand in bestHands) {
				foreach(Card.CardInfo info in hand.GetCards()) {
					for(int i = 0; i < cardsToSortThrough.Count; i ++) {
						Card card = cardsToSortThrough[i];
						// Cards are matched by GameObject name, built from suit then value.
						if((info.theSuit + string.Empty + info.cardValue) == card.name) {
							cardsToSortThrough.Remove(card);
						}
					}
				}
			}

			//Fade the difference out
			foreach(Card card in cardsToSortThrough) {
				TweenParms fadeParms = new TweenParms().Prop("color", new Color(0.5f,0.5f,0.5f,0.75f)).Ease(EaseType.Linear);
				HOTween.To(card.GetSprite(),0.5f,fadeParms);
			}

		}

		//Non duplicate list of the winners
		List<Player> winningPlayersNoDuplicates = new List<Player>();

		//Loop through and eliminate duplicates
		for(int i = 0; i < winningPlayers.Count; i ++) {
			for(int j = 0; j < winningPlayers[i].Count; j ++) {
				if(!winningPlayersNoDuplicates.Contains(winningPlayers[i][j])) {
					winningPlayersNoDuplicates.Add(winningPlayers[i][j]);
				}
			}
		}

		//Determine if there was a winning human or a losing human in this hand
		bool humanWin = false;
		bool humanFinal = false;
		for(int i = 0; i < winningPlayersNoDuplicates.Count; i ++) {
			if(winningPlayersNoDuplicates[i] is HumanPlayer) {
				humanWin = true; break;
			}
		}
		for(int i = 0; i < finalPlayers.Length; i ++) {
			if(finalPlayers[i] is HumanPlayer) {
				humanFinal = true; break;
			}
		}

		//Play an appropriate sound
		if(humanWin || !humanFinal) {
			AudioPlayer.instance.PlayPotWin();
		} else {
			AudioPlayer.instance.PlayPotLose();
		}

		//Play the winning sound of the chips
		AudioPlayer.instance.PlayChipWinning(winningPlayersNoDuplicates.ToArray(),0.94f);



		yield return new WaitForSeconds(1f);

		//Hide the winning label if it was being used
		PotManager.instance.HideBetLabel();

		//Make the final chip moves of the winners
		PotManager.instance.GiveChips(winningPlayers);
		
		//Play the button moving sound
		AudioPlayer.instance.PlayDealerChipMoving(1.96f,dealerButton.transform.localPosition.x);

		yield return new WaitForSeconds(2f);

		List<Player> nonBrokePlayers = new List<Player>();

		//Go through the player pool and eliminate any broke players
		for(int j = 0; j < thePlayers.Length; j ++) {
			// Each eliminated player raises the minimum bet.
			if(thePlayers[j].GetMoney() > 0) {
				nonBrokePlayers.Add(thePlayers[j]);
			} else if(thePlayers[j].gameObject != null) {
				PotManager.instance.IncreaseMinBet();
				Destroy(thePlayers[j].gameObject);
				// Keeps dealerIndex pointing into the shrunken array so the +1 below moves the
				// button one seat on. With A,B,C,D, dealer C and B broke, dealerIndex becomes 1 (C
				// in [A,C,D]) and the next dealer is D. If seat 0 was the dealer and broke, -1+1
				// gives 0.
				if(j <= dealerIndex) {
					dealerIndex --;
				}
			}
		}

		//Reset the players to the non broke list
		thePlayers = nonBrokePlayers.ToArray();

		//Determine the next dealer
		dealerIndex = (dealerIndex+1) % thePlayers.Length;	//+1 for next dealer

		//Move the dealer button
		MoveDealerButton();

		//Play hand falling sound
		AudioPlayer.instance.PlayCardFolding(1.94f,0f);

		yield return new WaitForSeconds(2f);

		//Determine if someone has won, or if there is more games to be played
		if(thePlayers.Length > 1) {
			NewHand();
		} else {
			GameOver();
		}
		
		yield return null;

	}

	private void GameOver() {
		winningLabel.gameObject.SetActive(true);
		winningLabel.text = thePlayers[0].name + " " + TranslationManager.instance.Translate("WINS!");
		winningLabel.color = thePlayers[0].GetPlayerColour();

		float sparkleTimer = 1.5f;
		// A relative 20-degree yoyo. Each card is first turned by -10, so it swings between -10
		// and +10 around its resting angle.
		TweenParms rotator = new TweenParms().Prop("rotation", new Vector3(0,0,20),true).Ease(EaseType.EaseInOutBack).Loops(-1,LoopType.Yoyo);

		foreach(Card card in thePlayers[0].GetPocketCards()) {
			card.transform.Rotate(0,0,-10);
			HOTween.To(card.transform,sparkleTimer,rotator);
		}
		foreach(Card card in communalCards) {
			card.transform.Rotate(0,0,-10);
			HOTween.To(card.transform,sparkleTimer,rotator);
		}
	}

	public int GetNumberOfActiveHumans() {
		return activeHumanPlayers;
	}

	/// <summary>
	/// Returns null between betting rounds.
	/// </summary>
	public Player GetActivePlayer() {
		if(bettingQueue.Count == 0) {
			return null;
		} else {
			return bettingQueue.Peek();
		}
	}

	public Player[] GetPlayersFinishedBetting() {
		return finishedBetting.ToArray();
	}

	/// <summary>
	/// Returns everyone not in finishedBetting, so during a round it also includes players who have
	/// not acted yet.
	/// </summary>
	public Player[] GetFoldedPlayers() {
		List<Player> folded = new List<Player>(thePlayers);
		foreach(Player player in finishedBetting) {
			folded.Remove(player);
		}
		return folded.ToArray();
	}

	public Card.CardInfo[] GetCommunalCardInfos() {
		List<Card.CardInfo> communalCardsInfo = new List<Card.CardInfo>();
		for(int i = 0; i < communalCards.Length; i ++) {
			if(communalCards[i] != null) {
				communalCardsInfo.Add(communalCards[i].GetCardInfo());
			}
		}
		return communalCardsInfo.ToArray();
	}

	public Player[] GetPlayOrder() {
		return handPlayOrder.ToArray();
	}

}
