/*
 * Runs one seat at the poker table. It builds its own labels, ring, arrow, collider and chip
 * holder, holds the pocket cards and money, and turns blinds, calls, folds and raises into
 * PotManager updates, GameMaster notices, sounds, chip sprites and an action label. Init must run
 * first, since it creates the card list and every UI object the other methods touch. Bets build up
 * in betThisRound until NewBettingRound zeroes it. MoveChipsToPot hands the chip sprites to the
 * pots, and won chips come back through ReceiveWinningChip. NewHand clears cards, chips, the
 * all-in flag and both round counters.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class Player : MonoBehaviour {

	/// <summary>
	/// Pocket cards. ClearCards destroys their objects and swaps in a fresh list.
	/// </summary>
	protected List<Card> cards;
	protected int money;
	protected Transform theTransform;
	protected UILabel playerLabel;
	protected UILabel moneyLabel;
	protected UILabel actionLabel;
	protected UISprite playerCircle;
	protected Tweener circleColorTween;
	protected UISprite arrowIndicator;
	protected Tweener arrowTween;
	protected bool useVerticalButtons;
	/// <summary>
	/// Amount this seat has put in during the current betting round. Call and Raise work out what
	/// is still owed from it, and MoveChipsToPot uses it to split chips among pots.
	/// </summary>
	protected int betThisRound;
	/// <summary>
	/// Set when money reaches zero through a blind, call or raise, and cleared only by NewHand.
	/// </summary>
	protected bool isAllIn;
	
	public string name;
	protected Transform chipParent;
	private Color playerLabelColor;

	protected UILabel touchToView;
	/// <summary>
	/// Running total of winnings shown on the bet label while chips are paid out. NewHand resets
	/// it.
	/// </summary>
	protected int chipsReceivedThisRound;

	private UILabel betLabel;
	/// <summary>
	/// Chip sprites now in front of this seat, whether bet or won.
	/// </summary>
	private List<UISprite> chips = new List<UISprite>();

	/// <summary>
	/// Builds what every other method relies on: an empty card list, a bankroll of 10000, and child
	/// objects for the name, prompt, ring, money and action labels, turn arrow, collider and chip
	/// holder. Positions are local offsets below and above the seat centre.
	/// </summary>
	public virtual void Init(string playerName, Color nameColor, bool useVerticalControls)
	{
		name = playerName;
		playerLabelColor = nameColor;
		theTransform = this.transform;
		ClearCards();
		money = 10000;
		useVerticalButtons = useVerticalControls;
		GameObject nameObj = new GameObject("PlayerName");
		nameObj.layer = this.gameObject.layer;
		nameObj.transform.parent = this.transform;
		nameObj.transform.localPosition = new Vector3(0,-250,0);
		nameObj.transform.localRotation = Quaternion.identity;
		nameObj.transform.localScale = Vector3.one;
		playerLabel = nameObj.AddComponent<UILabel>();
		playerLabel.ambigiousFont = VisualBank.instance.trafficFont;
		playerLabel.MakePixelPerfect();
		playerLabel.text = playerName;
		playerLabel.fontSize = 40;
		playerLabel.color = nameColor;
		playerLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		playerLabel.width = 400;
		playerLabel.height = 50;
		playerLabel.depth = -1;

		StringToTranslate t = nameObj.AddComponent<StringToTranslate>();
		t.key = playerName;
		
		GameObject toView = new GameObject("TouchToView");
		toView.layer = this.gameObject.layer;
		toView.transform.parent = this.transform;
		toView.transform.localPosition = new Vector3(0,0,0);
		toView.transform.localRotation = Quaternion.identity;
		toView.transform.localScale = Vector3.one;
		touchToView = toView.AddComponent<UILabel>();
		touchToView.ambigiousFont = VisualBank.instance.trafficFont;
		touchToView.MakePixelPerfect();
		touchToView.fontSize = 60;
		touchToView.color = new Color(0,0,0,1);
		touchToView.overflowMethod = UILabel.Overflow.ShrinkContent;
		touchToView.width = 300;
		touchToView.height = 120;
		touchToView.depth = 250;
		touchToView.text = "TOUCH TO VIEW";
		t = toView.AddComponent<StringToTranslate>();
		t.key = touchToView.text;
		// The prompt starts hidden, and HumanPlayer turns it on only when several humans share the
		// device.
		touchToView.enabled = false;
		
		GameObject circle = new GameObject("PlayerCircle");
		circle.layer = this.gameObject.layer;
		circle.transform.parent = this.theTransform;
		circle.transform.localRotation = Quaternion.identity;
		circle.transform.localPosition = Vector3.zero;
		playerCircle = circle.AddComponent<UISprite>();
		playerCircle.atlas = VisualBank.instance.PokerAtlas;
		playerCircle.spriteName = "playerCircle";
		playerCircle.MakePixelPerfect();
		playerCircle.depth = -25;
		circle.transform.localScale = new Vector3(1.4f,1.4f,1);
		
		GameObject moneyLbl = new GameObject("Money");
		moneyLbl.layer = this.gameObject.layer;
		moneyLbl.transform.parent = this.transform;
		moneyLbl.transform.localPosition = new Vector3(0,-315,0);
		moneyLbl.transform.localRotation = Quaternion.identity;
		moneyLabel = moneyLbl.AddComponent<UILabel>();
		moneyLabel.ambigiousFont = VisualBank.instance.trafficFont;
		moneyLabel.MakePixelPerfect();
		moneyLabel.fontSize = 60;
		moneyLabel.color = new Color(25f/256f,75f/256f,11f/256f,0.75f);
		moneyLabel.depth = -2;
		moneyLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
		UpdateMoneyLabel();
		
		GameObject actionText = new GameObject("Action");
		actionText.layer = this.gameObject.layer;
		actionText.transform.parent = this.transform;
		actionText.transform.localPosition = new Vector3(0,-400,0);
		actionText.transform.localRotation = Quaternion.identity;
		actionLabel = actionText.AddComponent<UILabel>();
		actionLabel.ambigiousFont = VisualBank.instance.trafficFont;
		actionLabel.MakePixelPerfect();
		actionLabel.text = "CHECK";
		actionLabel.fontSize = 60;
		actionLabel.color = new Color(64f/256f,64f/256f,64f/256f,1f);
		actionLabel.depth = 0;
		actionLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		actionLabel.width = 400;
		actionLabel.height = 72;
		StringToTranslateModified actionTranslation = actionText.AddComponent<StringToTranslateModified>();
		actionTranslation.key = actionLabel.text;
		// The action label stays hidden until SetActionLabel shows it.
		actionLabel.enabled = false;
		
		GameObject arrow = new GameObject("Arrow");
		arrow.layer = this.gameObject.layer;
		arrow.transform.parent = this.transform;
		arrow.transform.localPosition = new Vector3(0,375,0);
		arrow.transform.localScale = Vector3.one;
		arrow.transform.localEulerAngles = new Vector3(0,0,180);
		arrowIndicator = arrow.AddComponent<UISprite>();
		arrowIndicator.atlas = VisualBank.instance.PokerAtlas;
		arrowIndicator.spriteName = "PlayerIndicator";
		arrowIndicator.depth = 200;
		arrowIndicator.enabled = false;
		
		// The trigger sphere, radius 190, gives the seat a press target so OnPress can fire.
		SphereCollider coll = this.gameObject.AddComponent<SphereCollider>();
		coll.isTrigger = true;
		coll.radius = 190;

		GameObject chipParentObj = new GameObject("Chips");
		chipParentObj.layer = this.gameObject.layer;
		chipParent = chipParentObj.transform;
		chipParent.parent = this.transform;
		chipParent.localScale = Vector3.one;
		chipParent.localEulerAngles = Vector3.zero;
		chipParent.localPosition = Vector3.zero;
	}
	
	public virtual void NewHand()
	{
		isAllIn = false;
		// This resets betThisRound so the new hand starts with nothing owed.
		NewBettingRound();
		ClearCards();
		ClearChips();
		chipsReceivedThisRound = 0;
	}

	public bool IsAllIn()
	{
		return isAllIn;
	}
	
	public virtual void ClearCards()
	{
		// On the first call from Init the list is still null, so only the new list is made.
		if ( cards != null && cards.Count > 0 )
		{
			for ( int i = 0; i < cards.Count; ++i )
			{
				if ( cards[i] != null && cards[i].gameObject != null )
				{
					// Each card object is destroyed before its reference is dropped, so no card
					// sprite is left in the scene.
					Object.Destroy(cards[i].gameObject);
				}
				cards[i] = null;
			}
		}
		cards = new List<Card>();
	}

	/// <summary>
	/// Also removes the bet label, so the seat shows no bet until CreateBetLabel runs again.
	/// </summary>
	public virtual void ClearChips()
	{
		if ( chips != null && chips.Count > 0 )
		{
			for ( int i = 0; i < chips.Count; ++i )
			{
				if ( chips[i] != null && chips[i].gameObject != null )
				{
					Object.Destroy(chips[i].gameObject);
				}
				chips[i] = null;
			}
		}
		chips = new List<UISprite>();
		if ( betLabel != null && betLabel.gameObject != null )
		{
			Object.Destroy(betLabel.gameObject);
			betLabel = null;
		}
	}
	
	public Transform GetTransform()
	{
		return theTransform;
	}
	
	public virtual void AddCard(Card toAdd)
	{
		// The new card gets a depth one above the highest among itself and the held cards, so it
		// draws on top. For example, held depths 3 and 5 with a new card at 2 give the new card
		// depth 6.
		int highestDepth = toAdd.GetSpriteDepth();
		for ( int i = 0; i < cards.Count; ++i )
		{
			if ( cards[i].GetSpriteDepth() > highestDepth )
			{
				highestDepth = cards[i].GetSpriteDepth();
			}
		}
		
		toAdd.SetSpriteDepth(highestDepth+1);
		cards.Add(toAdd);
	}

	public Vector3 GetNextCardPoint()
	{
		// Cards are spaced 150 apart starting at -75. With no card held the point is x = -75, and
		// with one held it is x = 75.
		return new Vector3(-75+(cards.Count*150),0,0);
	}
	
	protected virtual void HideActionLabel()
	{
		actionLabel.enabled = false;
	}
	
	public virtual int GetNumberOfCards()
	{
		return cards.Count;
	}

	public virtual Card[] GetPocketCards()
	{
		return cards.ToArray();
	}

	public virtual void UpdateMoneyLabel()
	{
		// "N0" adds group separators and drops decimals, so 10000 shows as $10,000 under an
		// English culture.
		moneyLabel.text = "$" + money.ToString("N0");
	}
	
	public int GetMoney()
	{
		return money;
	}
	
	public void SetActionLabel(string newText,Color labelColor)
	{
		// Cancelling the pending hide gives each new action the full 3 seconds on screen.
		CancelInvoke("HideActionLabel");
		StringToTranslateModified theLabel = actionLabel.gameObject.GetComponent<StringToTranslateModified>();
		theLabel.key = theLabel.GetWordFromString(newText);
		actionLabel.enabled = true;
		actionLabel.text = newText;
		actionLabel.color = labelColor;
		// Switching the object off and on reruns its components' disable and enable callbacks
		// after the key and text change.
		actionLabel.gameObject.SetActive(false);
		actionLabel.gameObject.SetActive(true);
		Invoke("HideActionLabel",3);
	}
	
	public virtual void AnimatePlayerTurn()
	{
		if ( circleColorTween != null )
		{
			circleColorTween.Kill ();
		}
		// Loops(-1, Yoyo) pulses the ring colour forever until Kill is called. Killing the old
		// tween first stops two tweens fighting over the colour.
		TweenParms color = new TweenParms().Prop("color", new Color(0f,64f/256f,1f,1)).Loops(-1,LoopType.Yoyo).Ease (EaseType.EaseInOutSine);
		circleColorTween = HOTween.To(playerCircle,0.5f,color);
		
		if ( arrowTween != null )
		{
			arrowTween.Kill ();
		}
		arrowIndicator.enabled = true;
		// The arrow is reset to y = 375 so each turn bounces between 375 and 475 from the same
		// start.
		arrowIndicator.transform.localPosition = new Vector3(0,375,0);
		TweenParms arrow = new TweenParms().Prop("localPosition",new Vector3(0,475,0)).Ease (EaseType.EaseOutSine).Loops(-1,LoopType.Yoyo);
		arrowTween = HOTween.To(arrowIndicator.transform,0.5f,arrow);	
	}
	
	public virtual void StopPlayerAnimation()
	{
		if ( circleColorTween != null )
		{
			circleColorTween.Kill ();
		}
		TweenParms color = new TweenParms().Prop("color", new Color(1f,1f,1f,1)).Ease (EaseType.Linear);
		// Fades the ring back to white over 0.25 s instead of snapping.
		circleColorTween = HOTween.To(playerCircle,0.25f,color);
		
		if ( arrowTween != null )
		{
			arrowTween.Kill ();
		}
		arrowIndicator.enabled = false;
	}
	
	
	/// <summary>
	/// Empty hook that HumanPlayer overrides to react to presses on the seat collider.
	/// </summary>
	protected virtual void OnPress(bool isDown)
	{

	}
	
	public bool UsesVerticalButtons()
	{
		return useVerticalButtons;
	}

	public void PlaceBlind(int amount)
	{
		// A blind larger than the bankroll is cut to what is left, which then makes the seat all
		// in.
		if ( amount > money )
		{
			amount = money;
		}
		betThisRound += amount;
		money -= amount;
		PotManager.instance.CallBet(amount,this);
		UpdateMoneyLabel ();
		// One to five chips are drawn from the round total. A 100 blind gives 100/500 = 0, clamped
		// to 1 chip, and 3000 gives 6, clamped to 5.
		int chipAmount = Mathf.Clamp(betThisRound/500,1,5);
		AudioPlayer.instance.PlayBetChange(this.transform.localPosition.x);
		for ( int i = 0; i < chipAmount; ++i )
		{
			// Each chip lands near local (0, 260) and starts 0.05 s after the one before it.
			CreateChip(new Vector3(Random.Range (-10f,10f),Random.Range(250f,270f),0),Random.Range (0f,360f),1,(0.05f)*i);
		}
		CreateBetLabel(new Vector3(0,350f,0),betThisRound);
		if ( money == 0 )
		{
			isAllIn = true;
		}
	}

	public int GetBetThisRoundAmount()
	{
		return betThisRound;
	}

	public virtual void BetDecision ()
	{
		AnimatePlayerTurn();
	}
	
	public virtual void Call()
	{
		int currBet = PotManager.instance.GetCurrBet();
		// The amount owed is capped at the bankroll. With currBet 400, betThisRound 100 and money
		// 250, it pays 250 and goes all in.
		int amountNeeded = currBet - betThisRound;
		if ( amountNeeded > money )
		{
			amountNeeded = money;
		}
		betThisRound += amountNeeded;
		money -= amountNeeded;
		PotManager.instance.CallBet(amountNeeded,this);
		if ( money == 0 )
		{
			isAllIn = true;
		}
		UpdateMoneyLabel();
		// Nothing owed means a check, so only the check sound plays and no chips or bet label are
		// made.
		if ( amountNeeded == 0 )
		{
			AudioPlayer.instance.PlayCheck(this.transform.localPosition.x);
		}
		if ( amountNeeded > 0 )
		{
			int chipAmount = Mathf.Clamp(amountNeeded/500,1,5);
			AudioPlayer.instance.PlayBetChange(this.transform.localPosition.x);
			for ( int i = 0; i < chipAmount; ++i )
			{
				CreateChip(new Vector3(Random.Range (-10f,10f),Random.Range(250f,270f),0),Random.Range (0f,360f),1,(0.05f)*i);
			}
			CreateBetLabel(new Vector3(0,350f,0),betThisRound);
		}
		GameMaster.instance.PlayerCalls();
		// The label reads CALL only when there is a bet and something was paid; otherwise it reads
		// CHECK.
		if ( currBet > 0 && amountNeeded > 0 )
		{
			if ( isAllIn )
			{
				SetActionLabel("CALL ALL IN",new Color(0.75f,0.75f,0.75f));
			}
			else
			{
				SetActionLabel("CALL",new Color(0.75f,0.75f,0.75f));
			}
		}
		else
		{
			SetActionLabel("CHECK",new Color(0.75f,0.75f,0.75f));
		}
		StopPlayerAnimation();
	}
	
	public virtual void Fold()
	{
		AudioPlayer.instance.PlayCardFolding(0.02f,this.transform.localPosition.x);
		// Only the cards are destroyed, so chips already bet stay in front of the seat.
		ClearCards();
		SetActionLabel("FOLD",new Color(0.75f,0.75f,0.75f));
		GameMaster.instance.PlayerFolds();
		StopPlayerAnimation();
	}
	
	public virtual void Raise (int raiseAmount)
	{
		int currBet = PotManager.instance.GetCurrBet();
		// raiseAmount is the seat's new total for the round, not the increase. With betThisRound
		// 200 and raiseAmount 800, money drops by 600 and the label reads RAISE TO: 800.
		int amountNeeded = raiseAmount - betThisRound;
		betThisRound += amountNeeded;
		money -= amountNeeded;
		PotManager.instance.RaiseBet(amountNeeded,raiseAmount,this);

		if ( money == 0 )
		{
			isAllIn = true;
		}
		UpdateMoneyLabel();

		// With no current bet the action is labelled BET; otherwise it is labelled RAISE.
		if ( currBet > 0 )
		{
			if ( isAllIn )
			{
				SetActionLabel("RAISE ALL IN",new Color(0.75f,0.75f,0.75f));
			}
			else
			{
				SetActionLabel("RAISE TO: " + betThisRound,new Color(0.75f,0.75f,0.75f));
			}
		}
		else
		{
			if ( isAllIn )
			{
				SetActionLabel("BET ALL IN",new Color(0.75f,0.75f,0.75f));
			}
			else
			{
				SetActionLabel("BET: " + betThisRound,new Color(0.75f,0.75f,0.75f));
			}
		}
		// Chips come from the increase only, from one up to five.
		int chipAmount = Mathf.Clamp(amountNeeded/500,1,5);
		AudioPlayer.instance.PlayBetChange(this.transform.localPosition.x);
		for ( int i = 0; i < chipAmount; ++i )
		{
			CreateChip(new Vector3(Random.Range (-10f,10f),Random.Range(250f,270f),0),Random.Range (0f,360f),1,(0.05f)*i);
		}
		CreateBetLabel(new Vector3(0,350f,0),betThisRound);
		GameMaster.instance.PlayerRaises(raiseAmount);
		StopPlayerAnimation();
	}
	
	public void NewBettingRound()
	{
		betThisRound = 0;
	}

	public void CollectFoldedPlayersMoney()
	{
		// Like NewBettingRound, this only zeroes betThisRound.
		betThisRound = 0;
	}
	
	public void RevealCards()
	{
		for ( int i = 0; i < cards.Count; ++i )
		{
			cards[i].FlipToFront();
		}
	}
	
	public void AddWinnings(int amount)
	{
		money += amount;
		UpdateMoneyLabel();
	}

	private void CreateChip(Vector3 spawnPoint, float spawnRotation, int travelDirection, float travelDelay)
	{
		GameObject chipObj = new GameObject("Chip");
		chipObj.layer = this.gameObject.layer;
		chipObj.transform.parent = chipParent;
		// The chip starts 1250 times travelDirection units below spawnPoint and slides up over 0.5
		// s after travelDelay.
		chipObj.transform.localPosition = spawnPoint + new Vector3(0,-1250*travelDirection,0);
		chipObj.transform.localScale = Vector3.one;
		chipObj.transform.localEulerAngles = new Vector3(0,0,spawnRotation);

		TweenParms travelToPoint = new TweenParms().Prop("localPosition",spawnPoint).Ease (EaseType.Linear).Delay (travelDelay);
		HOTween.To (chipObj.transform,0.5f,travelToPoint);

		UISprite chip = chipObj.AddComponent<UISprite>();
		chip.atlas = VisualBank.instance.PokerAtlas;
		chip.spriteName = "Chip";
		chip.MakePixelPerfect();
		// Depth starts above 100 and above every held chip, so newer chips draw on top.
		int highestDepth = 100;
		for ( int i = 0; i < chips.Count; ++i )
		{
			if ( chips[i].depth > highestDepth )
			{
				highestDepth = chips[i].depth;
			}
		}
		chip.depth = highestDepth+1;
		chips.Add (chip);
	}

	private void CreateBetLabel(Vector3 spawnPoint, int betAmount)
	{
		// The label is made once and fades in after a 0.5 s delay, the same as a chip's travel
		// time. Later calls only change the text, which "C0" formats as currency with no decimals.
		if ( betLabel == null )
		{
			GameObject labelObj = new GameObject("BetLabel");
			labelObj.layer = this.gameObject.layer;
			labelObj.transform.parent = chipParent;
			labelObj.transform.localScale = Vector3.one;
			labelObj.transform.localEulerAngles = Vector3.zero;
			betLabel = labelObj.AddComponent<UILabel>();
			betLabel.ambigiousFont = VisualBank.instance.trafficFont;
			betLabel.MakePixelPerfect();
			betLabel.fontSize = 50;
			betLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
			betLabel.text = betAmount.ToString("C0");
			labelObj.transform.localPosition = spawnPoint;
			betLabel.alpha = 0f;

			TweenParms fadeIn = new TweenParms().Prop("alpha",1f).Ease (EaseType.Linear).Delay (0.5f);
			HOTween.To (betLabel,0.125f,fadeIn);
		}
		else
		{
			betLabel.text = betAmount.ToString("C0");
		}
	}

	public void MoveChipsToPot()
	{
		if ( betLabel != null && betLabel.gameObject != null )
		{
			Object.Destroy(betLabel.gameObject);
			betLabel = null;
		}

		// Each pot this seat can win that grew since prevPotSizes counts toward a chip threshold.
		// Pots beyond prevPotSizes count as growth from zero.
		PotManager.Pot[] pots = PotManager.instance.GetPots();
		int[] prevPotSizes = PotManager.instance.GetPrevPotSizes();
		Dictionary<int,int> potIndicesAndChipThresholds = new Dictionary<int, int>();
		int chipThreshold = 0;

		for ( int i = 0; i < pots.Length; ++i )
		{
			if ( pots[i].elegiblePlayers.Contains (this) )
			{
				if ( i >= prevPotSizes.Length || pots[i].potSize > prevPotSizes[i] )
				{
					int potContribution = pots[i].potSize - (i >= prevPotSizes.Length?0:prevPotSizes[i]);
					// The seat's share is the growth split evenly among eligible players. That
					// share is turned into a slice of chips by its ratio to betThisRound, and the
					// slices add up into the thresholds.
					int playerPotContribution = potContribution / pots[i].elegiblePlayers.Count;
					chipThreshold += (int)(chips.Count * ((float)playerPotContribution / betThisRound));
					potIndicesAndChipThresholds.Add(i,chipThreshold);
				}
			}
		}

		for ( int i = 0; i < chips.Count; ++i )
		{
			// Each chip goes to the first recorded pot whose threshold is above its index. Past
			// every threshold the loop leaves the last key, and with none recorded it stays 0. For
			// example, with 5 chips, betThisRound 1000, pot 0 growing 900 over 3 players and pot 1
			// growing 1400 over 2, the thresholds are 1 and 4. Chip 0 goes to pot 0 and chips 1 to
			// 4 go to pot 1.
			int potIndex = 0;
			
			foreach ( KeyValuePair<int,int> pair in potIndicesAndChipThresholds )
			{
				potIndex = pair.Key;
				if ( i < pair.Value )
				{
					break;
				}
			}

			PotManager.instance.AddChipToPot(chips[i],potIndex);
		}
		// The sprites now belong to PotManager, so this seat only drops its references.
		chips.Clear ();
	}

	public void ReceiveWinningChip(UISprite winningChip)
	{
		// Won chips are parented under chipParent and added to chips, so ClearChips destroys them
		// with the rest.
		winningChip.transform.parent = chipParent;
		chips.Add (winningChip);
		// Each chip slides to the bet area after a random delay of up to 0.25 s, spreading out the
		// arrivals.
		TweenParms travelToPoint = new TweenParms().Prop("localPosition",new Vector3(Random.Range (-10f,10f),Random.Range (250f,270f),0)).Ease (EaseType.Linear).Delay (Random.Range (0,0.25f));
		HOTween.To (winningChip.transform,0.5f,travelToPoint);
	}

	public void CreateReceivingBetLabel(int amount)
	{
		// Winnings add up across calls, so the label shows the total received so far rather than
		// the last payment.
		chipsReceivedThisRound += amount;
		CreateBetLabel (new Vector3(0,350f,0),chipsReceivedThisRound);
	}

	public Color GetPlayerColour()
	{
		return playerLabelColor;
	}

	public void GiveReward (int amount)
	{
		money += amount;
		UpdateMoneyLabel ();
	}
}
