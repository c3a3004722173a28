// Replacement for HOTween written for this project: tweens fields and properties on the engine stand-in's game time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}

namespace Holoville.HOTween.Plugins
{
	// The end value of a Vector3 Prop: a curve from the start value through the waypoints.
	public class PlugVector3Path
	{
		internal readonly Vector3[] waypoints;

		/// <summary>
		/// The path type is ignored and every path is curved in this stub; HOTween also offers a
		/// Linear path type.
		/// </summary>
		public PlugVector3Path(Vector3[] p_path, PathType p_type)
		{
			waypoints = (Vector3[])p_path.Clone();
		}
	}
}

namespace Holoville.HOTween
{
	/// <summary>
	/// Only these seven eases exist in this stub, while HOTween offers many more, such as the Quad,
	/// Expo and Elastic families.
	/// </summary>
	public enum EaseType { Linear, EaseOutSine, EaseInOutSine, EaseOutCubic, EaseOutQuart, EaseInOutBack, EaseOutBounce }
	public enum LoopType { Restart, Yoyo, YoyoInverse }
	public enum PathType { Curved }

	public class TweenEvent
	{
		public Tweener tween { get; private set; }
		public object[] parms { get; private set; }

		internal TweenEvent(Tweener tween, object[] parms)
		{
			this.tween = tween;
			this.parms = parms;
		}
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static Runner runner;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (runner == null)
			{
				// first use, or the engine was reset: start over with a fresh runner
				tweens.Clear();
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			Tweener t = new Tweener(p_target, p_duration, p_parms);
			tweens.Add(t);
			return t;
		}

		// Tweens added during this step (from callbacks) wait for the next one.
		static void Step(float dt)
		{
			foreach (Tweener t in tweens.ToArray())
			{
				if (t.done) continue;
				if (t.target is UnityEngine.Object o && o == null) { t.done = true; continue; }
				try { t.Step(dt); }
				catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
			}
			tweens.RemoveAll(t => t.done);
		}

		class Runner : MonoBehaviour
		{
			void Update()
			{
				if (runner == this) Step(Time.deltaTime);
			}
		}
	}

	class Callback
	{
		TweenDelegate.TweenCallback plain;
		TweenDelegate.TweenCallbackWParms withParms;
		object[] parms;

		internal Callback(TweenDelegate.TweenCallback f) { plain = f; }
		internal Callback(TweenDelegate.TweenCallbackWParms f, object[] p) { withParms = f; parms = p; }

