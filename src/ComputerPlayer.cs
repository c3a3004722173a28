using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// AI seat that picks an action in a coroutine, then calls Call, Raise or Fold.
/// </summary>
public class ComputerPlayer : Player 
{
	public enum BetActions
	{
		FOLD,
		CALL,
		BET
	}


	/// <summary>
	/// -1 means the score is not yet computed. NewHand resets it, so it is worked out once per
	/// hand.
	/// </summary>
	protected float chenScore = -1f;



	public override void BetDecision()
	{
		base.BetDecision();

		// delay call to go through all the motions
		StartCoroutine(DetermineBet());
	}



	public override void NewHand()
	{
		base.NewHand();

		// reset the Chen score
		chenScore = -1f;
	}



	private IEnumerator DetermineBet()
	{
		// track the time that the bet starts
		float startTimeStamp = Time.timeSinceLevelLoad;

		// get the decision information
		Card.CardInfo[] communicalCard = GameMaster.instance.GetCommunalCardInfos();
		// This is 5 pre-flop, 2 after the flop, 1 after the turn and 0 on the river. Any other
		// count keeps the default CALL.
		int cardsToCome = 5 - communicalCard.Length;
		int currBet = PotManager.instance.GetCurrBet();
		int currRaise = PotManager.instance.GetCurrRaise();
		int minBet = PotManager.instance.GetMinBet();

		// default to call for decision
		ComputerPlayer.BetActions chosenAction = BetActions.CALL;


		// determine the Chen score if it wasn't done previously
		if (chenScore == -1f) 
		{
			CalculateChenScore();
		}




		// make decision based on how many cards will come
		if (cardsToCome == 5) 
		{
			// --------------------------------------------------
			//  everything pre-flop
			// --------------------------------------------------
			// get order
			Player[] handPlayOrder = GameMaster.instance.GetPlayOrder();
			float orderPercentage = 0f;
			for (int i = 0; i < handPlayOrder.Length; i++) 
			{
				if (handPlayOrder[i] == this) 
				{
					// Position as a fraction of play order: 2nd of 5 gives 0.4 (bad) and 4th of 5
					// gives 0.8 (great). A player not found in the order stays at 0.
					orderPercentage = (float)(i+1) / handPlayOrder.Length;
				}
			}


			// bad position
			if (orderPercentage <= 0.4f) 
			{
				if (chenScore >= 9f) 
				{
					chosenAction = BetActions.BET;
				} 
				else if (chenScore >= 7f) 
				{
					chosenAction = BetActions.CALL;
				} 
				else 
				{
					chosenAction = BetActions.FOLD;
				}
			} 
			// neutral position
			else if (orderPercentage <= 0.75f) 
			{
				if (chenScore >= 9f) 
				{
					chosenAction = BetActions.BET;
				} 
				else if (chenScore >= 6f) 
				{
					chosenAction = BetActions.CALL;
				} 
				else 
				{
					chosenAction = BetActions.FOLD;
				}
			}
			// great position
			else 
			{
				// raise if the Chen score is 9 or higher
				if (chenScore >= 9f) 
				{
					chosenAction = BetActions.BET;
				} 
				// call if the Chen score is 5 or higher
				else if (chenScore >= 5f) 
				{
					chosenAction = BetActions.CALL;
				} 
				else 
				{
					chosenAction = BetActions.FOLD;
				}
			}


			// override if the chosen action is BET but the currBet doesn't support it
			if (chosenAction == BetActions.BET && currBet >= (minBet * chenScore / 3f))
			{
				chosenAction = BetActions.CALL;
			}
		} 

		else if (cardsToCome == 2) 
		{
			// --------------------------------------------------
			//  flop
			// --------------------------------------------------
			Card.CardInfo[] currCards = new Card.CardInfo[]{communicalCard[0], communicalCard[1], communicalCard[2], cards[0].GetCardInfo(), cards[1].GetCardInfo()};
			Hand currHand = new Hand(currCards);
			int currValue = currHand.GetType();

			// get list of undeveloped cards
			Card.CardInfo[] potentialDeck = GetPotentialDeck(currCards);

			// get the possible expected results
			SortedDictionary<int, int> potentialValues = new SortedDictionary<int, int>();
			int iterationCount = 0;
			// Every unordered pair of turn and river cards is tried, tallying the best-hand type
			// of each 7-card result.
			for (int s = 0; s < potentialDeck.Length; s++)
			{
				for (int t = s+1; t < potentialDeck.Length; t++)
				{
					if (s != t)
					{
						// get the 7 cards
						Card.CardInfo[] allCards = new Card.CardInfo[]{currCards[0], currCards[1], currCards[2], 
							currCards[3], currCards[4], potentialDeck[s], potentialDeck[t]};
						Hand bestHand = Hand.GetBestHand(allCards);
						int potentialValue = bestHand.GetType();

						if (potentialValues.ContainsKey(potentialValue)) 
						{
							potentialValues[potentialValue]++;
						} 
						else 
						{
							potentialValues.Add(potentialValue, 1);
						}
					}

					// Waiting 10 ms every 15 pairs spreads the search over frames.
					if (iterationCount++ % 15 == 0) 
					{
						yield return new WaitForSeconds(0.01f);
					}
				}
			}

			// get the number of times one of the hands are hit (to determine percentage)
			int totalPosibilities = 0;
			foreach(KeyValuePair<int, int> pair in potentialValues)
			{
				totalPosibilities += pair.Value;
			}

			// take the values and determine percentage (x out of 1)
			float[] expectedValues = new float[9];
			float overallExpected = 0f;
			for (int i = 0; i < expectedValues.Length; i++)
			{
				if (potentialValues.ContainsKey(i))
				{
					expectedValues[i] = (float)potentialValues[i] / totalPosibilities;
					// overallExpected is the probability-weighted mean hand type. Half type 1 and
					// half type 2 gives 1.5.
					overallExpected += (expectedValues[i] * i);
				}
				else 
				{
					expectedValues[i] = 0f;
				}
			}

			// With minBet 10, currValue 1 and expected 1.5, the bet threshold falls between 10 and
			// 45.
			if (currBet < (minBet * Random.Range(currValue, overallExpected) * Random.Range(1f, 3f)))
            {
				// bet
                chosenAction = BetActions.BET;
			}
			else if (Random.Range(0, 50) < overallExpected * 20f)
            {
				// call
                chosenAction = BetActions.CALL;
			}
			else
			{
				// fold
                chosenAction = BetActions.FOLD;
			}
		}

		else if (cardsToCome == 1) 
		{
			// --------------------------------------------------
			//  turn
			// --------------------------------------------------
			Card.CardInfo[] currCards = new Card.CardInfo[]{communicalCard[0], communicalCard[1], communicalCard[2],
				communicalCard[3], cards[0].GetCardInfo(), cards[1].GetCardInfo()};
			Hand currBest = null;
			// Picks the best 5 of the 6 known cards. A negative CompareTo is taken as the stronger
			// hand.
			foreach (int[] combo in Hand.Combinations(5, 6)) 
			{
				Hand newHand = new Hand(new Card.CardInfo[]{currCards[combo[0]], currCards[combo[1]], 
					currCards[combo[2]], currCards[combo[3]], currCards[combo[4]]});
				if (currBest == null || newHand.CompareTo(currBest) < 0)
				{
					currBest = newHand;
				}
			}
			int currValue = currBest.GetType();

			// get list of undeveloped cards
			Card.CardInfo[] potentialDeck = GetPotentialDeck(currCards);

			// get the possible expected results
			SortedDictionary<int, int> potentialValues = new SortedDictionary<int, int>();
			for (int i = 0; i < potentialDeck.Length; i++)
			{
				// get the 7 cards
				Card.CardInfo[] allCards = new Card.CardInfo[]{currCards[0], currCards[1], currCards[2], 
					currCards[3], currCards[4], currCards[5], potentialDeck[i]};
				Hand bestHand = Hand.GetBestHand(allCards);
				int potentialValue = bestHand.GetType();

				if (potentialValues.ContainsKey(potentialValue)) 
				{
					potentialValues[potentialValue]++;
				} 
				else 
				{
					potentialValues.Add(potentialValue, 1);
				}

				if (i % 5 == 0)
				{
					yield return new WaitForSeconds(0.01f);
				}
			}

			// get the number of times one of the hands are hit (to determine percentage)
			int totalPosibilities = 0;
			foreach(KeyValuePair<int, int> pair in potentialValues)
			{
				totalPosibilities += pair.Value;
			}

			// take the values and determine percentage (x out of 1)
			float[] expectedValues = new float[9];
			float overallExpected = 0f;
			for (int i = 0; i < expectedValues.Length; i++)
			{
				if (potentialValues.ContainsKey(i))
				{
					expectedValues[i] = (float)potentialValues[i] / totalPosibilities;
					overallExpected += (expectedValues[i] * i);
				}
				else 
				{
					expectedValues[i] = 0f;
				}
			}

			if (currBet < (minBet * Random.Range(currValue, overallExpected) * Random.Range(1f, 3f)))
            {
				// bet
                chosenAction = BetActions.BET;
			}
			else if (Random.Range(0, 50) < overallExpected * 20f)
            {
				// call
                chosenAction = BetActions.CALL;
			}
			else
			{
				// fold
                chosenAction = BetActions.FOLD;
			}
		}

		else if (cardsToCome == 0) 
		{
			// --------------------------------------------------
			//  river
			// --------------------------------------------------
			Hand currBest = Hand.GetBestHand(communicalCard, new Card.CardInfo[]{cards[0].GetCardInfo(), cards[1].GetCardInfo()});
			int handValue = currBest.GetType();      // max of 8
			
			if (currBet < (minBet * handValue * Random.Range(1f, 3f)))
            {
				// bet
                chosenAction = BetActions.BET;
			}
			else if (Random.Range(0, 50) < handValue * 20f)
            {
				// call
                chosenAction = BetActions.CALL;
			}
			else
			{
				// fold
                chosenAction = BetActions.FOLD;
			}
		}













		// calculate delay for 1 second minimum
		float elapsedTime = Time.timeSinceLevelLoad - startTimeStamp;
		// The decision takes at least 1 s in total and always waits at least 0.25 s.
		yield return new WaitForSeconds(Mathf.Max(0.25f, 1f - elapsedTime));

		// make decision
		if (chosenAction == BetActions.CALL)
		{
			Call();
		}
		else if (chosenAction == BetActions.BET)
		{
			// determine bet amount
			int betAmount = currBet + Mathf.Max(currRaise, minBet) + (minBet * Random.Range(0, 5));

			// The raise is capped at the remaining money plus what this player has already put in
			// this round.
			betAmount = Mathf.Clamp(betAmount, 0, money + betThisRound);

			Raise(betAmount);
		}
		else 
		{
			// fold or call if free ride
			if (currBet > betThisRound)
			{
				Fold ();
			}
			else 
			{
				Call();
			}
		}
	}





