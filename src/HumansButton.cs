/*
 * A human-count button that works like the computer picker, but waits 0.25s after the 1.5 scale-up
 * before calling MenuLayer.HumansSelected(numHuman). The static canClick is shared by every
 * instance and is reset by Awake or MenuLayer.BackToHumanSelect.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class HumansButton : MonoBehaviour 
{
	public static bool canClick = true;

	public int numHuman;

	private void Awake()
	{
		canClick = true;
	}

	private void OnClick()
	{
		if (!canClick)
			return;

		AudioPlayer.instance.PlayMenuSelect();
		canClick = false;
		MenuBack.instance.gameObject.SetActive(false);
		TweenParms parms = new TweenParms().Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).Ease(EaseType.Linear).OnComplete(ScaleComplete);
		HOTween.To(this.transform, 0.5f, parms);
	}

	private void ScaleComplete()
	{
		StartCoroutine(CheckComputers());
	}

	private IEnumerator CheckComputers()
	{
		yield return new WaitForSeconds(0.25f);
		MenuLayer.instance.HumansSelected(numHuman);
	}
}
