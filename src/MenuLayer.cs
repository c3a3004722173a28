/*
 * Drives the main menu flow. The title scales in and the options fade in, then Play opens the
 * human-count picker. That picker slides off to show the computer picker unless five or more
 * humans were chosen, and a final pick fades the panel out and hands over to the table view.
 * isTransitioning blocks the Play, Rules and Credits buttons while options fade in, and Escape on
 * the bare main menu quits.
 */
using UnityEngine;
using Holoville.HOTween;

public class MenuLayer : MonoBehaviour 
{
	public static MenuLayer instance;

	private Transform menuButtons;//part of the parent this script is on
	private HumanParent humans;// HumanParent instance of child gameobject 
	private ComputerParent computers;// ComputerParent instance
	public int numHumans;// number of humans playing
	public int numComputers;// number of computers playing

	private UIPanel thePanel;
	private Vector3 humanRestPoint;
	private Vector3 compRestPoint;
	private UISprite titleSprite;
	private MenuBack backButton;
	private int backFrame = -1;// frame the back button returned to the main menu

	public bool isTransitioning {get; private set;}// is the menu menu transitioning

	private void Awake()
	{
		instance = this;
		this.thePanel = this.gameObject.GetComponent<UIPanel>();

		// gather references to the buttons and child gameObjects
		foreach (Transform child in this.transform) {
			// Children are matched by exact name; Humans, Computers and BackButton must all exist,
			// or the SetActive calls at the end of Awake throw.
			if (child.gameObject.name == "Title") {
				this.titleSprite = child.gameObject.GetComponent<UISprite>();
			} else if (child.gameObject.name == "MenuOptions") {
				this.menuButtons = child;
			} else if (child.gameObject.name == "Humans") {
				this.humans = child.gameObject.GetComponent<HumanParent>();
				this.humanRestPoint = child.localPosition;
			} else if (child.gameObject.name == "Computers") {
				this.computers = child.gameObject.GetComponent<ComputerParent>();
				this.compRestPoint = child.localPosition;
			} else if (child.gameObject.name == "BackButton") {
				this.backButton = child.gameObject.GetComponent<MenuBack>();
			}
		}

		// start triasition so the buttons don't fade in
		this.isTransitioning = true;

		this.humans.gameObject.SetActive(false);
		this.computers.gameObject.SetActive(false);
		this.backButton.gameObject.SetActive(false);
	}

	public void TitleStart()
	{
		// The title starts at 1.5 scale, waits 0.5s, shrinks to 1 over 1s, then ResetMenu fades in
		// the options.
		this.titleSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		TweenParms parms = new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutCubic)
			.OnComplete(ResetMenu).Delay(0.5f);
		HOTween.To(this.titleSprite.transform, 1, parms);// fly the title in
	}

	private void OnEnable()
	{
		// Only starts the title when a SplashManager exists and is not active and enabled.
		if (SplashManager.Instance != null && !SplashManager.Instance.isActiveAndEnabled){
			this.TitleStart();
		}
		AdManager.Instance.CacheAds();
	}

	public void ResetMenu()
	{
		this.menuButtons.gameObject.SetActive(true);
		MenuButtons.instance.FadeInOptions();
		// Clicks reopen 0.8s after the fade starts, before the 1.0s stagger fully ends.
		this.Invoke("SetFalse", 0.8f);
	}

	private void SetFalse()
	{
		this.isTransitioning = false;
	}

	public void PlayClicked()
	{
		this.menuButtons.gameObject.SetActive(false);
		this.humans.gameObject.SetActive(true);
		this.backButton.gameObject.SetActive(true);
	}
	
	public void HumansSelected(int humanCount)
	{
		this.numHumans = humanCount;// record num of humans
		// Slides 3000 units left from wherever the panel is now, over 0.5s.
		TweenParms parms = new TweenParms().Prop("localPosition", this.humans.transform.localPosition + new Vector3(-3000, 0, 0)).Ease(EaseType.Linear).OnComplete(MoveHumansOffComplete);
		HOTween.To(this.humans.transform, 0.5f, parms);
	}

	private void MoveHumansOffComplete()
	{
		this.humans.gameObject.SetActive(false);// disable humans gameobject
		if (this.numHumans < 5) {// if 5 or more humans were picked no computers are required
			this.computers.Display();// display computers
		} else {
			this.StartGame();// humans is 5 or 6, start game
		}
	}
	
	public void ComputersSelected(int computerCount)
	{
		this.numComputers = computerCount;// record computer count
		this.StartGame();// start game
	}
	
	public void StartGame()
	{
		// The panel fades to 0 over 0.5s before it is disabled and swapped for the table.
		TweenParms parms = new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear).OnComplete(FadeComplete);
		HOTween.To(this.thePanel, 0.5f, parms);
	}
	
	private void FadeComplete()
	{
		instance.gameObject.SetActive(false);//disable menu
		TableLayer.instance.SwitchToTableView();// switch to table views
	}

	public void BackClicked()
	{
		// An active humans object means the human picker is showing, and an active computers
		// object means the computer picker is; with neither, nothing happens.
		if (this.humans.gameObject.activeSelf) {
			this.BackToMainMenu();
		} else if (this.computers.gameObject.activeSelf) {
			this.BackToHumanSelect();
		}
	}

	private void Update()
	{
		// backFrame is set when Back returns to the main menu, so an Escape handled by MenuBack in
		// this frame does not also quit.
		if (Input.GetKeyDown(KeyCode.Escape) && this.backFrame != Time.frameCount) {
			if (!this.humans.gameObject.activeSelf && !this.computers.gameObject.activeSelf && !RulesPopup.instance.gameObject.activeSelf && !CreditsPopup.instance.gameObject.activeSelf) {
				Application.Quit();
			}
		}
	}

	private void BackToMainMenu()
	{
		this.humans.gameObject.SetActive(false);
		this.menuButtons.gameObject.SetActive(true);
		this.backButton.gameObject.SetActive(false);
		this.backFrame = Time.frameCount;

		this.isTransitioning = true;
		MenuButtons.instance.FadeInOptions();
		this.Invoke("SetFalse", 0.8f);
	}

	private void BackToHumanSelect()
	{
		this.backButton.gameObject.SetActive(false);
		// ComputersMovedOff shows the back button again once the computers have slid off to the
		// right and been disabled.
		TweenParms parms1 = new TweenParms().Prop("localPosition", this.compRestPoint + new Vector3(3000, 0, 0)).Ease(EaseType.Linear).OnComplete(ComputersMovedOff);
		HOTween.To(this.computers.transform, 0.5f, parms1);

		this.humans.gameObject.SetActive(true);
		this.humans.transform.localPosition = this.humanRestPoint + new Vector3(-3000, 0, 0);
		TweenParms parms2 = new TweenParms().Prop("localPosition", this.humanRestPoint).Ease(EaseType.Linear);
		HOTween.To(this.humans.transform, 0.5f, parms2);

		// Undoes the 1.5 scale the chosen human button got and reopens human clicks.
		HumanParent.instance.ResetScales();
		HumansButton.canClick = true;
	}

	private void ComputersMovedOff()
	{
		this.backButton.gameObject.SetActive(true);
		this.computers.gameObject.SetActive(false);
	}
}
