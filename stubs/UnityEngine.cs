// Stand-in for Unity's engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): a plain
// host that runs the game's scripts as Unity runs them, with only the members the game calls.
// Host is the host's side of it, which the example drives: the scene, the frame and the input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>
		/// Copies the object with its children and components; a public field that points inside the
		/// copied hierarchy points into the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			var copy = Copy(original, null, map);
			copy.name += "(Clone)";
			foreach (var (from, to) in map)
				if (from is Component)
					foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						var value = field.GetValue(from);
						field.SetValue(to, value != null && map.TryGetValue(value, out var inCopy) ? inCopy : value);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.yaw = original.transform.yaw;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var component in original.components)
			{
				var c = (Component)Activator.CreateInstance(component.GetType());
				c.gameObject = copy;
				copy.components.Add(c);
				map[component] = c;
			}
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (var child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public static GameObject FindWithTag(string tag) => Host.objects.Find(g => g.tag == tag && g.activeInHierarchy);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>Calls the method on every script of the object, as Unity's messages do.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				Host.Call(script, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>Children follow their parent's position and turn; the turn is about the vertical only.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal float yaw;
		public Vector3 localPosition;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		float Yaw => parent == null ? yaw : parent.Yaw + yaw;

		public Quaternion rotation
		{
			get => new Quaternion { yaw = Yaw };
			set => yaw = value.yaw - (parent == null ? 0 : parent.Yaw);
		}

		public Vector3 forward
		{
			get => new Vector3(MathF.Sin(Yaw), 0, MathF.Cos(Yaw));
			set => rotation = new Quaternion { yaw = MathF.Atan2(value.x, value.z) };
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class Collider : Component { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		public Color color;
	}

	public readonly record struct Color(float r, float g, float b, float a)
	{
		public static Color green => new Color(0, 1, 0, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play()
		{
			if (clip != null) Console.WriteLine("sound: " + clip.name);
		}

		public void Stop() { }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	/// <summary>Nothing is drawn, so the clips are not played.</summary>
	public class Animation : Behaviour
	{
		public void Play(string animation) { }
		public void CrossFade(string animation) { }
	}

	public class Texture2D : Object { }

	public class Sprite : Object { }

	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture2D image) => Host.drawn.Add((position, image.name));

		public static void Label(Rect position, string text, GUIStyle style) => Host.drawn.Add((position, "\"" + text + "\""));

		public static bool Button(Rect position, string text, GUIStyle style) => Host.click is Vector3 point && position.Contains(point);
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
	}

	/// <summary>A turn about the vertical, in radians.</summary>
	public struct Quaternion
	{
		internal float yaw;
		public static Quaternion identity => default;
	}

	public static class Physics
	{
		public static Vector3 gravity;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => Host.Step * timeScale;
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>As Unity's, it takes a minimum above the maximum and answers between the two.</summary>
		public static int Range(int min, int max) => min <= max ? random.Next(min, max) : random.Next(max + 1, min + 1);
	}

	public enum KeyCode { Escape, O, T }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
		public static bool GetMouseButton(int button) => button == 0 && Host.mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && Host.mouseUp;
	}

	public static class Application
	{
		public static string identifier;

		public static void Quit()
		{
			Console.WriteLine("quit");
			Host.quit = true;
		}

		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

		public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
	}

	public class HideInInspector : Attribute { }

	/// <summary>
	/// The host's side: the scene's objects, one frame of the player loop, the input of that frame
	/// and what OnGUI drew in it.
	/// </summary>
	public static class Host
	{
		public const float Step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<(Rect rect, string what)> drawn = new List<(Rect, string)>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouseHeld, mouseUp, quit;
		public static Vector3? click;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool loading;
		static Action scene0;

		/// <summary>Builds scene 0 from a clean state; the builder serves every later load of it.</summary>
		public static void Load(Action build)
		{
			objects.Clear();
			doomed.Clear();
			keys.Clear();
			drawn.Clear();
			mouseHeld = mouseUp = quit = loading = false;
			click = null;
			Time.timeScale = 1;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			scene0 = build;
			build();
		}

		/// <summary>Takes a prefab out of the scene, so that only its copies take part.</summary>
		public static void Prefab(GameObject root) => Remove(root);

		/// <summary>
		/// Start, Update and OnGUI, then what the host makes happen, then the destroys and a scene
		/// load. Objects made during the frame take part from the next one.
		/// </summary>
		public static void Frame(Action during = null)
		{
			var scene = objects.ToList();
			foreach (var message in new[] { "Start", "Update", "OnGUI" })
			{
				if (message == "OnGUI") drawn.Clear();
				foreach (var script in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
					// Start goes only to scripts not started yet, the others only to started ones.
					if (script.gameObject.activeInHierarchy && script.enabled && (message == "Start") != script.started)
					{
						script.started = true;
						Call(script, message);
					}
			}
			during?.Invoke();
			keys.Clear();
			mouseUp = false;
			click = null;
			doomed.ForEach(Remove);
			doomed.Clear();
			if (loading)
			{
				loading = false;
				Console.WriteLine("scene load: 0");
				objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Remove);
				scene0();
			}
		}

		static void Remove(GameObject go)
		{
			objects.Remove(go);
			foreach (var child in go.transform.children)
				Remove(child.gameObject);
		}

		/// <summary>Calls a message by name, private or not; an exception is printed and play goes on.</summary>
		internal static void Call(MonoBehaviour script, string message, object value = null)
		{
			var method = script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(script.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The game has one scene: it loads again at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => Host.loading = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float value;
	}

	public class Image : Component
	{
		public Sprite overrideSprite;
	}
}
