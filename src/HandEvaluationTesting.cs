/*
 * Deals seven cards from the shared deck, shows five face up in a row with two face up below them,
 * and passes all of their card data to the hand evaluator.
 */
using UnityEngine;

public class HandEvaluationTesting : MonoBehaviour {
	void Start () 
	{
		// The deck is initialised before the first DealCard call.
		Deck.instance.Init ();

		Card[] fiveCards = new Card[5];
		Card[] twoCards = new Card[2];
		
		for ( int i = 0; i < fiveCards.Length; ++i )
		{
			fiveCards[i] = Deck.instance.DealCard();
			fiveCards[i].FlipToFront();
			fiveCards[i].EnableSprite();
			fiveCards[i].transform.parent = this.transform;
			// The x offset steps by 250, so the five cards sit at x = -400, -150, 100, 350 and
			// 600.
			fiveCards[i].transform.localPosition = new Vector3(-400+(250*i),0,0);
		}
		
		for ( int j = 0; j < twoCards.Length; ++j )
		{
			twoCards[j] = Deck.instance.DealCard();
			twoCards[j].FlipToFront ();
			twoCards[j].EnableSprite();
			twoCards[j].transform.parent = this.transform;
			twoCards[j].transform.localPosition = new Vector3(-200 + (250*j),-400,0);
		}
		
		Card.CardInfo[] fiveCardInfo = new Card.CardInfo[5];
		Card.CardInfo[] twoCardInfo = new Card.CardInfo[2];
		
		for ( int i = 0; i < fiveCards.Length; ++i )
		{
			fiveCardInfo[i] = fiveCards[i].GetCardInfo();
		}
		for ( int i = 0; i < twoCards.Length; ++i )
		{
			twoCardInfo[i] = twoCards[i].GetCardInfo();
		}
		Hand.GetBestHand(fiveCardInfo,twoCardInfo);
	}
}
