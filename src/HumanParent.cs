/*
 * Keeps a singleton; ResetScales sets every child of the "Buttons" container back to scale 1.
 */
using UnityEngine;

public class HumanParent : MonoBehaviour 
{
	public static HumanParent instance;

	private void Awake()
	{
		instance = this;
	}

	public void ResetScales()
	{
		foreach (Transform child in this.transform) {
			if (child.gameObject.name == "Buttons") {
				foreach (Transform grandChild in child) {
					grandChild.localScale = Vector3.one;
				}
			}
		}
	}
}
