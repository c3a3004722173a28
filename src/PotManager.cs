using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class PotManager : MonoBehaviour
{
	/// <summary>
	/// One pot: its chip total and the players still able to win it.
	/// </summary>
	public class Pot
	{
		public int potSize;// total chips from all players
		public List<Player> elegiblePlayers = new List<Player>();
	}

	public static PotManager instance;

	/// <summary>
	/// Blind amount per hand. NewHand copies it into currBet, and IncreaseMinBet raises it by 200.
	/// </summary>
	private int minBet = 200;// to be placed by the small and big blind
	private int currRaise;// the amount that a player must raise
	private int currBet = 200;// the currently placed bet for the hand

	private Transform chipParent;

	private List<Pot> thePots = new List<Pot>();
	private List<int> prevPotSizes = new List<int>();

	private List<List<UISprite>> potChips = new List<List<UISprite>>();

	private List<UILabel> betLabels = new List<UILabel>();

	/// <summary>
	/// Index 0 is the main pot and each side pot has its own spot. More than five pots would run
	/// past these arrays.
	/// </summary>
	private Vector3[] potPlacements = new Vector3[]{
		new Vector3(0, -100, 0),// main pot
		new Vector3(-250, -50, 0),// 1st side pot
		new Vector3(250, -50, 0),// 2nd side pot
		new Vector3(-500, 0, 0),// 3rd side pot
		new Vector3(500, 0, 0),// 4th side pot
	};

	private Vector3[] potLabelOffsets = new Vector3[]{
		new Vector3(0, 100, 0),// main pot
		new Vector3(0, -100, 0),// 1st side pot
		new Vector3(0, -100, 0),// 2nd side pot
		new Vector3(0, 100, 0),// 3rd side pot
		new Vector3(0, 100, 0),// 4th side pot
	};

	private void Awake()
	{
		instance = this;// set static instance reference

		GameObject chipParentGO = new GameObject("ChipParent");// create a gameobject to hold chipsprites so parenting changes are easier
		chipParentGO.layer = this.gameObject.layer; 
		this.chipParent = chipParentGO.transform;
		this.chipParent.parent = this.transform;
		this.chipParent.localPosition = Vector3.zero;
		this.chipParent.localScale = Vector3.one;
		this.chipParent.localRotation = Quaternion.identity;// parent this gameobject under the potmanager for management
	}

	public void NewHand()
	{
		currBet = minBet;
		currRaise = 0;

		thePots.Clear();// clear the pots
		prevPotSizes.Clear();
		prevPotSizes.Add(0);// there should always be a main pot
	}

	public int GetMinBet()
	{
		return minBet;
	}

	public void IncreaseMinBet()
	{
		minBet += 200;
	}

	public void CallBet(int amount, Player bettingPlayer)// add to the current hand's betting amount
	{

	}

	public void RaiseBet(int amountToAdd, int newTotal, Player bettingPlayer)// increase the currBet by the player amount and calculate new raise amount
	{
		// The raise is measured against the old bet: a bet of 200 raised to 600 makes currRaise
		// 400.
		currRaise = newTotal - currBet;
		currBet = newTotal;
	}

	public void SetRaise(int newRaiseValue)
	{
		currRaise = newRaiseValue;
	}

	public int GetCurrBet()// get the amount a player has to to pay to call raise, currently
	{
		return currBet;
	}

	public int GetCurrRaise()
	{
		return currRaise;
	}

	public void NextBettingRound()
	{
		// Each betting round starts with nothing to call.
		currBet = 0;
		currRaise = 0;
	}

	public Pot[] GetPots()
	{
		return thePots.ToArray();
	}

	public void AddChipToPot(UISprite chipSprite, int potIndex)
	{
		// Lists are added to potChips only in RoundOverCalculatePots, so potIndex must already
		// exist there.
		potChips[potIndex].Add(chipSprite);// add this chip to the pot's chip spritelist
		chipSprite.transform.parent = this.chipParent;// switch to the primary chip parent under potmanager

		// Each chip is scattered up to 25 units around the pot spot and delayed up to 0.25 s, so
		// the chips do not land as one stack.
		Vector3 randOffset = new Vector3(Random.Range(-25f, 25f), Random.Range(-25f, 25f), 0);
		TweenParms parms = new TweenParms().Prop("localPosition", this.potPlacements[potIndex] + randOffset).Ease(EaseType.Linear).Delay(Random.Range(0f, 0.25f));
		HOTween.To(chipSprite.transform, 0.5f, parms);// fly the chip to the pot
	}

	public int[] GetPrevPotSizes()
	{
		return prevPotSizes.ToArray();
	}

	public void RoundOverCalculatePots()// calculate chips for pots, delete folded chips, and display pot totals
	{
		// Snapshots the pot sizes before this round's bets are added.
		UpdatePrevPotValues();// set all previous pot values to the current
		Player[] bettingPlayers = GameMaster.instance.GetPlayersFinishedBetting();
		Player[] foldedPlayers = GameMaster.instance.GetFoldedPlayers();

		// remove this round's folded players from pots' elegible players list
		for (int i = 0; i < thePots.Count; i++) {

			for (int j = 0; j < foldedPlayers.Length; j++) {

				if (thePots[i].elegiblePlayers.Contains(foldedPlayers[j])) {
					thePots[i].elegiblePlayers.Remove(foldedPlayers[j]);
				}
			}
		}

		//Get elegible players for the first round of betting
		// create dictionary to store bets and list of players who bet the value
		SortedDictionary<int, List<Player>> betList = new SortedDictionary<int, List<Player>>();

		// first step over betting players and figure out how many basic betting pots we need
		// a basic bet is one that only has all betting players as elegible
		for (int i = 0; i < bettingPlayers.Length; i++) {

			// if this amount has never been bet before than add the key and create a list initialize it
			if (!betList.ContainsKey(bettingPlayers[i].GetBetThisRoundAmount())) {
				// betList is sorted by amount, so the passes below walk the bets from smallest to
				// largest.
				betList.Add(bettingPlayers[i].GetBetThisRoundAmount(), new List<Player>());
				betList [bettingPlayers [i].GetBetThisRoundAmount ()].Add (bettingPlayers [i]);
			} else {
				betList [bettingPlayers [i].GetBetThisRoundAmount ()].Add (bettingPlayers [i]);
			}
		}

		// this step add higher bets to lower bets (an all in of $100 is counted as being bet by someone who bet $200).
		foreach (KeyValuePair<int, List<Player>> bets in betList) {

			for (int i = 0; i < bettingPlayers.Length; i++) {
				// if this player's bet value is greater than the current bet then it must have been 
				// an all in
				if (bettingPlayers[i].GetBetThisRoundAmount() >= bets.Key && !bets.Value.Contains(bettingPlayers[i])) {
					// Afterwards each key's list holds every betting player who put in at least
					// that amount. For example, bets 100, 200, 200 give key 100 three players and
					// key 200 two.
					bets.Value.Add(bettingPlayers[i]);
				}
			}
		}
		// add a pot for each distinct bet that is greater than zero;
		int lastBet = 0;

		// fist pass creates the side pots and accounts for any people that are all in
		foreach (KeyValuePair<int, List<Player>> bet in betList) {

			// don't create pots with $0 bets
			if (bet.Key > 0) {

				bool existingPot = false;
				// search for an existing pot
				for (int i = 0; i < thePots.Count; i++) {
					// Pots match by player set with order ignored, so a pot from an earlier round
					// keeps growing when the same players contribute again.
					if (PotManager.ScrambledEquals (thePots [i].elegiblePlayers, bet.Value)) {

						// there is an existing pot so set it and increment by the difference in lowest and current values
						// times the number of players because this pot is elegable for each player in the bet list
						thePots [i].potSize += (bet.Key - lastBet) * bet.Value.Count;
						existingPot = true;
						break;
					}
				}
				if (!existingPot) {
					// there is no existing pot so create a new one
					Pot newPot = new Pot ();
					// Each level adds only the slice above the previous key: keys 100 and 200 with
					// 3 and 2 players make 300 and 200.
					newPot.potSize = (bet.Key - lastBet) * bet.Value.Count;
					// The pot shares this list object with betList.
					newPot.elegiblePlayers = bet.Value;
					thePots.Add (newPot);
				}
			}
			lastBet = bet.Key;
		}

		//second pass over folded players collects any folded amount into pots
		for (int i = 0; i < foldedPlayers.Length; i++) {
			// A folded player's chips fill the slices from the lowest up, each capped at its slice
			// size. For example, 400 folded into slices of 300 and 200 adds 300 and then 100.
			int remainder = foldedPlayers [i].GetBetThisRoundAmount ();

			// Players who folded without betting this round add nothing.
			if (remainder == 0) {
				continue;
			}

			lastBet = 0;

			foreach (KeyValuePair<int, List<Player>> bet in betList) {

				// don't create pots with $0 bets
				if (bet.Key > 0) {

					// search for an existing pot
					for (int j = 0; j < thePots.Count; j++) {
						if (PotManager.ScrambledEquals (thePots [j].elegiblePlayers, bet.Value)) {

							// there is an existing pot so set it and increment by the difference in lowest and current values
							// times the number of players because this pot is elegable for each player in the bet list
							int potSize = (bet.Key - lastBet) * bet.Value.Count;

							// if this players remainder is less than the pot then add it to the pot and set the value to zero
							if (remainder <= potSize) {
								thePots [j].potSize += remainder;
								remainder = 0;
								// if this players remainder is greater than the pot size then add it and subtract it from the current remainder
							} else {
								thePots [j].potSize += potSize;
								remainder -= potSize;
							}

							break;
						}
					}
				}
				lastBet = bet.Key;
			}
		}

		// collect folded players money from this round
		for (int i = 0; i < foldedPlayers.Length; i++) {
			// Called only after both passes have read the folded players' round bets.
			foldedPlayers[i].CollectFoldedPlayersMoney();
		}

		// calculate the total amount in all pots
		int totalBetAmount = 0;
		for (int i = 0; i < thePots.Count; i++) {
			totalBetAmount += thePots[i].potSize;
		}

		// display pot amounts in labels
		for (int i = 0; i < thePots.Count; i++) {

			UILabel betAmountLabel = null;

			// Labels are created only for new pots and reused for existing ones, so label index
			// must match pot index.
			if (i >= this.betLabels.Count) {
				betAmountLabel = CreateBetLabel (this.potPlacements[i] + this.potLabelOffsets[i]);
				betAmountLabel.alpha = 0;
				TweenParms parms = new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear).Delay(0.5f);
				HOTween.To(betAmountLabel, 0.25f, parms);
			} else {
				betAmountLabel = this.betLabels [i];
			}

			// "C0" formats the value as currency with no decimals in the current culture.
			betAmountLabel.text = thePots [i].potSize.ToString ("C0");
			// add list to pot chips list
			if (i >= potChips.Count) {
				potChips.Add (new List<UISprite> ());
			}
		}
	}

	private void UpdatePrevPotValues()// set all previous pot values to the current
	{
		// Side pots first seen this round get a new entry. NewHand always leaves one entry, for
		// the main pot.
		for (int i = 0; i < thePots.Count; i++) {
			if (i >= prevPotSizes.Count) {
				prevPotSizes.Add(thePots[i].potSize);// add side pots made in an earlier round
			} else {
				prevPotSizes[i] = thePots[i].potSize;// update previous pot sizes for next betting round
			}
		}
	}

	// give each pot's chips to that pot's winners
	public void GiveChips(List<List<Player>> potWinners)
	{
		// potWinners must hold a non-empty winner list for every pot that still has chips.
		for (int i = 0; i < potChips.Count; i++) {

			// give this pot to winners
			// for each winner this pot give them a chip
			int index = 0;
			while (potChips [i].Count > 0) {
				// go until the chips are all gone
				potWinners [i] [index].ReceiveWinningChip (potChips [i] [0]);
				potChips [i].RemoveAt (0);

				// if there is more than one winner then rotate the last given index so it is evenly distributed
				if (potWinners [i].Count > 1) {
					// Chips are dealt round-robin: 7 chips among 3 winners go 3, 2, 2.
					index = (index + 1) % potWinners [i].Count;
				}
			}
		}
	}

	public void HideBetLabel()
	{
		for (int i = 0; i < betLabels.Count; i++) {
			TweenParms parms = new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear);
			HOTween.To(betLabels[i], 0.5f, parms);
		}

		// Destroys the labels once the 0.5 s fade has had time to finish.
		Invoke("HideBetLabelComplete", 0.5f);
	}

	private void HideBetLabelComplete()
	{
		for (int i = 0; i < betLabels.Count; i++) {
			// Skips labels already destroyed elsewhere, which Unity's null check reports as null.
			if (betLabels[i] != null && betLabels[i].gameObject != null) {
				Destroy(betLabels[i].gameObject);
			}
		}

		betLabels.Clear();
	}

	public void LogPots()
	{
		Debug.Log("----------POT TOTALS----------");
		for (int i = 0; i < thePots.Count; i++) {
			Debug.Log(i + ") " + thePots[i].potSize);
			List<Player> currPlayerList = thePots[i].elegiblePlayers;
			for (int j = 0; j < currPlayerList.Count; j++) {
				Debug.Log("....." + currPlayerList[j].name);
			}
			Debug.Log ("__________");
		}
	}

	/// <summary>
	/// True when both hold the same items with the same counts, order ignored. An item found only
	/// in list2 returns false at once.
	/// </summary>
	public static bool ScrambledEquals<T>(IEnumerable<T> list1, IEnumerable<T> list2)
	{
		var cnt = new Dictionary<T, int>();
		foreach (T s in list1) {
			if (cnt.ContainsKey(s)) {
				cnt[s]++;
			} else {
				cnt.Add(s, 1);
			}
		}
		foreach (T s in list2) {
			if (cnt.ContainsKey(s)) {
				cnt[s]--;
			} else {
				return false;
			}
		}
		bool rVal = true;
		foreach (KeyValuePair<T, int> KVP in cnt) {
			if (KVP.Value > 0) {
				rVal = false;
			}
		}
		return rVal;
	}

	private UILabel CreateBetLabel(Vector3 startPos)
	{
		GameObject betLabelGO = new GameObject("BetLabel");
		betLabelGO.layer = this.gameObject.layer;
		betLabelGO.transform.parent = this.transform;
		betLabelGO.transform.localScale = Vector3.one;
		betLabelGO.transform.localEulerAngles = Vector3.zero;
		betLabelGO.transform.localPosition = startPos;
		UILabel returnLabel = betLabelGO.AddComponent<UILabel>();
		returnLabel.ambigiousFont = VisualBank.instance.trafficFont;
		returnLabel.MakePixelPerfect();
		returnLabel.fontSize = 50;
		returnLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
		returnLabel.text = "$0";
		this.betLabels.Add (returnLabel);
		return returnLabel;
	}
}
