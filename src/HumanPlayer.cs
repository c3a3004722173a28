/*
 * A human seat that keeps pocket cards private when more than one human is active. Cards stay face
 * down and show only while the active player holds a press. With a single human, cards are dealt
 * face up.
 */
using UnityEngine;

public class HumanPlayer : Player {
	
	protected override void OnPress(bool isDown)
	{
		base.OnPress (isDown);
		// Peeking works only for the active seat holding both pocket cards. A press hides the
		// prompt and shows the cards, and release restores both.
		if ( GameMaster.instance.GetActivePlayer() == this && GameMaster.instance.GetNumberOfActiveHumans() > 1 &&  cards != null && cards.Count == 2 )
		{
			for ( int i = 0; i < cards.Count; ++i )
			{
				if ( isDown == true )
				{
					touchToView.enabled = false;
					cards[i].FlipToFront();
				}
				else
				{
					touchToView.enabled = true;
					cards[i].FlipToBack();
				}
			}
		}
		else if ( GameMaster.instance.GetActivePlayer() != this && GameMaster.instance.GetNumberOfActiveHumans() > 1 && cards != null && cards.Count == 2 && isDown == false )
		{
			for ( int i = 0; i < cards.Count; ++i )
			{
				cards[i].FlipToBack();
			}
		}
	}
	
	public override void AddCard(Card toAdd)
	{
		base.AddCard(toAdd);
		if ( GameMaster.instance.GetNumberOfActiveHumans() == 1 )
		{
			toAdd.FlipToFront();
		}
	}
	
	public override void BetDecision()
	{
		base.BetDecision ();
		ControlButtons.instance.DisplayControls(useVerticalButtons,this.theTransform.localPosition.x);
	}
	
	public override void AnimatePlayerTurn ()
	{
		base.AnimatePlayerTurn ();
		if ( GameMaster.instance.GetNumberOfActiveHumans() > 1 )
		{
			touchToView.enabled = true;
		}
	}
	
	public override void StopPlayerAnimation ()
	{
		base.StopPlayerAnimation ();
		if ( GameMaster.instance.GetNumberOfActiveHumans() > 1 )
		{
			touchToView.enabled = false;
		}
	}
}
