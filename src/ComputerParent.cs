/*
 * Shows the computer-count picker. Display slides the panel in from the right, shows only the
 * buttons that suit the chosen human count, and centres them in a row. When the slide ends, the
 * back button is shown again.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class ComputerParent : MonoBehaviour 
{
	private ComputersButton[] theButtons;
	private Vector3 restPoint;

	private void Awake()
	{
		// grab references to the button scripts
		foreach (Transform child in this.transform) {
			if (child.gameObject.name == "Buttons") {// found buttons container
				this.theButtons = new ComputersButton[child.childCount];// size array
				foreach (Transform grandChild in child) {
					// Each button child must be named by its integer index, from 0 to
					// childCount-1; int.Parse throws on any other name.
					int buttonIndex = int.Parse(grandChild.gameObject.name);
					this.theButtons[buttonIndex] = grandChild.gameObject.GetComponent<ComputersButton>();
				}
			}
		}
		// Captured once, so every Display slides back to the same spot.
		this.restPoint = this.transform.localPosition;
	}

	public void Display()
	{
		this.gameObject.SetActive(true);
		this.transform.localPosition = restPoint + new Vector3(3000, 0, 0);
		TweenParms parms = new TweenParms().Prop("localPosition", this.restPoint).Ease(EaseType.Linear).OnComplete(MoveOnComplete);
		HOTween.To(this.transform, 0.5f, parms);

		// enable only buttons that keep the table 6 players
		List<Transform> availChildren = new List<Transform>();
		for (int i = 0; i < this.theButtons.Length; i++) {
			// With no humans, indices 0 and 1 stay hidden; with one human, index 0 does. Other
			// buttons show when index < 6 - numHumans, so 2 humans shows indices 0 to 3.
			if ((i == 0 || i == 1) && MenuLayer.instance.numHumans == 0 || (i == 0 && MenuLayer.instance.numHumans == 1)) {// disable unused buttons
				this.theButtons[i].gameObject.SetActive(false);
			} else {
				this.theButtons[i].gameObject.SetActive((i < (6 - MenuLayer.instance.numHumans)));
				if (this.theButtons[i].gameObject.activeSelf) {
					availChildren.Add(this.theButtons[i].transform);
				}
			}
		}

		// Buttons sit 200 apart, centred on x=0: four give -300, -100, 100, 300, and three give
		// -200, 0, 200.
		if (availChildren.Count % 2 == 0) // if even shift by 100
		{
			for (int i = 0; i < availChildren.Count; i++) {
				availChildren[i].localPosition = new Vector3((availChildren.Count - 1) * -100 + (200 * i), 0, 0);
			}
		} else { // if odd shift by 200
			for (int i = 0; i < availChildren.Count; i++) {
				availChildren[i].localPosition = new Vector3(availChildren.Count * -100 + 100 + (200 * i), 0, 0);
			}
		}
	}

	private void MoveOnComplete()
	{
		MenuBack.instance.gameObject.SetActive(true);
	}
}
