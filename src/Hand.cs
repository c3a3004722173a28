using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Five cards. GetType both ranks the hand and reorders its cards, so CompareTo can then compare
/// them position by position.
/// </summary>
public class Hand : IComparable {
	
	private Card.CardInfo[] cards;
	
	public Hand(Card.CardInfo[] theCards) {
		cards = theCards;
	}
	
	/**
	 * 
	 * Returns an int representing the type of this hand.
	 *
	 * high card = 0
	 * pair = 1
	 * 2 pair = 2
	 * three of a kind = 3
	 * straight = 4
	 * flush = 5
	 * full = 6
	 * four of a kind = 7
	 * straight flush = 8
	 *
	 * */
	public int GetType() {
		bool flush = false;
		bool straight = true;
		int fourOfAKind = -1;
		int threeOfAKind = -1;
		int[] pairs = new[]{-1,-1};

		//Sort from greatest to least
		Array.Sort(cards, delegate(Card.CardInfo card1, Card.CardInfo card2) {
			return card2.cardValue.CompareTo(card1.cardValue);
		});
			
		//Add each suit/value to a dictionary
		Dictionary<Card.CardInfo.Suit,int> suitDictionary = new Dictionary<Card.CardInfo.Suit, int>();
		Dictionary<int,int> valueDictionary = new Dictionary<int, int>();
		for(int i = 0; i < cards.Length; i ++) {
			if(suitDictionary.ContainsKey(cards[i].theSuit)) {
				suitDictionary[cards[i].theSuit] ++;
			} else {
				suitDictionary.Add(cards[i].theSuit,1);
			}
			if(valueDictionary.ContainsKey(cards[i].cardValue)) {
				valueDictionary[cards[i].cardValue] ++;
			} else {
				valueDictionary.Add(cards[i].cardValue,1);
			}
		}
			
		//Check for flush
		foreach(KeyValuePair<Card.CardInfo.Suit,int> pair in suitDictionary) {
			// Exactly five of one suit, which only a five-card hand can reach.
			if(pair.Value == 5) {
				flush = true;
			}
		}
			
		//Check for straight
		for(int i = 1; i < cards.Length; i ++) {
			if(cards[i].cardValue+1 != cards[i-1].cardValue) {
				straight = false;
			}
		}
		//Account for Ace's potential low value
		if(cards[0].cardValue == 14 && cards[1].cardValue == 5 
			   && cards[2].cardValue == 4 && cards[3].cardValue == 3 && cards[4].cardValue == 2) {
			straight = true;
			//Make the sequence in sorted order
			List<Card.CardInfo> wraparoundStraight = new List<Card.CardInfo>();
			for(int i = 1; i < cards.Length; i ++) {
				wraparoundStraight.Add(cards[i]);
			}
			wraparoundStraight.Add(cards[0]);
			cards = wraparoundStraight.ToArray();
		}
			
		//Check for multiple of any kind
		foreach(KeyValuePair<int,int> pair in valueDictionary) {
			if(pair.Value == 4) {
				fourOfAKind = pair.Key;
			} else if(pair.Value == 3) {
				threeOfAKind = pair.Key;
			} else if(pair.Value == 2) {
				// The first pair found fills slot 0, the second slot 1. Dictionary order decides
				// which, so two pair uses Max and Min below.
				pairs[(pairs[0] == -1) ? 0 : 1] = pair.Key;
			}
		}
			
		if(straight && flush) {
			//Straight flush
			return 8;
		} else if(fourOfAKind > -1) {
			//4 of a kind
			int kicker = -1;
			// Five cards allow only one card outside the four, so this finds its index.
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue != fourOfAKind) {
					kicker = i;
				}
			}
			List<Card.CardInfo> sortedFour = new List<Card.CardInfo>(5);
			for(int i = 0; i < cards.Length; i ++) {
				if(i != kicker) {
					sortedFour.Add(cards[i]);
				}
			}
			sortedFour.Add(cards[kicker]);
			cards = sortedFour.ToArray();
			return 7;
		} else if(threeOfAKind > -1 && pairs[0] > -1) {
			//Full
			List<Card.CardInfo> sortedFullHouse = new List<Card.CardInfo>(5);
			// Three of a kind first, then the pair, so comparison goes on the triple before the
			// pair.
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue == threeOfAKind) {
					sortedFullHouse.Add(cards[i]);
				}
			}
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue == pairs[0]) {
					sortedFullHouse.Add(cards[i]);
				}
			}
			cards = sortedFullHouse.ToArray();
			return 6;
		} else if(flush) {
			//Flush
			return 5;
		} else if(straight) {
			//Straight
			return 4;
		} else if(threeOfAKind > -1) {
			//3 of a kind
			List<Card.CardInfo> sortedThree = new List<Card.CardInfo>(5);
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue == threeOfAKind) {
					sortedThree.Add(cards[i]);
				}
			}
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue != threeOfAKind) {
					sortedThree.Add(cards[i]);
				}
			}
			cards = sortedThree.ToArray();
			return 3;
		} else if(pairs[1] > -1) {
			//2 pair
			int pairOne = Mathf.Max(pairs[0],pairs[1]);
			int pairTwo = Mathf.Min(pairs[0],pairs[1]);
			List<Card.CardInfo> sortedTwoPair = new List<Card.CardInfo>(5);
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue == pairOne) {
					sortedTwoPair.Add(cards[i]);
				}
			}
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue == pairTwo) {
					sortedTwoPair.Add(cards[i]);
				}
			}
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue != pairOne && cards[i].cardValue != pairTwo) {
					sortedTwoPair.Add(cards[i]);
				}
			}
			cards = sortedTwoPair.ToArray();
			return 2;
		} else if(pairs[0] > -1) {
			//1 pair
			List<Card.CardInfo> sortedOnePair = new List<Card.CardInfo>(5);
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue == pairs[0]) {
					sortedOnePair.Add(cards[i]);
				}
			}
			for(int i = 0; i < cards.Length; i ++) {
				if(cards[i].cardValue != pairs[0]) {
					sortedOnePair.Add(cards[i]);
				}
			}
			cards = sortedOnePair.ToArray();
			return 1;
		} else {
			//High card
			return 0;
		}
	}
	
	public Card.CardInfo[] GetCards() {
		return cards;
	}
	
	public int CompareTo(object obj) {
		if(obj is Hand) {
			Hand otherHand = (Hand)obj;
				
			//Check type
			int val = otherHand.GetType() - GetType();
			if(val != 0) {
				return val;
			}

			//If both hands have the same type value, check the values, because they are already sorted, this SHOULD work
			Card.CardInfo[] otherInfo = otherHand.GetCards();
			Card.CardInfo[] theirInfo = GetCards();

			// Both arrays are five long after GetType, so indices line up.
			for(int i = 0; i < theirInfo.Length; i ++) {
				if(theirInfo[i].cardValue > otherInfo[i].cardValue) {
					return -1;
				} else if(theirInfo[i].cardValue < otherInfo[i].cardValue) {
					return 1;
				}
			}
			
			//They are the same
			return 0;
		}
		// Also thrown for null.
		throw new ArgumentException("Object is not a Hand");
	}
	

	/**
	 * 
	 * Converts the cards fed in to a hand with 5 cards which was the optimal play for that person
	 * 
	 * */
	public static Hand GetBestHand(Card[] communityCards, Card[] pocketCards) {

		// The seven-card overload reads all seven slots, so community and pocket cards must total
		// seven.
		Card.CardInfo[] allCommunal = new Card.CardInfo[communityCards.Length];
		Card.CardInfo[] allPocket = new Card.CardInfo[pocketCards.Length];

		for(int i = 0; i < communityCards.Length; i ++) {
			allCommunal[i] = communityCards[i].GetCardInfo();
		}
		for(int i = 0; i < pocketCards.Length; i ++) {
			allPocket[i] = pocketCards[i].GetCardInfo();
		}

		return GetBestHand(allCommunal,allPocket);

	}

	/**
	 * 
	 * Converts the cards fed in to a hand with 5 cards which was the optimal play for that person
	 * 
	 * */
	public static Hand GetBestHand(Card.CardInfo[] communityCards, Card.CardInfo[] pocketCards) {
		
		//Combine to one 7 length array

		Card.CardInfo[] pile = new Card.CardInfo[7];

		for(int i = 0; i < communityCards.Length;i ++) {
			pile[i] = communityCards[i];
		}
		for(int i = 0; i < pocketCards.Length; i ++) {
			pile[i+communityCards.Length] = pocketCards[i];
		}


		//Find the best hand
		Hand bestHand = null;
		// C(7,5) = 21 five-card subsets.
		foreach (int[] combination in Combinations(5, 7)) {
			// A new array per subset is required. Combinations reuses one result array, and Hand
			// reorders the array it holds.
			Hand inspectionHand = new Hand(new Card.CardInfo[]{pile[combination[0]],pile[combination[1]],pile[combination[2]],pile[combination[3]],pile[combination[4]]});
			if(bestHand == null) {
				bestHand = inspectionHand;
				continue;
			}
			// Only a strictly stronger hand replaces the best, so ties keep the earlier subset.
			if(inspectionHand.CompareTo(bestHand) < 0) {
				bestHand = inspectionHand;
			}
		}

		//Return the best hand
		return bestHand;
		
	}

	/**
	 * 
	 * Converts the cards fed in to a hand with 5 cards which was the optimal play for that person
	 * 
	 * */
	public static Hand GetBestHand(Card.CardInfo[] allCards) {
		// Expects at least seven entries: community cards first, then the two pocket cards.
		Card.CardInfo[] communityCards = new Card.CardInfo[5];
		Card.CardInfo[] pocketCards = new Card.CardInfo[2];
		Array.Copy(allCards,communityCards,5);
		Array.Copy(allCards,5,pocketCards,0,2);
		return GetBestHand(communityCards,pocketCards);
	}
	
	/*
	 * 
	 * Basically what this does, is go to the bottom level combination possibility and start adding up the combinations
	 * For example, if m = 2, and n = 4,
	 * first build up 2 0, 2 1, 2 2, 2 3
	 * We continue until we can't anymore, it removes the last 2, we have 2 2 + 0 3,
	 * removes the last, 2 2 + 0 3 + 3 0,
	 * removes last, ect.
	 * 2 2 + 0 3 + 3 1,
	 * 2 2 + 0 3 + 3 2
	 * 2 2 + 0 3
	 * 2 2 + 1 3
	 * So forth and so on
	 * 
	 * */
	public static IEnumerable<int[]> Combinations(int m, int n) {
		int[] result = new int[m];
		Stack<int> stack = new Stack<int>();
		stack.Push(0);
		while (stack.Count > 0) {
			int index = stack.Count - 1;
			int value = stack.Pop();
			while (value < n) {
				result[index++] = value++;
				// The pushed value is the next candidate for this position when the search
				// backtracks to it.
				stack.Push(value);
				if (index == m) {
					yield return result;
					break;
				}
			}
		}
	}
	
}
