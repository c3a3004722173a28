/*
 * Shows the human player's fold, call and raise controls next to that player at the table. Awake
 * builds five label buttons with trigger colliders under this object and wires their clicks.
 * DisplayControls must run before any click: it records the active player and works out the call
 * text and raise range from PotManager and the player's money. The + and - buttons move
 * raiseAmount within that range. Each action click goes through TakeActivePlayer, so only the
 * first action after a showing reaches the player.
 */
using UnityEngine;

public class ControlButtons : MonoBehaviour
{
	public static ControlButtons instance;

	private const float sideOffset = 450f;// how far in from the player a vertical column sits

	private GameObject foldButton;
	private GameObject callButton;
	private GameObject raiseButton;
	private GameObject raiseUpButton;
	private GameObject raiseDownButton;
	private UILabel[] labels;

	private Vector3 restPoint;
	private Player activePlayer;// the human these buttons were shown for
	private float playerX;

	private int minRaise;
	private int allIn;
	private int raiseAmount;

	private void Awake()
	{
		instance = this;
		// The position from the scene becomes the rest point; DisplayControls moves x but keeps
		// its y and z.
		this.restPoint = this.transform.localPosition;

		// hidden first, so the buttons' labels wake when the panel is first shown
		this.gameObject.SetActive(false);

		this.foldButton = CreateButton("Fold", "FOLD", 250);
		this.foldButton.AddComponent<StringToTranslate>().key = "FOLD";
		UIEventListener.Get(this.foldButton).onClick = FoldClicked;

		this.callButton = CreateButton("Call", "CHECK", 350);
		this.callButton.AddComponent<StringToTranslateModified>().key = "CHECK";
		UIEventListener.Get(this.callButton).onClick = CallClicked;

		this.raiseButton = CreateButton("Raise", "RAISE TO:", 400);
		this.raiseButton.AddComponent<StringToTranslateModified>().key = "RAISE TO:";
		UIEventListener.Get(this.raiseButton).onClick = RaiseClicked;

		this.raiseUpButton = CreateButton("RaiseUp", "+", 100);
		UIEventListener.Get(this.raiseUpButton).onClick = go => StepRaise(1);

		this.raiseDownButton = CreateButton("RaiseDown", "-", 100);
		UIEventListener.Get(this.raiseDownButton).onClick = go => StepRaise(-1);

		this.labels = new UILabel[] {
			this.foldButton.GetComponent<UILabel>(),
			this.callButton.GetComponent<UILabel>(),
			this.raiseButton.GetComponent<UILabel>(),
			this.raiseUpButton.GetComponent<UILabel>(),
			this.raiseDownButton.GetComponent<UILabel>()
		};
	}

	/// <summary>
	/// The given width sizes both the label and its trigger collider, and the height is 80 for
	/// both.
	/// </summary>
	private GameObject CreateButton(string buttonName, string text, int width)
	{
		GameObject obj = new GameObject(buttonName);
		obj.layer = this.gameObject.layer;
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		UILabel label = obj.AddComponent<UILabel>();
		label.text = text;
		label.fontSize = 60;
		label.color = new Color(1f, 1f, 1f, 1f);
		label.overflowMethod = UILabel.Overflow.ShrinkContent;
		label.width = width;
		label.height = 80;
		label.depth = 300;

		BoxCollider coll = obj.AddComponent<BoxCollider>();
		coll.isTrigger = true;
		coll.size = new Vector3(width, 80, 1);

		return obj;
	}

