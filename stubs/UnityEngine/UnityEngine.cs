// A plain stand-in for the Unity engine, which is the host and does not run here: only the members
// that src/ calls, each behaving as Unity's does, plus the frame loop that the engine runs (Engine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool gone; // left the scene: compares equal to null, as in Unity

		/// <summary>
		/// Only GameObjects can be destroyed here; a component fails the cast with
		/// InvalidCastException, whereas Unity's Destroy removes just that component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		/// <summary>Copies the original's whole object into the scene and returns the copy's counterpart.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			// The copy is always active here, while a Unity clone keeps the original's active
			// state. Component fields are also copied shallowly, so reference-type fields stay
			// shared with the original.
			var copy = new GameObject(source.name + "(Clone)");
			copy.components.Clear();
			foreach (var c in source.components)
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.gone, yNull = y is null || y.gone;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();

		/// <summary>Adds the component after those that its [RequireComponent] attributes name and the object lacks.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public void SendMessage(string methodName)
		{
			// Only parameterless methods are found, and a missing receiver is silently skipped,
			// whereas Unity's default SendMessage logs an error.
			foreach (var c in components.ToList()) Engine.Call(c, methodName);
		}

		public void SetActive(bool value) => active = value;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Camera : Component
	{
		/// <summary>
		/// The first active object with a Camera counts as main here, while Unity takes the enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Scene.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class AudioSource : Component
	{
		float _volume = 1;
		public float volume { get => _volume; set => _volume = Math.Clamp(value, 0, 1); }
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>Stand-in only: each one-shot it was asked to play, with its volume.</summary>
		public readonly List<(AudioClip clip, float volumeScale)> oneShots = new List<(AudioClip, float)>();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add((clip, volumeScale));
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class Texture : Object
	{
		public Texture(string name) => this.name = name;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip clip; // the default clip, played automatically
		float time;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
			this.clip ??= clip;
		}
		public AnimationState this[string name] => states.GetValueOrDefault(name);

		void Start() => time = 0;

		/// <summary>Plays the default clip once, sending each event that its time passes.</summary>
		internal void Advance(float deltaTime)
		{
			if (clip == null || time > clip.length) return;
			float end = time + deltaTime;
			foreach (var e in clip.events.ToList())
				if (e.time >= time && e.time < end) gameObject.SendMessage(e.functionName);
			time = end;
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) => events.Add(evt);
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>
	/// Stand-in only: the host's frame loop, which the real engine runs.
	/// </summary>
	public static class Engine
	{
		/// <summary>Every object in the scene, prefabs set aside with SetActive(false) among them.</summary>
		public static readonly List<GameObject> Scene = new List<GameObject>();
		internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();

		/// <summary>One frame: Start where due, FixedUpdate, Update, LateUpdate, animations, then what Destroy marked leaves.</summary>
		public static void Frame(float deltaTime)
		{
			// FixedUpdate runs exactly once per frame with the frame's own step, whereas Unity
			// runs it at a fixed interval, zero or several times a frame.
			Time.deltaTime = Time.fixedDeltaTime = deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			var components = Scene.Where(o => o.active).SelectMany(o => o.components).ToList();
			foreach (var c in components.Where(c => !c.started))
			{
				c.started = true;
				Call(c, "Start");
			}
			foreach (var step in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (var c in components) Call(c, step);
			foreach (var a in components.OfType<Animation>()) a.Advance(deltaTime);
			foreach (var o in doomed)
			{
				Scene.Remove(o);
				o.gone = true;
				o.components.ForEach(c => c.gone = true);
			}
			doomed.Clear();
		}

		/// <summary>Empties the scene, the time and PlayerPrefs.</summary>
		public static void Reset()
		{
			Scene.Clear();
			doomed.Clear();
			Time.deltaTime = Time.fixedDeltaTime = Time.timeSinceLevelLoad = 0;
			PlayerPrefs.ints.Clear();
		}

		internal static void Call(Component c, string methodName) =>
			c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
				?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