		internal void Invoke(Tweener t)
		{
			try
			{
				if (plain != null) plain();
				else if (withParms != null) withParms(new TweenEvent(t, parms));
			}
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	public class TweenParms
	{
		internal List<(string name, object end, bool relative)> props = new List<(string, object, bool)>();
		internal EaseType ease = EaseType.EaseOutQuart;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool speedBased;
		internal Callback onStart, onUpdate, onComplete;

		public TweenParms Prop(string p_propName, object p_endVal) { return Prop(p_propName, p_endVal, false); }
		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
		{
			props.Add((p_propName, p_endVal, p_isRelative));
			return this;
		}
		public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
		public TweenParms Loops(int p_loops, LoopType p_loopType = LoopType.Restart) { loops = p_loops; loopType = p_loopType; return this; }
		public TweenParms SpeedBased(bool p_speedBased = true) { speedBased = p_speedBased; return this; }
		public TweenParms OnStart(TweenDelegate.TweenCallback f) { onStart = new Callback(f); return this; }
		public TweenParms OnUpdate(TweenDelegate.TweenCallback f) { onUpdate = new Callback(f); return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback f) { onComplete = new Callback(f); return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms f, params object[] p) { onComplete = new Callback(f, p); return this; }

		internal TweenParms Copy()
		{
			TweenParms c = (TweenParms)MemberwiseClone();
			c.props = new List<(string, object, bool)>(props);
			return c;
		}
	}

	public class Tweener
	{
		internal readonly object target;
		internal bool done;
		readonly TweenParms p;
		readonly List<PropTween> props = new List<PropTween>();
		float duration, delayLeft, elapsed;
		bool started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			p = parms.Copy();
			delayLeft = p.delay;
			foreach (var (name, end, relative) in p.props)
			{
				PropTween pt = new PropTween { member = FindMember(target.GetType(), name), end = end, relative = relative };
				// Only float, Vector2, Vector3, Color and Quaternion members are tweened in this
				// stub; HOTween also tweens members such as int, string and Rect, which here are
				// skipped with a warning.
				if (pt.member != null && PropTween.Supported(pt.MemberType)) props.Add(pt);
				else Debug.LogWarning("HOTween: " + target.GetType().Name + " has no float, Vector2, Vector3, Color or Quaternion member " + name);
			}
		}

		// Stops the tween; no callbacks follow.
		public void Kill() { done = true; }

		internal void Step(float dt)
		{
			if (delayLeft > 0f)
			{
				delayLeft -= dt;
				if (delayLeft > 1e-5f) return; // frames of game time add up with rounding errors
				dt = Math.Max(0f, -delayLeft);
				delayLeft = 0f;
			}
			if (!started)
			{
				float distance = 0f;
				foreach (PropTween pt in props) distance = Math.Max(distance, pt.Begin(target));
				started = true;
				if (p.speedBased) duration = duration > 0f ? distance / duration : 0f;
				p.onStart?.Invoke(this);
				if (done) return;
			}
			elapsed += dt;
			bool end = p.loops >= 0 && elapsed >= Math.Max(1, p.loops) * duration - 1e-5f;
			int cycle;
			float frac;
			if (duration <= 0f) { cycle = Math.Max(0, p.loops - 1); frac = 1f; }
			else if (end) { cycle = Math.Max(1, p.loops) - 1; frac = 1f; }
			else { cycle = (int)Math.Floor(elapsed / duration); frac = elapsed / duration - cycle; }
			float pos;
			if ((cycle & 1) == 0 || p.loopType == LoopType.Restart) pos = Ease(p.ease, frac);
			else if (p.loopType == LoopType.Yoyo) pos = Ease(p.ease, 1f - frac);
			else pos = 1f - Ease(p.ease, frac);
			foreach (PropTween pt in props)
			{
				try { pt.Apply(target, pos); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
			if (end) done = true;
			p.onUpdate?.Invoke(this);
			if (end) p.onComplete?.Invoke(this);
		}

		static MemberInfo FindMember(Type t, string name)
		{
			const BindingFlags bf = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (; t != null; t = t.BaseType)
			{
				PropertyInfo prop = t.GetProperty(name, bf);
				if (prop != null && prop.CanRead && prop.CanWrite) return prop;
				FieldInfo field = t.GetField(name, bf);
				if (field != null) return field;
			}
			return null;
		}

		internal static float Ease(EaseType e, float t)
		{
			switch (e)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
				case EaseType.EaseInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
				case EaseType.EaseOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
				case EaseType.EaseInOutBack:
					const float c = 1.70158f * 1.525f;
					float u = 2f * t;
					if (u < 1f) return u * u * ((c + 1f) * u - c) / 2f;
					u -= 2f;
					return (u * u * ((c + 1f) * u + c) + 2f) / 2f;
				case EaseType.EaseOutBounce:
					const float n = 7.5625f, d = 2.75f;
					if (t < 1f / d) return n * t * t;
					if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
					if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
					t -= 2.625f / d;
					return n * t * t + 0.984375f;
				default: // EaseOutQuart
					float r = 1f - t;
					return 1f - r * r * r * r;
			}
		}
	}

	// One tweened member. Values are kept as float components: float 1, Vector2 2, Vector3 3, Color 4, rotation 3 (Euler angles).
	class PropTween
	{
		internal MemberInfo member;
		internal object end;
		internal bool relative;
		Type type;
		float[] start, change;
		List<float[]> line;     // a path sampled into short straight pieces
		List<float> lengths;    // distance along the path to each sample

		internal static bool Supported(Type t)
		{
			return t == typeof(float) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion);
		}

		internal Type MemberType { get { return member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType; } }

		// Reads the start value; returns the size of the change (or the path length).
		internal float Begin(object target)
		{
			type = MemberType;
			start = ToFloats(member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target));
			if (end is PlugVector3Path path)
			{
				var pts = new List<float[]> { start };
				foreach (Vector3 w in path.waypoints) pts.Add(ToFloats(w));
				BuildLine(pts);
				return lengths[lengths.Count - 1];
			}
			float[] e = ToFloats(end);
			Array.Resize(ref e, start.Length);
			change = new float[start.Length];
			float sq = 0f;
			for (int i = 0; i < start.Length; i++)
			{
				change[i] = relative ? e[i] : e[i] - start[i];
				sq += change[i] * change[i];
			}
			return Mathf.Sqrt(sq);
		}

