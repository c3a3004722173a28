/*
 * Awake hides the popup and keeps its UIPanel. DisplayRules shows the popup and fades the panel's
 * alpha from 0 to 1 over half a second with HOTween. A click or Escape starts the fade-out only
 * once, guarded by canClick. When that fade ends, the language menu and the more-apps button come
 * back and the popup hides.
 */
using UnityEngine;
using Holoville.HOTween;

public class RulesPopup : MonoBehaviour 
{
	public static RulesPopup instance;
	private UIPanel thePanel;
	private bool canClick;
	
	private void Awake() 
	{
		instance = this;
		this.thePanel = this.gameObject.GetComponent<UIPanel>();
		this.gameObject.SetActive(false);
	}
	
	public void DisplayRules()
	{
		this.gameObject.SetActive(true);
		this.thePanel.alpha = 0;
		this.canClick = true;
		TweenParms parms = new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear);
		HOTween.To(this.thePanel, 0.5f, parms);
	}
	
	private void OnClick()
	{
		if (!this.canClick)
			return;
		
		AudioPlayer.instance.PlayMenuBack();
		this.canClick = false;
		TweenParms parms = new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear).OnComplete(FadeComplete);
		HOTween.To(this.thePanel, 0.5f, parms);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnClick();
		}
	}
	
	private void FadeComplete()
	{
		LanguageMenuControler.instance.TurnOnLanguageMenu();
		MoreAppsButton.instance.EnableButton();
		this.gameObject.SetActive(false);
	}
}
