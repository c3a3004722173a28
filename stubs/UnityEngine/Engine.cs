// Stand-in for the Unity engine's player loop, written for this project: lifecycle messages, coroutines, Invoke,
// scenes, game time and input. The host (example/, tests) registers scene builders and calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame moves game time on by exactly this step, so Time.deltaTime is fixed in this
		/// stub, unlike Unity, where it is the measured length of the last frame.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static int frameCount;
		static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static bool quitRequested { get; internal set; }
		public static GameObject[] Roots { get { return roots.ToArray(); } }

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public Invocation(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		public static void RegisterScene(string sceneName, Action build)
		{
			if (!sceneNames.Contains(sceneName)) sceneNames.Add(sceneName);
			scenes[sceneName] = build;
		}

		// destroys everything, persistent objects included, and sets game time back to zero
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) DestroyObject(root);
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); keysDown.Clear();
			mouseDown = false; quitRequested = false; frameCount = 0;
			Time.time = 0f; Time.levelLoadTime = 0f; Time.deltaTime = 0f;
		}

		public static void LoadScene(string sceneName) { LoadLevel(sceneName); }

		internal static AsyncOperation LoadLevel(string sceneName)
		{
			if (!scenes.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
				return null;
			}
			foreach (GameObject root in roots.ToArray()) if (!root.keepOnLoad) DestroyObject(root);
			GameObject[] survivors = roots.ToArray();
			Time.levelLoadTime = Time.time;
			scenes[sceneName]();
			foreach (GameObject survivor in survivors)
				foreach (MonoBehaviour mb in survivor.GetComponentsInChildren<MonoBehaviour>())
					Call(mb, "OnLevelWasLoaded", sceneNames.IndexOf(sceneName), true);
			return new AsyncOperation { isDone = true, progress = 1f };
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void MouseDown(Vector3 screenPosition)
		{
			mouseDown = true;
			Input.mousePosition = screenPosition;
		}

		// one frame: game time moves on, then due Starts, Updates, Invokes and coroutines run
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;

			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (mb.live && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start", null, false);
				}
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.started) Call(mb, "Update", null, false);

			List<Invocation> due = invokes.FindAll(i => i.time <= Time.time);
			due.Sort((a, b) => a.time.CompareTo(b.time));
			foreach (Invocation invocation in due)
			{
				if (!invokes.Remove(invocation) || invocation.target.destroyed) continue;
				Call(invocation.target, invocation.method, null, false);
			}

			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.lastFrame != frameCount && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done);

			keysDown.Clear();
			mouseDown = false;
		}

		// runs frames until the given game time has passed or the game quits
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - FrameTime / 2f;
			while (Time.time < end && !quitRequested) Frame();
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is WaitForSeconds) return Time.time >= c.resumeTime - 1e-4f;
			if (c.waitFor is AsyncOperation) return ((AsyncOperation)c.waitFor).isDone;
			if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = frameCount;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			c.waitFor = c.routine.Current;
			if (c.waitFor is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)c.waitFor).seconds;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && match(c)) c.done = true;
		}

		// brings every behaviour under go in line with whether it is active and enabled
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) RefreshComponent(c);
			foreach (Transform child in go.transform) Refresh(child.gameObject);
		}

		internal static void RefreshComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			MonoBehaviour mb = b as MonoBehaviour;
			if (b.gameObject.activeInHierarchy)
			{
				if (!b.awoken)
				{
					b.awoken = true;
					if (mb != null) Call(mb, "Awake", null, false);
				}
				if (b.enabled && !b.live && b.gameObject.activeInHierarchy && !b.destroyed)
				{
					b.live = true;
					if (mb != null) Call(mb, "OnEnable", null, false);
				}
				else if (!b.enabled && b.live)
				{
					b.live = false;
					if (mb != null) Call(mb, "OnDisable", null, false);
				}
			}
			else
			{
				if (mb != null) StopCoroutines(mb, co => true);
				if (b.live)
				{
					b.live = false;
					if (mb != null) Call(mb, "OnDisable", null, false);
				}
			}
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			go.SetActive(false);
			foreach (Transform child in go.transform) DestroyObject(child.gameObject);
			foreach (Component c in go.components) Forget(c);
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null) b.enabled = false;
			Forget(c);
			c.gameObject.components.Remove(c);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Remove(mb);
			StopCoroutines(mb, co => true);
			invokes.RemoveAll(i => i.target == (object)mb);
		}

		// finds a message method by name (private ones and those of base classes too)
		internal static MethodInfo Find(Type type, string name, int parameterCount)
		{
			string key = type.FullName + ":" + name + ":" + parameterCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
					if (m.Name == name && m.GetParameters().Length == parameterCount) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// calls a message; an exception is logged and ends only this call
		internal static bool Call(MonoBehaviour target, string name, object arg, bool withArg)
		{
			MethodInfo m = withArg ? Find(target.GetType(), name, 1) : null;
			object[] args = m != null ? new object[] { arg } : null;
			if (m == null) m = Find(target.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return true;
		}
	}

	public static class Time
	{
		internal static float levelLoadTime;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public enum KeyCode
	{
		/// <summary>
		/// This stub has far fewer keys than Unity's KeyCode, and their numbers are not Unity's:
		/// here Backspace is 1, while in Unity it is 8.
		/// </summary>
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool anyKey { get { return Engine.keysDown.Count > 0 || Engine.mouseDown; } }
		/// <summary>
		/// Always zero in this stub, unlike Unity, which counts the fingers on the screen on touch
		/// devices.
		/// </summary>
		public static int touchCount { get { return 0; } }
		/// <summary>
		/// Only the left button (0) is ever down in this stub; Unity also reports the right (1) and
		/// middle (2) buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// The scene is built at once and the operation comes back already done, unlike Unity,
		/// which loads in the background over later frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadLevel(levelName); }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		/// <summary>
		/// All four log methods write to standard error in this stub, not to Unity's console or
		/// player log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}
}
