/*
 * Owns the 52 Card objects for a round. Init builds a fresh set and shuffles it, and DealCard then
 * removes cards from the front of the list. Only the front card's sprite is visible, face down and
 * at the highest depth, and each deal reveals the next one, so the pile looks like a single stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class Deck : MonoBehaviour 
{

	public static Deck instance;


	List<Card> deckCards;
	Transform theTransform;


		
	// ---------- ---------- Init ---------- ----------
	private void Awake()
	{
		// Assigned unconditionally, so the most recently awakened deck is the one others reach.
		instance = this;
	}


	public void Init()
	{
		// Must be set before ResetDeck, which parents every new card to this transform.
		theTransform = this.transform;
		ResetDeck();
		ShuffleDeck();
	}
		

	private void StackTheDeck()
	{
		List<Card> cardsToMove = new List<Card>();
		for (int i = 0; i < deckCards.Count; i++) 
		{
			if (deckCards[i].GetCardValue() == 14) 
			{
				cardsToMove.Add(deckCards[i]);
			}
		}
		for (int i = 0; i < cardsToMove.Count; i++) 
		{
			deckCards.Remove(cardsToMove[i]);
			// Each ace is moved to index 0 in turn, so all four end on top, in reverse of the
			// order they were found.
			deckCards.Insert(0, cardsToMove[i]);
		}
	}
























	public void ResetDeck()
	{

		if (deckCards != null) 
		{
			for (int i = 0; i < deckCards.Count; i++) 
			{
				if (deckCards[i] != null && deckCards[i].gameObject != null)
				{
					// Destroys the previous cards' GameObjects before a new set is built, so
					// repeated resets do not leave old cards in the scene.
					Destroy(deckCards[i].gameObject);
				}
				deckCards[i] = null;
			}
			deckCards.Clear();
		}

		deckCards = new List<Card>(52);

		for (int s = 0; s < System.Enum.GetValues(typeof(Card.CardInfo.Suit)).Length; s++) 
		{
			for (int v = 2; v <= 14; v++) 
			{
				// Creates 4 suits × 13 values = 52 cards, with objects named like "HEART14".
				GameObject newChild = new GameObject ( ((Card.CardInfo.Suit)s).ToString() + v.ToString());
				newChild.transform.parent = theTransform;
				newChild.transform.localPosition = new Vector3(0f, 0f, 0f);
				newChild.transform.localRotation = Quaternion.identity;
				newChild.transform.localScale = Vector3.one;

				// create the card with value and suit
				Card currCard = newChild.AddComponent<Card>();
				currCard.Init(new Card.CardInfo((Card.CardInfo.Suit)s, v));
				deckCards.Add(currCard);

			}
		}


	}




























	public void PrintDeck()
	{
		for (int i = 0; i < deckCards.Count; i++) 
		{
			deckCards[i].PrintCard();
		}
	}



	public void ShuffleDeck()
	{
		List<Card> shuffledCards = new List<Card>(deckCards.Count);

		while (deckCards.Count > 0) 
		{
			// Picks uniformly from the cards not yet taken, because the integer Random.Range
			// excludes its upper bound, so every order is equally likely.
			int indexToMove = Random.Range(0, deckCards.Count);
			shuffledCards.Add(deckCards[indexToMove]);
			deckCards.RemoveAt(indexToMove);
		}

		// sort the sprites at the right depth (first listed card at the top) and face down
		for (int i = 0; i < shuffledCards.Count; i++) 
		{
			// set the card sprite depth
			shuffledCards[i].SetSpriteDepth(shuffledCards.Count - i);
			// set the card sprite face down
			shuffledCards[i].FlipToBack();
			// Only the top card stays visible; DealCard enables each next card as the one above it
			// leaves.
			if (i > 0)
			{
				shuffledCards[i].DisableSprite();
			}
		}

		deckCards = shuffledCards;

	}


	public Card DealCard()
	{
		if (deckCards.Count == 0) 
		{
			// An empty deck yields null, so callers must check the result.
			return null;
		}

		Card dealtCard = deckCards[0];
		deckCards.RemoveAt(0);

		// show next card's sprite
		if (deckCards.Count > 0) 
		{
			deckCards[0].EnableSprite();
		}

		return dealtCard;
	}


}
