/*
 * Keeps the table panel invisible from Awake, then on SwitchToTableView fades it to full alpha
 * over half a second while starting a new game with the menu's player counts.
 */
using UnityEngine;
using Holoville.HOTween;

public class TableLayer : MonoBehaviour
{
	public static TableLayer instance;

	private UIPanel thePanel;

	private void Awake()
	{
		instance = this;
		this.thePanel = this.gameObject.GetComponent<UIPanel>();

		// the table stays hidden until the menu hands over
		this.thePanel.alpha = 0;
	}

	public void SwitchToTableView()
	{
		TweenParms parms = new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear);
		HOTween.To(this.thePanel, 0.5f, parms);

		GameMaster.instance.NewGame(MenuLayer.instance.numHumans, MenuLayer.instance.numComputers);
	}
}
