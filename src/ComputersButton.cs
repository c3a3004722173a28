/*
 * A computer-count button. A click is ignored while the shared static canClick is false. Otherwise
 * it plays a sound, hides the back button, scales the button to 1.5 over 0.5s, waits 0.5s more,
 * then passes numComputer to MenuLayer.ComputersSelected.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ComputersButton : MonoBehaviour 
{
	public static bool canClick = true;

	public int numComputer;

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
		StartCoroutine(StartGame());
	}

	private IEnumerator StartGame()
	{
		yield return new WaitForSeconds(0.5f);
		MenuLayer.instance.ComputersSelected(numComputer);
	}
}
