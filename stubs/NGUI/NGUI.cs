// Stand-in for the NGUI user interface kit, written for this project: widgets keep what the scripts set and draw
// nothing; UICamera delivers OnClick/OnPress messages; NGUITools plays sounds on the engine stand-in's AudioSource.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>
	/// Leaves width and height unchanged in this stub; NGUI resizes the widget to the native size
	/// of its sprite or texture.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public string text = string.Empty;
	public int fontSize = 16;
	public UIFont bitmapFont;
	public Font trueTypeFont;
	public Overflow overflowMethod;

	public Object ambigiousFont
	{
		get { return bitmapFont != null ? (Object)bitmapFont : trueTypeFont; }
		set { bitmapFont = value as UIFont; trueTypeFont = value as Font; }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// A plain field in this stub: widgets under the panel do not follow it, whereas NGUI's panel
	/// alpha scales every widget the panel draws.
	/// </summary>
	public float alpha = 1f;
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	static List<UICamera> list = new List<UICamera>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public static Camera mainCamera
	{
		get
		{
			list.RemoveAll(c => c == null);
			return list.Count > 0 ? list[0].GetComponent<Camera>() : null;
		}
	}

	// sends a message to an active object, as NGUI does for clicks and presses
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }

	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		Camera cam = UICamera.mainCamera;
		if (clip == null || cam == null || volume * AudioListener.volume < 0.01f) return null;
		AudioSource source = cam.GetComponent<AudioSource>();
		if (source == null) source = cam.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		return source;
	}
}

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}
