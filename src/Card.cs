/*
 * Shows one playing card as an NGUI sprite and moves it with HOTween tweens. Init must run first:
 * it stores the card's suit and value, adds a child UISprite from the poker atlas, and builds the
 * face sprite name that FlipToFront later restores. DealTo and AddToCommunity reparent the card,
 * play the dealing sound, and tween it into position after a 0.25 s delay. The delay matches the
 * delay passed to the sound. The nested CardInfo holds the suit and the value, with 11 to 14
 * meaning jack, queen, king and ace.
 */
using UnityEngine;
using Holoville.HOTween;

public class Card : MonoBehaviour 
{

	protected CardInfo cardInfo;

	protected UISprite theSprite;
	protected Transform theTransform;
	protected string spriteFileName;
	/// <summary>
	/// Sprite name swapped in by FlipToBack; the face name is kept separately in spriteFileName so
	/// flipping back to the front can restore it.
	/// </summary>
	protected string backSpriteFileName = "Back-Poker";


	// ---------- ---------- Init ---------- ----------

	public void Init(CardInfo theCardInfo)
	{
		cardInfo = theCardInfo;
		theTransform = this.transform;

		// create new GameObject
		GameObject newChild = new GameObject ("CardSrite");
		newChild.transform.parent = theTransform;
		newChild.transform.localPosition = Vector3.zero;
		newChild.transform.localRotation = Quaternion.identity;
		newChild.transform.localScale = Vector3.one;
		// add, prepare, get UISprite of child
		theSprite = newChild.AddComponent<UISprite>();
		// The atlas comes from the VisualBank singleton, so it must exist before any card is
		// initialised.
		theSprite.atlas = VisualBank.instance.PokerAtlas;
		// string concat the proper card sprite name
		spriteFileName = string.Empty;
		// suit
		if (cardInfo.theSuit == CardInfo.Suit.HEART) 
		{
			spriteFileName += "H";
		} 
		else if (cardInfo.theSuit == CardInfo.Suit.DIAMOND) 
		{
			spriteFileName += "D";
		} 
		else if (cardInfo.theSuit == CardInfo.Suit.CLUB) 
		{
			spriteFileName += "C";
		} 
		else if (cardInfo.theSuit == CardInfo.Suit.SPADE) 
		{
			spriteFileName += "S";
		}
		// value
		if (cardInfo.cardValue == 14) 
		{
			spriteFileName += "A";
		} 
		else if (cardInfo.cardValue == 13) 
		{
			spriteFileName += "K";
		} 
		else if (cardInfo.cardValue == 12) 
		{
			spriteFileName += "Q";
		} 
		else if (cardInfo.cardValue == 11) 
		{
			spriteFileName += "J";
		} 
		else 
		{
			// Values 2 to 10 are written as numbers, so the ten of hearts becomes "H10" and the
			// queen of spades becomes "SQ".
			spriteFileName += cardInfo.cardValue.ToString ();
		}

		// set sprite stuff
		theSprite.spriteName = spriteFileName;
		theSprite.MakePixelPerfect();

	}







	// ---------- ---------- Base ---------- ----------

	public virtual void PrintCard()
	{
		string valueString = cardInfo.cardValue.ToString();

		if (cardInfo.cardValue == 11) 
		{
			valueString = "Jack";
		} 
		else if (cardInfo.cardValue == 12) 
		{
			valueString = "Queen";
		}
		else if (cardInfo.cardValue == 13) 
		{
			valueString = "King";
		}
		else if (cardInfo.cardValue == 14) 
		{
			// The ace prints as "A" here, while the other face cards are spelled out in full.
			valueString = "A";
		}

		Debug.Log (cardInfo.theSuit + " > " + valueString);
	}



	public void SetSpriteDepth(int newDepth)
	{
		theSprite.depth = newDepth;
	}

	public int GetSpriteDepth()
	{
		return theSprite.depth;
	}

	public void FlipToBack()
	{
		theSprite.spriteName = backSpriteFileName;
	}


	public void FlipToFront()
	{
		theSprite.spriteName = spriteFileName;
	}






	public void DisableSprite()
	{
		theSprite.enabled = false;
	}

	public void EnableSprite()
	{
		theSprite.enabled = true;
	}




	public void DealTo(Player theRecipient)
	{
		// Reparenting first puts the later localPosition tween in the recipient's space and gives
		// the sound below the recipient's x for panning.
		theTransform.parent = theRecipient.GetTransform();

		// audio
		AudioPlayer.instance.PlayCardDealing(theTransform.parent.localPosition.x, 0.25f);

		// ready the sprite
		EnableSprite();

		// prepare tweenParms
		TweenParms tweenParms = new TweenParms().Prop("localPosition", theRecipient.GetNextCardPoint()).Prop("localEulerAngles", new Vector3(0f, 0f, Random.Range(-362.5f, -357.5f)), true).Ease(EaseType.Linear).OnComplete(DealComplete).Delay(0.25f);
		// add this card to the player's hand
		theRecipient.AddCard(this);
		// tween closer to the cards
		HOTween.To(theTransform, Random.Range(0.33f, 0.667f), tweenParms);

		// end of DealTo
	}


	private void DealComplete()
	{
	}



	public void AddToCommunity(Vector3 dealPoint)
	{
		// audio
		AudioPlayer.instance.PlayCardDealing(dealPoint.x, 0.25f);

		// deal to the community
		theTransform.parent = GameMaster.instance.transform;
		EnableSprite();
		TweenParms tweenParms = new TweenParms().Prop("localPosition", dealPoint).Ease(EaseType.Linear).OnComplete(AddedToCommunityComplete).Delay(0.25f);
		HOTween.To(theTransform, Random.Range(0.33f, 0.667f), tweenParms);
	}


	private void AddedToCommunityComplete()
	{
		// Community cards turn face up only once the tween finishes.
		FlipToFront();
	}










	public int GetCardValue()
	{
		return cardInfo.cardValue;
	}

	public CardInfo GetCardInfo()
	{
		return cardInfo;
	}

	public UISprite GetSprite()
	{
		return theSprite;
	}



	// ---------- ---------- CardInfo ---------- ----------

	public class CardInfo
	{
		public enum Suit
		{
			HEART,
			DIAMOND,
			CLUB,
			SPADE
		}

		public Suit theSuit;
		/// <summary>
		/// Runs from 2 to 14, with 14 the ace; the deck builds cards with these values and sprite
		/// naming relies on them.
		/// </summary>
		public int cardValue;

		public CardInfo(Suit suit, int value)
		{
			theSuit = suit;
			cardValue = value;
		}
	}



}