	public void DisplayControls(bool useVerticalButtons, float x)
	{
		this.gameObject.SetActive(true);
		this.activePlayer = GameMaster.instance.GetActivePlayer();
		this.playerX = x;

		// the table's font (VisualBank may wake after this panel)
		for (int i = 0; i < this.labels.Length; i++) {
			this.labels[i].ambigiousFont = VisualBank.instance.trafficFont;
		}

		// beside the player: a row under it, or a column in from its side
		if (useVerticalButtons) {
			// The column goes on the side toward the table's centre: a player at x = 800 gets it
			// at 350, one at -800 at -350, and one at 0 at 450.
			float side = (x > 0) ? -sideOffset : sideOffset;
			this.transform.localPosition = new Vector3(x + side, this.restPoint.y, this.restPoint.z);
			this.raiseUpButton.transform.localPosition = new Vector3(0, 240, 0);
			this.raiseButton.transform.localPosition = new Vector3(0, 140, 0);
			this.raiseDownButton.transform.localPosition = new Vector3(0, 40, 0);
			this.callButton.transform.localPosition = new Vector3(0, -80, 0);
			this.foldButton.transform.localPosition = new Vector3(0, -200, 0);
		} else {
			this.transform.localPosition = new Vector3(x, this.restPoint.y, this.restPoint.z);
			this.foldButton.transform.localPosition = new Vector3(-550, 0, 0);
			this.callButton.transform.localPosition = new Vector3(-220, 0, 0);
			this.raiseDownButton.transform.localPosition = new Vector3(60, 0, 0);
			this.raiseButton.transform.localPosition = new Vector3(340, 0, 0);
			this.raiseUpButton.transform.localPosition = new Vector3(620, 0, 0);
		}

		int currBet = PotManager.instance.GetCurrBet();
		int currRaise = PotManager.instance.GetCurrRaise();
		int minBet = PotManager.instance.GetMinBet();
		int money = this.activePlayer.GetMoney();
		int betThisRound = this.activePlayer.GetBetThisRoundAmount();

		// check or call
		int toCall = Mathf.Min(currBet - betThisRound, money);
		if (toCall <= 0) {
			SetLabel(this.callButton, "CHECK");
		} else if (toCall == money) {
			SetLabel(this.callButton, "CALL ALL IN");
		} else {
			SetLabel(this.callButton, "CALL " + toCall);
		}

		// raise, from the same base the computer players use, up to all in
		this.allIn = money + betThisRound;
		// allIn is the round total if every chip goes in. In the first example allIn is 1050, and
		// with currRaise 100 and minBet 50, minRaise is min(200 + 100, 1050) = 300.
		this.minRaise = Mathf.Min(currBet + Mathf.Max(currRaise, minBet), this.allIn);
		this.raiseAmount = this.minRaise;

		// Raising needs more than the current bet in total; otherwise all three raise buttons are
		// hidden, leaving call and fold.
		bool canRaise = this.allIn > currBet;
		this.raiseButton.SetActive(canRaise);
		this.raiseUpButton.SetActive(canRaise);
		this.raiseDownButton.SetActive(canRaise);
		if (canRaise) {
			UpdateRaiseLabel();
		}
	}

	private void SetLabel(GameObject button, string newText)
	{
		StringToTranslateModified theLabel = button.GetComponent<StringToTranslateModified>();
		// The key becomes the word part, such as "CALL" from "CALL 150". Turning the object off
		// and on reruns StringToTranslateModified.OnEnable, which keeps the amount and translates
		// the word.
		theLabel.key = theLabel.GetWordFromString(newText);
		button.GetComponent<UILabel>().text = newText;
		button.SetActive(false);
		button.SetActive(true);
	}

	private void UpdateRaiseLabel()
	{
		SetLabel(this.raiseButton, "RAISE TO: " + this.raiseAmount);
	}

	// takes the player the buttons were shown for, once, so a second click does nothing
	private Player TakeActivePlayer()
	{
		Player player = this.activePlayer;
		this.activePlayer = null;
		// activePlayer is cleared before the check, so a click while another player is active also
		// uses up this showing.
		if (player == null || player != GameMaster.instance.GetActivePlayer()) {
			return null;
		}
		return player;
	}

	private void FoldClicked(GameObject button)
	{
		Player player = TakeActivePlayer();
		if (player == null)
			return;

		AudioPlayer.instance.PlayFoldConfirm();
		player.Fold();
	}

	private void CallClicked(GameObject button)
	{
		Player player = TakeActivePlayer();
		if (player == null)
			return;

		AudioPlayer.instance.PlayCallConfirm();
		player.Call();
	}

	private void RaiseClicked(GameObject button)
	{
		Player player = TakeActivePlayer();
		if (player == null)
			return;

		AudioPlayer.instance.PlayBetConfirm();
		player.Raise(this.raiseAmount);
	}

	// moves the raise by the minimum bet, between the minimum raise and all in
	private void StepRaise(int steps)
	{
		// This also stops the buttons after an action click, since TakeActivePlayer cleared
		// activePlayer.
		if (this.activePlayer == null)
			return;

		AudioPlayer.instance.PlayBetChange(this.playerX);
		// Example: raiseAmount 300 and minBet 50 give 350 on one step up. Stepping down from 300
		// stays at 300, and stepping up near all in stops at allIn.
		this.raiseAmount = Mathf.Clamp(this.raiseAmount + steps * PotManager.instance.GetMinBet(), this.minRaise, this.allIn);
		UpdateRaiseLabel();
	}
}
