/*
 * Drives a game scene from text commands. Start fixes the culture, registers the scene builders,
 * loads one scene and runs a first frame. Execute then splits each line into a verb and the rest,
 * and turns it into a click, a press or release message, a key, a timed run or a screen dump. Find
 * resolves slash paths over Engine.Roots and child transforms, and Show walks the same tree and
 * prints paths in the form Find accepts, so a printed path can be typed back as a command. Execute
 * returns null once Engine.quitRequested is set, which is how Program knows to stop reading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

// The host's part: starts a scene, turns typed commands into clicks, presses, keys and frames, and prints the screen.
public static class Host
{
	public static void Start(string scene)
	{
		// Both the thread default and the current culture are set to en-US, so the game's number
		// and text formatting does not depend on the machine's settings.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Scenes.Register();
		Engine.Reset();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	// runs one command line and returns what it prints; null once the game has quit
	public static string Execute(string line)
	{
		// Splitting into at most two parts keeps any spaces inside the argument, so a path such as
		// "UI Root/Menu" stays whole.
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
			case "": return string.Empty;
			case "click": return Click(arg);
			case "press": return Notify(arg, "OnPress", true);
			case "release": return Notify(arg, "OnPress", false);
			case "key":
				KeyCode key;
				// Key names are matched ignoring case, so "escape" gives KeyCode.Escape.
				if (!Enum.TryParse(arg, true, out key)) return "unknown key " + arg + "\n";
				Engine.PressKey(key);
				Engine.Frame();
				break;
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" mean half a second whatever the current
				// culture is.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait SECONDS\n";
				Engine.Run(seconds);
				break;
			case "show": return Show();
			case "quit": Application.Quit(); break;
			default: return "commands: click PATH, press PATH, release PATH, key NAME, wait SECONDS, show, quit\n";
		}
		// Quit is only seen through Engine.quitRequested after the command. Click makes the same
		// check, but press and release always return an empty string.
		return Engine.quitRequested ? null : string.Empty;
	}

	public static string Click(string path)
	{
		GameObject go = Find(path);
		if (go == null) return "no object " + path + "\n";
		// The mouse goes down at the object's world position, then OnClick is sent to that object
		// by name through UICamera.Notify, and one frame runs.
		Engine.MouseDown(go.transform.position);
		UICamera.Notify(go, "OnClick", null);
		Engine.Frame();
		return Engine.quitRequested ? null : string.Empty;
	}

	static string Notify(string path, string message, bool isDown)
	{
		GameObject go = Find(path);
		if (go == null) return "no object " + path + "\n";
		UICamera.Notify(go, message, isDown);
		Engine.Frame();
		return string.Empty;
	}

	// PATH is object names joined by '/'; name[n] is the n-th (from 0) sibling of that name
	public static GameObject Find(string path)
	{
		IEnumerable<Transform> level = RootTransforms();
		Transform found = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			int index = 0, bracket = part.IndexOf('[');
			// Because bracket must be above 0 and the part must end in ']', a part starting with
			// '[' or lacking a closing ']' is taken as a plain name. A non-number inside the
			// brackets makes the whole lookup return null.
			if (bracket > 0 && part.EndsWith("]"))
			{
				name = part.Substring(0, bracket);
				if (!int.TryParse(part.Substring(bracket + 1, part.Length - bracket - 2), out index)) return null;
			}
			found = null;
			foreach (Transform t in level)
				if (t.gameObject.name == name && index-- == 0) { found = t; break; }
			if (found == null) return null;
			// Each further part searches only the children of the previous match.
			level = Children(found);
		}
		return found != null ? found.gameObject : null;
	}

	static IEnumerable<Transform> RootTransforms()
	{
		foreach (GameObject root in Engine.Roots) yield return root.transform;
	}

	static IEnumerable<Transform> Children(Transform t)
	{
		foreach (Transform child in t) yield return child;
	}

	// each visible widget, renderer, GUIText and TextMesh (not scaled down to nothing): its path and its text or sprite name
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		foreach (Transform root in RootTransforms()) Show(root, root.gameObject.name, 1f, screen);
		return screen.ToString();
	}

	static void Show(Transform t, string path, float alpha, StringBuilder screen)
	{
		GameObject go = t.gameObject;
		// An inactive object, or one whose world x scale is under 0.01, is skipped together with
		// all of its children.
		if (!go.activeInHierarchy || Mathf.Abs(t.lossyScale.x) < 0.01f) return;
		UIPanel panel = go.GetComponent<UIPanel>();
		// Alpha is multiplied down through every enabled UIPanel on the way, so a panel at alpha 0
		// hides the widgets beneath it even when their own alpha is 1.
		if (panel != null && panel.enabled) alpha *= panel.alpha;
		foreach (Component c in go.GetComponents<Component>())
		{
			string seen = null;
			UIWidget widget = c as UIWidget;
			// A widget counts only above 0.001 of combined alpha. Labels give their text, sprites
			// their sprite name, and other widgets "(texture)".
			if (widget != null && widget.enabled && alpha * widget.alpha > 0.001f)
			{
				if (widget is UILabel) seen = ((UILabel)widget).text;
				else if (widget is UISprite) seen = "(sprite " + ((UISprite)widget).spriteName + ")";
				else seen = "(texture)";
			}
			else if (c is GUIText && ((GUIText)c).enabled) seen = ((GUIText)c).text;
			else if (c is TextMesh) seen = ((TextMesh)c).text;
			else if (c is Renderer && ((Renderer)c).enabled) seen = "(mesh)";
			// Newlines become " | " so each component stays on one output line.
			if (seen != null) screen.Append(path).Append(": ").Append(seen.Replace("\n", " | ")).Append('\n');
		}
		Dictionary<string, int> seenNames = new Dictionary<string, int>();
		foreach (Transform child in t)
		{
			string name = child.gameObject.name;
			int n;
			seenNames.TryGetValue(name, out n);
			seenNames[name] = n + 1;
			// The [n] suffix appears only when the parent has more than one child of that name,
			// with n counting those already passed. Three children named Card print as Card[0],
			// Card[1] and Card[2], as Find parses them. CountNamed counts inactive children too,
			// as Find does.
			Show(child, path + "/" + name + (CountNamed(t, name) > 1 ? "[" + n + "]" : string.Empty), alpha, screen);
		}
	}

	static int CountNamed(Transform t, string name)
	{
		int count = 0;
		foreach (Transform child in t) if (child.gameObject.name == name) count++;
		return count;
	}
}
