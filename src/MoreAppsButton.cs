/*
 * Shows the button only while the ad network reports more-apps content, and pops it away when
 * clicked. Init or EnableButton start a coroutine that requests a cache and then polls every two
 * seconds. When content exists, the coroutine bounces the button up from near-zero scale and hands
 * off to an endless throb. A click kills the throb, fades the child textures and grows the button,
 * then resets it, restarts polling and opens the more-apps screen.
 */
using System;
using System.Collections;
using ChartboostSDK;
using Holoville.HOTween;
using UnityEngine;

public class MoreAppsButton : MonoBehaviour
{
	public static MoreAppsButton instance;
	private UITexture[] theTextures;
	private Tweener theTween;
	
	private bool isAnimating = false;
	private IEnumerator theCoroutine;

	/// <summary>
	/// Starts true so OnEnable does not poll before Init runs; it is cleared once content is found,
	/// so re-enabling the object later starts a fresh check.
	/// </summary>
	private bool checking = true;

	public AudioClip BubblePop;
	[Range(0,1)]
	public float BubblePopVolume = 1f;

	void Awake()
	{
		instance = this;
		theTextures = GetComponentsInChildren<UITexture>();
	}

	public void Init () 
	{
		transform.localScale = new Vector3(.0001f,.0001f,.0001f);
		theCoroutine = CheckForMoreApps();
		if (AdManager.Instance.isAdsEnabled()) {
			StartCoroutine(theCoroutine);
		}
	}

	void OnEnable()
	{
		if(!checking)
		{
			theCoroutine = CheckForMoreApps();
			StartCoroutine(theCoroutine);
		}
	}
	public void EnableButton()
	{
		if(gameObject.activeInHierarchy)
		{
			// StopCoroutine needs the same enumerator that was started, which is why every start
			// stores it in theCoroutine.
			StopCoroutine(theCoroutine);
			theCoroutine = CheckForMoreApps();
			StartCoroutine(theCoroutine);
		}
	}
	public void DisableButton()
	{
		transform.localScale = new Vector3(.0001f,.0001f,.0001f);
		StopCoroutine(theCoroutine);
		if(theTween != null)
		{
			theTween.Kill();
		}
	}


	IEnumerator CheckForMoreApps () {
		checking = true;
		ChartboostAd.instance.CacheMoreApps(CBLocation.Default);
		yield return new WaitForSeconds(.2f);
		while(checking)
		{
			if(Chartboost.hasMoreApps(CBLocation.Default))
			{
				theTween = HOTween.To(transform,2,new TweenParms().Prop("localScale", new Vector3(1,1,1)).Ease(EaseType.EaseOutBounce).OnComplete(ThrobTween));

				checking = false;
			}
			else
			{
				yield return new WaitForSeconds(2);
			}
		}
	}

	void ThrobTween()
	{
		this.transform.localScale = new Vector3(1f,1f,1f);
		// Loops(-1) repeats forever, swinging between scale 1 and 1.2, until PopAnimation or
		// DisableButton kills theTween.
		theTween = HOTween.To(transform,2.5f,new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.EaseInOutSine).Loops(-1,LoopType.YoyoInverse));
	}

	void OnClick()
	{
		PopAnimation();
	}

	void PopAnimation()
	{
		NGUITools.PlaySound(BubblePop, BubblePopVolume);
		isAnimating = true;
		if(theTween != null)
		{
			theTween.Kill();
		}
		foreach (var item in theTextures) {
			HOTween.To(item,.1f,new TweenParms().Prop("alpha", 0));
		}
		HOTween.To(transform,.1f,new TweenParms().Prop("localScale", new Vector3(2,2,2)).OnComplete(PopFinish));
	}

	void PopFinish()
	{
		foreach (var item in theTextures) {
			item.alpha = 1;
		}
		transform.localScale = new Vector3(.0001f,.0001f,.0001f);
		theCoroutine = CheckForMoreApps();
		StartCoroutine(theCoroutine);
		AdManager.Instance.ShowMoreApps();
		isAnimating = false;
	}
}
