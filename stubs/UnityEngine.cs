// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game's scripts in
// src/, the example host and the tests use. It holds state and runs the scripts; it draws nothing and
// plays no sound. The frame loop, scene loading and plain physics are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool Alive
		{
			get { return !destroyed; }
		}

		// As in Unity, a destroyed object tests false and equals null.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && o.Alive;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>The GameObject that o is or belongs to.</summary>
		internal static GameObject Owner(Object o)
		{
			return (o as Component)?.gameObject ?? (GameObject)o;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		public static void Destroy(Object o)
		{
			Engine.Destroy(o);
		}

		public static void DestroyObject(Object o)
		{
			Engine.Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			Owner(o).kept = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Instantiate(original);
			Transform t = Owner(copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		public string tag = "Untagged";

		public Transform transform { get; internal set; }

		// A Transform subtype among the types (RectTransform) becomes the object's transform, as in Unity.
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type transformType = Array.Find(types, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)Activator.CreateInstance(transformType);
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in types)
			{
				if (t != transformType)
				{
					Engine.Attach(this, (Component)Activator.CreateInstance(t));
				}
			}
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active != value)
			{
				active = value;
				if (value)
				{
					Engine.Awaken(this);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Engine.Attach(this, new T());
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found && c.Alive)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && c.Alive)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool Alive
		{
			get { return !destroyed && (gameObject is null || gameObject.Alive); }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored: adding a component here never adds the one it requires, unlike
		/// Unity, where AddComponent adds it too.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	// Positions are kept relative to the parent; rotation and scale are the object's own.
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position is the parent's position plus the local one, ignoring the parent's
			// rotation and scale, unlike Unity. The rotation field here is likewise the object's
			// own, not combined with its parents'.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform parent
		{
			get { return parentTransform; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public void Rotate(float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler(x, y, z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Collider : Component
	{
	}

	// Plain physics: forces become velocity and velocity position each physics step; no gravity, no collisions.
	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		internal Vector3 force;

		public void AddForce(Vector3 f)
		{
			force += f;
		}

		public void AddForce(float x, float y, float z)
		{
			force += new Vector3(x, y, z);
		}

		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
			force = Vector3.zero;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 relativeTorque;
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field that returns the assigned Material itself, unlike Unity, whose getter
		/// makes and returns a per-renderer copy.
		/// </summary>
		public Material material;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.Alive && go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)
					{
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;

		/// <summary>
		/// Only remembers the name, and no state changes follow, unlike Unity's Animator.
		/// </summary>
		public void SetTrigger(string name)
		{
			lastTrigger = name;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// A clip plays for its length in unscaled time (or loops); nothing is heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool loop;
		internal float playedFor;

		public bool isPlaying { get; internal set; }

		public void Play()
		{
			isPlaying = true;
			playedFor = 0;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		internal static float scaledTime;

		public static float deltaTime
		{
			// Always fixedDeltaTime times timeScale, unlike Unity, where deltaTime is the measured
			// time of the last frame.
			get { return fixedDeltaTime * timeScale; }
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Sign(float f)
		{
			return f >= 0 ? 1 : -1;
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The top is left out, as in Unity's int overload.
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}
	}

	public static class Debug
	{
		// The game's own log is kept quiet; errors go to standard error, as Unity's console shows them.
		public static void Log(object message)
		{
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>(StringComparer.Ordinal);

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	// Reads src/Resources as copied beside the build: a file's path without its extension names it.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string[] found = Directory.Exists(Path.GetDirectoryName(file)) ? Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*") : new string[0];
			if (found.Length == 0)
			{
				return null;
			}
			string extension = Path.GetExtension(found[0]);
			Object asset;
			if (extension == ".mat")
			{
				asset = new Material();
			}
			else if (extension == ".png")
			{
				asset = new Sprite();
			}
			else
			{
				asset = new TextAsset { text = File.ReadAllText(found[0]) };
			}
			// The name is the whole path passed in, folders included, unlike Unity, where a loaded
			// asset keeps its own name.
			asset.name = path;
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public enum KeyCode
	{
		None,
		Space,
		C,
		E,
		O,
		Q,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow
	}

	// Fed by the host through Engine: keys and the left mouse button, with Unity's plain axes.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseDown, mouseUp;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal":
					// Values jump straight to -1, 0 or 1, unlike Unity's GetAxis, which eases
					// keyboard input toward them.
					return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
				case "Vertical":
					return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
				case "Jump":
					return GetKey(KeyCode.Space) ? 1 : 0;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		public static bool GetMouseButton(int button)
		{
			// Only the left button is fed; any other button gives false here, unlike Unity.
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(index, index.ToString());
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(Array.IndexOf(Engine.scenes, name), name);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			listeners.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray())
			{
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		float fill = 1;
		public Color color = new Color(1, 1, 1);

		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp(value, 0, 1); }
		}
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class ToggleGroup : Behaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
	}

	// Turning a toggle on turns the others of its group off; each change calls onValueChanged.
	public class Toggle : Selectable
	{
		bool on;
		ToggleGroup toggleGroup;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public ToggleGroup group
		{
			get { return toggleGroup; }
			set
			{
				toggleGroup = value;
				// Setting null throws here, because value.toggles is read, unlike Unity, where
				// null takes the toggle out of its group. A toggle moved to another group also
				// stays in the old group's list.
				value.toggles.Add(this);
			}
		}

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
				{
					return;
				}
				on = value;
				if (value && toggleGroup != null)
				{
					foreach (Toggle other in toggleGroup.toggles)
					{
						if (other != this)
						{
							other.isOn = false;
						}
					}
				}
				onValueChanged.Invoke(value);
			}
		}
	}
}