	/// <summary>
	/// Ace 12, K/Q/J give value - 3, others value / 2 + 2. A pair doubles the score (minimum 5) and
	/// suited adds 3. Gaps of 1/3/4/5+ add 1/-1/-2/-3. Suited A-K scores 16.
	/// </summary>
	private void CalculateChenScore()
	{
		// highest of hole cards
		int highestCardValue = Mathf.Max(cards[0].GetCardInfo().cardValue, cards[1].GetCardInfo().cardValue);
		if (highestCardValue == 14)
		{
			chenScore = 12f;
		}
		else if (highestCardValue >= 11 && highestCardValue <= 13)
		{
			chenScore = highestCardValue - 3f;
		}
		else 
		{
			chenScore = (highestCardValue / 2f) + 2f;
		}

		// pair check
		if (cards[0].GetCardInfo().cardValue == cards[1].GetCardInfo().cardValue)
		{
			chenScore = Mathf.Max(chenScore * 2f, 5f);
		}

		// suit check
		if (cards[0].GetCardInfo().theSuit == cards[1].GetCardInfo().theSuit)
		{
			chenScore += 3f;
		}

		// consecutive check
		int delta = Mathf.Abs(cards[0].GetCardInfo().cardValue - cards[1].GetCardInfo().cardValue);
		if (delta == 1)   // difference of 1
		{
			chenScore += 1f;
		}
		else if (delta == 2)  // difference of 2
		{
			chenScore += 0f;
		}
		else if (delta == 3)  // difference of 3
		{
			chenScore -= 1f;
		}
		else if (delta == 4)  // difference of 4
		{
			chenScore -= 2f;
		}
		else if (delta >= 5)  // difference of 5 or more
		{
			chenScore -= 3f;
		}
	}





	// get the remaining possible cards, removing the current hand and already dealt cards
	private Card.CardInfo[] GetPotentialDeck(Card.CardInfo[] currCards) 
	{
		// Known cards are matched by value and suit, because they are separate CardInfo objects
		// from this list.
		List<Card.CardInfo> cardList = new List<Card.CardInfo>(52);
		
		// auto fill cards
		for (int i = 2; i <= 14; i++)
		{
			for (int k = 0; k < 4; k++)
			{
				cardList.Add(new Card.CardInfo((Card.CardInfo.Suit)k, i));
			}
		}
		
		List<Card.CardInfo> cardsToExpend = new List<Card.CardInfo>();
		for (int l = 0; l < currCards.Length; l++) 
		{
			for (int x = 0; x < cardList.Count; x++) 
			{
				if (currCards[l].cardValue == cardList[x].cardValue && currCards[l].theSuit == cardList[x].theSuit) 
				{
					cardsToExpend.Add(cardList[x]);
				}
			}
		}
		
		// remove all the bad cards
		for (int i = 0; i < cardsToExpend.Count; i++) 
		{
			cardList.Remove(cardsToExpend[i]);
		}

		return cardList.ToArray();
	}







}
