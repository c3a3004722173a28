/*
 * Awake makes each main-menu option's label or sprite fully transparent, and FadeInOptions fades
 * them to opaque with staggered delays for each option.
 */
using UnityEngine;
using Holoville.HOTween;

public class MenuButtons : MonoBehaviour 
{
	public static MenuButtons instance;

	private void Awake()
	{
		instance = this;
		foreach (Transform child in this.transform) {// for each tab
			foreach (Transform grandChild in child) {// for each GO in the tab
				UILabel bLabel = grandChild.gameObject.GetComponent<UILabel>();
				UISprite bSprite = grandChild.gameObject.GetComponent<UISprite>();
				// A child that has both a label and a sprite only has its label faded.
				if (bLabel != null) {
					bLabel.alpha = 0;
				} else if (bSprite != null) {
					bSprite.alpha = 0;
				}
			}
		}
	}

	public void FadeInOptions()
	{
		foreach (Transform child in this.transform) {
			// Play starts at 0.25s, Rules at 0.375s, Credits at 0.5s and any other tab at once;
			// each fade lasts 0.5s, so the last one ends at 1.0s.
			float startDelay = 0;
			if (child.gameObject.name == "PlayButton") {
				startDelay = 0.25f;
			} else if (child.gameObject.name == "RulesButton") {
				startDelay = 0.375f;
			} else if (child.gameObject.name == "CreditsButton") {
				startDelay = 0.5f;
			}

				foreach (Transform grandChild in child) {// for each GO in the tab
				UILabel bLabel = grandChild.gameObject.GetComponent<UILabel>();
				UISprite bSprite = grandChild.gameObject.GetComponent<UISprite>();
				if (bLabel != null) {
					bLabel.alpha = 0;
					TweenParms parms = new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear).Delay(startDelay);
					HOTween.To(bLabel, 0.5f, parms);
				} else if (bSprite != null) {
					bSprite.alpha = 0;
					TweenParms parms = new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear).Delay(startDelay);
					HOTween.To(bSprite, 0.5f, parms);
				}
			}
		}
	}
}
