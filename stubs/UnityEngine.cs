// Stand-in for the Unity engine, which cannot run here: only the members that src/ calls, in the
// namespaces it names, plus Host, the host's part (the build list, scene loads and the frame).
// Nothing is rendered, simulated or played; each type says what it does instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
	}

	public record struct Color(float r, float g, float b, float a);

	public record struct Color32(byte r, byte g, byte b, byte a)
	{
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public record struct Keyframe(float time, float value);

	public enum KeyCode { Escape, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0 }

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);

		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		public static bool anyKey => held.Count > 0;

		// Horizontal is Right minus Left arrow held, Vertical Up minus Down.
		public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

		static float Axis(KeyCode plus, KeyCode minus) => (held.Contains(plus) ? 1f : 0f) - (held.Contains(minus) ? 1f : 0f);

		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	// The prefs are one file in the data folder.
	public static class PlayerPrefs
	{
		public static void DeleteAll() => File.Delete(Application.dataPath + "/PlayerPrefs.txt");
	}

	public static class Application
	{
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

		// There is no renderer: the screenshot is a blank 1x1 PNG.
		public static void CaptureScreenshot(string filename, int superSize) => File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
	}

	// Linear between its keys, held flat beyond them.
	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

		public float Evaluate(float time)
		{
			int i = Array.FindIndex(keys, k => k.time >= time);
			if (i < 1)
			{
				return keys[i < 0 ? keys.Length - 1 : 0].value;
			}
			Keyframe a = keys[i - 1], b = keys[i];
			return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
		}
	}

	public class Object
	{
		public string name;

		public static void Destroy(Object obj) => Host.Objects.Remove((GameObject)obj);

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.Objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public GameObject gameObject => this;

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Host.Send(component, "Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1f, 1f, 1f), eulerAngles;

		public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);

		public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
		public bool enabled = true;

		public bool isVisible => gameObject.activeSelf && enabled;
	}

	// Nothing is simulated: a force only changes the velocity.
	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		public Vector2 velocity;

		public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
	}

	// Clips are scene art and not here: one plays until Stop() or for one second.
	public class Animation : Component
	{
		string clip;
		float end;

		public bool isPlaying => Host.time < end;

		public bool IsPlaying(string name) => isPlaying && clip == name;

		public void Play(string animation)
		{
			clip = animation;
			end = Host.time + 1f;
		}

		public void Stop() => end = 0f;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	// There is no sound device: a sound is logged.
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("Sound " + clip.name + " at " + volumeScale);
	}

	// Orthographic: the view is 2 * orthographicSize high and aspect times that wide.
	public class Camera : Component
	{
		public float orthographicSize = 5f, aspect = 16f / 9f, nearClipPlane = 0.3f;

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (position.y - 0.5f) * 2f * orthographicSize, p.z + position.z);
		}
	}

	// There is no renderer: the spheres of the last frame are kept for the host to read.
	public static class Gizmos
	{
		public static readonly List<(Vector3 center, float radius)> Spheres = new List<(Vector3 center, float radius)>();

		public static void DrawSphere(Vector3 center, float radius) => Spheres.Add((center, radius));
	}

	// A box of size around its transform's position.
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1f, 1f);
		public bool isTrigger;

		internal bool Overlaps(Collider2D other) => Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2f && Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// Not part of Unity: the host's part. Build makes the objects of a scene from its build index;
	/// Frame runs one frame with the given keys held: Start once before a component's first frame,
	/// then FixedUpdate, the 2D contacts, Update and OnDrawGizmos, and a scene load at its end.
	/// </summary>
	public static class Host
	{
		public static string[] Scenes;
		public static Action<int> Build;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static int active, next = -1;
		internal static float time;
		static readonly HashSet<Component> started = new HashSet<Component>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		// Takes every object out, kept or not, and makes the scene at index.
		public static void Open(int index)
		{
			Objects.Clear();
			touching.Clear();
			Input.held.Clear();
			Load(index);
		}

		static void Load(int index)
		{
			active = index;
			next = -1;
			Build(index);
		}

		public static void Frame(params KeyCode[] keys)
		{
			time += Time.deltaTime;
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(keys);
			Send("Start");
			Send("FixedUpdate");
			Contacts();
			Send("Update");
			Gizmos.Spheres.Clear();
			Send("OnDrawGizmos");
			if (next >= 0)
			{
				Objects.RemoveAll(o => !o.kept);
				Load(next);
			}
		}

		static bool Live(GameObject o) => o.activeSelf && Objects.Contains(o);

		// Start goes to the components not started yet, every other message to those started.
		static void Send(string message)
		{
			foreach (GameObject o in Objects.ToArray())
			{
				foreach (Component c in o.components.ToArray())
				{
					if (Live(o) && started.Contains(c) != (message == "Start"))
					{
						started.Add(c);
						Send(c, message);
					}
				}
			}
		}

		internal static void Send(Component c, string message, object arg = null)
		{
			MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(c, arg == null ? null : new[] { arg });
		}

		// Overlaps between a body and another collider: Enter, Stay and Exit to both objects,
		// as collisions, or as triggers (no Stay) when either is a trigger.
		static void Contacts()
		{
			List<Collider2D> colliders = Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && a.Overlaps(b))
					{
						now.Add((a, b));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				Contact(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
			}
			foreach ((Collider2D a, Collider2D b) in touching.Except(now))
			{
				Contact(a, b, "Exit");
			}
			touching = now;
		}

		static void Contact(Collider2D a, Collider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			if (trigger && phase == "Stay")
			{
				return;
			}
			foreach ((Collider2D to, Collider2D other) in new[] { (a, b), (b, a) })
			{
				if (Objects.Contains(to.gameObject))
				{
					foreach (Component c in to.gameObject.components.ToArray())
					{
						Send(c, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
					}
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Image : Graphic
	{
	}

	public class Text : Graphic
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;

		public string name => Host.Scenes[buildIndex];
	}

	// A load happens at the end of the frame.
	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { buildIndex = Host.active };

		public static void LoadScene(int sceneBuildIndex) => Host.next = sceneBuildIndex;

		public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Host.Scenes, sceneName));
	}
}
