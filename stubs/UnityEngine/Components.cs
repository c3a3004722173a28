// Stand-in for Unity's built-in components and assets (camera, physics, rendering, text, audio, attributes),
// written for this project: they keep what the scripts set and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;

		// screen and world map one to one
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10000f), Vector3.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual bool Contains(Vector3 point) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override bool Contains(Vector3 point)
		{
			Vector3 c = transform.TransformPoint(center), half = Vector3.Scale(size, transform.lossyScale) / 2f;
			// Tests only x and y, and ignores rotation for the box's extent, in this stub; Unity
			// tests the full rotated 3D box.
			return Math.Abs(point.x - c.x) <= Math.Abs(half.x) && Math.Abs(point.y - c.y) <= Math.Abs(half.y);
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override bool Contains(Vector3 point)
		{
			Vector3 c = transform.TransformPoint(center), scale = transform.lossyScale;
			// Unity scales a sphere's radius by the largest of all three scale axes; this stub
			// ignores z and tests a circle in the XY plane.
			float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
			return new Vector2(point.x - c.x, point.y - c.y).magnitude <= r;
		}
	}

	public static class Physics
	{
		// finds the collider under the ray's point in the XY plane; the frontmost (lowest z), else the last in the tree
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject root in Engine.roots.ToArray())
				foreach (Collider c in root.GetComponentsInChildren<Collider>())
					if (c.enabled && c.Contains(ray.origin) && (hitInfo.collider == null || c.transform.position.z <= hitInfo.collider.transform.position.z))
					{
						hitInfo.collider = c;
						hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, c.transform.position.z);
					}
			return hitInfo.collider != null;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
		public Color[] colors;
		public Vector3[] normals;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material theMaterial;
		public Material material
		{
			get { return theMaterial ?? (theMaterial = new Material(Shader.Find("Standard"))); }
			set { theMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a fresh shader in this stub; Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset = Vector2.zero;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : Color.white;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public int samples, channels, frequency;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		// a silent placeholder of the given length
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float panStereo;
		public bool loop;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		private bool playing;
		private float endTime;

		public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }
		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay)
		{
			playing = clip != null;
			endTime = Time.time + delay + (clip != null ? clip.length / Math.Max(Math.Abs(pitch), 0.01f) : 0f);
		}
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}
