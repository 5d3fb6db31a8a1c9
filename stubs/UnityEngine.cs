// Stand-in for UnityEngine, the host the scripts in src/ are written for; Unity is not rebuilt and no
// registry serves it. It holds only the members the scripts call, doing what they rely on: objects and
// their components, PlayerPrefs kept in a text file, and picking by name in place of the renderer and
// physics. Host.cs beside it runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);

		public override string ToString()
		{
			return this == red ? "red" : this == green ? "green" : this == black ? "black" : this == white ? "white" : $"RGBA({r}, {g}, {b}, {a})";
		}
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Host.born.Add(behaviour);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			return components.Where(type.IsInstanceOfType).ToArray();
		}

		// renderer, collider and animation give the object's component of that type, adding one
		// where it has none.
		T Get<T>() where T : Component
		{
			return GetComponent<T>() ?? AddComponent<T>();
		}

		public Renderer renderer => Get<Renderer>();
		public Collider collider => Get<Collider>();
		public Animation animation => Get<Animation>();

		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.name == name);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Animation animation => gameObject.animation;

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	// No object has a parent here, so the local position is the world position.
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition { get => position; set => position = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite
	{
		public string name;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	// There are no clips: a source plays from Play until Stop.
	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AnimationState
	{
		public float time, speed = 1, normalizedTime;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;

		public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();

		public void Play()
		{
			isPlaying = true;
		}

		public void Play(string name)
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class MonoBehaviour : Component
	{
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invoke { target = this, method = methodName, due = Host.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(routine);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// One typed store, kept in a text file in the working folder, one key a line: name, type, value.
	// It is read when first used and written by Save, which the host calls when it quits.
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static Dictionary<string, object> store;

		static Dictionary<string, object> Store => store ??= Load();

		static Dictionary<string, object> Load()
		{
			var loaded = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					var part = line.Split('\t', 3);
					loaded[part[0]] = part[1] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture) : part[1] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : part[2];
				}
			return loaded;
		}

		// A missing key, or one kept under another type, reads as that type's empty value.
		static T Get<T>(string key, T none)
		{
			return Store.TryGetValue(key, out var value) && value is T typed ? typed : none;
		}

		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) => Store[key] = value;
		public static void SetFloat(string key, float value) => Store[key] = value;
		public static void SetString(string key, string value) => Store[key] = value;

		public static void DeleteAll()
		{
			store = new Dictionary<string, object>();
		}

		public static void Save()
		{
			File.WriteAllLines(path, Store.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Input
	{
		// The object the host clicked, and whether the button went down this frame.
		internal static GameObject clicked;
		internal static bool down;

		public static Vector3 mousePosition => new Vector3();

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}
	}

	public struct Ray
	{
	}

	public class Camera
	{
		public static Camera main { get; } = new Camera();

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Picking by name stands in for physics: the ray hits the clicked object's collider, and
		// misses when it has none, its collider is off or the object is inactive.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			var collider = Input.clicked?.GetComponent<Collider>();
			hit = new RaycastHit { collider = collider != null && collider.enabled && Input.clicked.activeSelf ? collider : null };
			return hit.collider != null;
		}
	}

	public static class Application
	{
		// There is no store here: the address is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// The maximum is excluded, as in Unity.
		public static int Range(int min, int max)
		{
			return min < max ? generator.Next(min, max) : min;
		}
	}
}
