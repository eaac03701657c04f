// Stand-in for the Unity engine (not Unity itself): the built-in components and assets as plain
// holders. Nothing is rendered or heard; cameras only map points, colliders are boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Looks along +z without rotation, perspective or orthographic.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public static Camera main { get { return All().Find(c => c.gameObject.tag == "MainCamera"); } }
		internal static List<Camera> All() { return Engine.Live<Camera>().FindAll(c => c.enabled); }
		/// <summary>For the host: the first camera whose view holds the point.</summary>
		public static Camera Seeing(Vector3 p) { return All().Find(c => c.Sees(p)); }

		Vector2 Half(float depth)
		{
			float h = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * Screen.width / Screen.height, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			Vector2 h = Half(d.z);
			return new Vector3((0.5f + d.x / (2 * h.x)) * Screen.width, (0.5f + d.y / (2 * h.y)) * Screen.height, d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half(v.z);
			return transform.position + new Vector3((v.x - 0.5f) * 2 * h.x, (v.y - 0.5f) * 2 * h.y, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, orthographic ? Vector3.forward : near - transform.position);
		}

		internal bool Sees(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return s.z > nearClipPlane && s.z < farClipPlane && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		internal bool seen;
		public Material material { get { return materials[0]; } set { materials[0] = value; } }

		internal override Component Clone()
		{
			var r = (Renderer)base.Clone();
			r.materials = materials.Select(m => new Material(m)).ToArray();
			r.seen = false;
			return r;
		}
	}

	/// <summary>Colours, textures and texture offsets by property name; a colour not set reads white.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material() { }
		public Material(Shader shader) { }
		public Material(Material source)
		{
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetColor(string property, Color color) { colors[property] = color; }
		public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
	}

	public class Texture : Object { }

	/// <summary>A named blank placeholder.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always false here. Unity reports true for a shader the device can run.
		/// </summary>
		public bool isSupported { get { return false; } }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object
	{
		public int vertexCount;
		Color[] _colors = new Color[0];
		public Color[] colors { get { return (Color[])_colors.Clone(); } set { _colors = (Color[])value.Clone(); } }
	}

	public enum AnimationBlendMode { Blend, Additive }
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	/// <summary>Held values: clips are not sampled.</summary>
	public class AnimationState
	{
		public float speed = 1, normalizedSpeed = 1, normalizedTime, weight = 1;
		public int layer;
		public AnimationBlendMode blendMode;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip]
		{
			get
			{
				if (!states.TryGetValue(clip, out AnimationState s)) states[clip] = s = new AnimationState();
				return s;
			}
		}

		public bool Play() { return true; }
		/// <summary>
		/// Nothing is animated, and the result is true even for a clip name never added. Unity
		/// returns false when the clip is missing.
		/// </summary>
		public bool Play(string clip) { return this[clip] != null; }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Linear between its keys, flat beyond them.</summary>
	public class AnimationCurve
	{
		readonly Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		/// <summary>
		/// The curve is linear between keys. Unity's curves follow each key's tangents, so values
		/// between the keys differ.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i != keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>Play makes it play for its clip length, then it stops; deactivation stops it.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool playOnAwake;
		public float clipLength = 1;
		float left;
		public bool isPlaying { get { return left > 0; } }
		/// <summary>
		/// Only a countdown of clipLength seconds: nothing is heard and no clip is needed. Unity
		/// plays the assigned clip.
		/// </summary>
		public void Play() { left = clipLength; }
		public void Stop() { left = 0; }
		internal override void Activate() { if (playOnAwake) Play(); }
		internal override void Deactivate() { Stop(); }
		internal override void Tick(float dt) { left -= dt; }
	}

	public struct Particle
	{
		public float rotation;
		internal float energy;
	}

	/// <summary>Emit() adds between minEmission and maxEmission particles; emit emits that many a second. Each lives 1 s.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission = 10, maxEmission = 10;
		public Vector3 localVelocity;
		List<Particle> list = new List<Particle>();
		float owed;

		public int particleCount { get { return list.Count; } }
		public Particle[] particles { get { return list.ToArray(); } set { list = new List<Particle>(value); } }

		public void Emit() { Add(Mathf.RoundToInt(Random.Range(minEmission, maxEmission))); }

		void Add(int count)
		{
			for (int i = 0; i < count; i++) list.Add(new Particle { energy = 1 });
		}

		internal override void Tick(float dt)
		{
			for (int i = 0; i != list.Count; i++) { Particle p = list[i]; p.energy -= dt; list[i] = p; }
			list.RemoveAll(p => p.energy <= 0);
			owed = emit ? owed + (minEmission + maxEmission) / 2 * dt : 0;
			Add((int)owed);
			owed -= (int)owed;
		}

		internal override Component Clone()
		{
			var e = (ParticleEmitter)base.Clone();
			e.list = new List<Particle>();
			return e;
		}
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector3 s = (size + other.size) * 0.5f;
			// The boxes stay axis-aligned and ignore the transform's rotation and scale. Unity's
			// box colliders follow both.
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 min = transform.position - size * 0.5f, max = transform.position + size * 0.5f;
			float near = 0, far = distance;
			for (int a = 0; a != 3; a++)
			{
				float o = ray.origin[a], d = ray.direction[a];
				if (Mathf.Abs(d) < 1e-6f)
				{
					if (o < min[a] || o > max[a]) return false;
					continue;
				}
				float t0 = (min[a] - o) / d, t1 = (max[a] - o) / d;
				near = Mathf.Max(near, Mathf.Min(t0, t1));
				far = Mathf.Min(far, Mathf.Max(t0, t1));
				if (near > far) return false;
			}
			hitInfo.distance = near;
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}
}