		internal void Apply(object target, float pos)
		{
			float[] v;
			if (line != null) v = PointOnLine(Mathf.Clamp01(pos) * lengths[lengths.Count - 1]);
			else
			{
				v = new float[start.Length];
				for (int i = 0; i < v.Length; i++) v[i] = start[i] + change[i] * pos;
			}
			object value = FromFloats(v, type);
			if (member is FieldInfo f) f.SetValue(target, value);
			else ((PropertyInfo)member).SetValue(target, value);
		}

		// Catmull-Rom through the points, ends extended by reflection, 24 samples a span.
		void BuildLine(List<float[]> pts)
		{
			line = new List<float[]> { pts[0] };
			lengths = new List<float> { 0f };
			int n = pts.Count;
			for (int s = 0; s + 1 < n; s++)
			{
				float[] p1 = pts[s], p2 = pts[s + 1];
				float[] p0 = s > 0 ? pts[s - 1] : Reflect(p1, p2);
				float[] p3 = s + 2 < n ? pts[s + 2] : Reflect(p2, p1);
				for (int k = 1; k <= 24; k++)
				{
					float u = k / 24f, u2 = u * u, u3 = u2 * u;
					float[] q = new float[3];
					for (int i = 0; i < 3; i++)
						q[i] = 0.5f * (2f * p1[i] + (p2[i] - p0[i]) * u + (2f * p0[i] - 5f * p1[i] + 4f * p2[i] - p3[i]) * u2
							+ (3f * p1[i] - p0[i] - 3f * p2[i] + p3[i]) * u3);
					float[] last = line[line.Count - 1];
					float dx = q[0] - last[0], dy = q[1] - last[1], dz = q[2] - last[2];
					line.Add(q);
					lengths.Add(lengths[lengths.Count - 1] + Mathf.Sqrt(dx * dx + dy * dy + dz * dz));
				}
			}
		}

		static float[] Reflect(float[] a, float[] b) { return new[] { 2f * a[0] - b[0], 2f * a[1] - b[1], 2f * a[2] - b[2] }; }

		float[] PointOnLine(float dist)
		{
			int i = 1;
			while (i < lengths.Count - 1 && lengths[i] < dist) i++;
			float seg = lengths[i] - lengths[i - 1];
			float k = seg > 0f ? Mathf.Clamp01((dist - lengths[i - 1]) / seg) : 1f;
			float[] a = line[i - 1], b = line[i];
			return new[] { a[0] + (b[0] - a[0]) * k, a[1] + (b[1] - a[1]) * k, a[2] + (b[2] - a[2]) * k };
		}

		static float[] ToFloats(object v)
		{
			switch (v)
			{
				case float f: return new[] { f };
				case int i: return new float[] { i };
				case Vector2 a: return new[] { a.x, a.y };
				case Vector3 a: return new[] { a.x, a.y, a.z };
				case Color c: return new[] { c.r, c.g, c.b, c.a };
				case Quaternion q: Vector3 e = q.eulerAngles; return new[] { e.x, e.y, e.z };
			}
			throw new ArgumentException("HOTween cannot tween a value of type " + (v == null ? "null" : v.GetType().Name));
		}

		static object FromFloats(float[] v, Type t)
		{
			if (t == typeof(float)) return v[0];
			if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
			if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
			if (t == typeof(Color)) return new Color(v[0], v[1], v[2], v[3]);
			if (t == typeof(Quaternion)) return Quaternion.Euler(v[0], v[1], v[2]);
			throw new ArgumentException("HOTween cannot tween a member of type " + t.Name);
		}
	}
}
