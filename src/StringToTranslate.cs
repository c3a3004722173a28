using UnityEngine;

// Shows the translation of key on this object's UILabel, and again whenever the language changes.
public class StringToTranslate : MonoBehaviour
{
	public string key;

	protected UILabel theLabel;

	protected virtual void Awake()
	{
		theLabel = gameObject.GetComponent<UILabel>();
	}

	protected virtual void OnEnable()
	{
		TranslationManager.AddLabel(this);
		UpdateText();
	}

	protected virtual void OnDisable()
	{
		TranslationManager.RemoveLabel(this);
	}

	// Player.Init sets key only after AddComponent has run OnEnable, so translate once more here
	protected virtual void Start()
	{
		UpdateText();
	}

	public void UpdateText()
	{
		if (theLabel == null || string.IsNullOrEmpty(key) || TranslationManager.instance == null) {
			return;
		}
		theLabel.text = TranslatedText();
	}

	protected virtual string TranslatedText()
	{
		return TranslationManager.instance.Translate(key);
	}
}
