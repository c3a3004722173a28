/*
 * Gives scripts the scene's poker atlas and font through a static instance.
 */
using UnityEngine;

public class VisualBank : MonoBehaviour
{
	public static VisualBank instance;

	// set in the scene
	public UIAtlas PokerAtlas;
	public Font trafficFont;

	private void Awake()
	{
		instance = this;
	}
}
