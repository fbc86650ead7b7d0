// Plain stand-in of the Unity engine's core: objects, components, the frame loop and scenes.
// There is no renderer, sound device or Java VM here: a host program builds the scenes, runs the
// frames through Engine and reads the objects to show what the screen holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object is false and equal to null, as in the engine.
		static bool Alive(Object o) => o is not null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Destroys the object and its children at once and takes only a GameObject; Unity defers
		/// destruction to the end of the frame and also accepts components.
		/// </summary>
		public static void Destroy(Object obj) => ((GameObject)obj).Kill();
		/// <summary>
		/// Takes only a GameObject, unlike Unity, which also accepts a component and keeps its
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		public static GameObject Instantiate(GameObject original)
		{
			// The copy keeps the original's name; Unity adds (Clone) to it.
			GameObject copy = original.Copy();
			Engine.Awaken(copy);
			return copy;
		}

		internal Object Clone() => (Object)MemberwiseClone();
	}
#pragma warning restore CS0660, CS0661

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal string scene = Engine.scene;
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new RectTransform());
			Engine.roots.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Awaken(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Add(new T());
			Engine.Awaken(this);
			return component;
		}

		T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// A member-wise copy of each component, pointed at its copy, and of each child.
		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name) { activeSelf = activeSelf };
			foreach (Component component in components.Skip(1))
			{
				copy.Add((Component)component.Clone());
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy().transform.SetParent(copy.transform);
			}
			return copy;
		}

		internal void Kill()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			transform.children.ToList().ForEach(c => c.gameObject.Kill());
			transform.parent?.children.Remove(transform);
			Engine.roots.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				// Each later step resumes on the next frame whatever was yielded, unlike Unity,
				// which waits as WaitForSeconds or WaitForEndOfFrame ask.
				Engine.routines.Add((this, routine));
			}
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform parent)
		{
			if (this.parent is null)
			{
				Engine.roots.Remove(gameObject);
			}
			else
			{
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			parent.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D;
	}

	public class WaitForEndOfFrame { }

	// The player loop and the scene list, which the host program drives and fills.
	public static class Engine
	{
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<(string name, bool additive)> loads = new List<(string, bool)>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		internal static string scene;
		internal static float time;
		static bool building;

		// A new start: every object is destroyed and nothing is waiting.
		public static void Reset()
		{
			roots.ToList().ForEach(r => r.Kill());
			scenes.Clear();
			routines.Clear();
			loads.Clear();
			awoken.Clear();
			started.Clear();
		}

		public static void Frame()
		{
			// A fixed step of one frame at the target rate, not measured time as in Unity.
			Time.deltaTime = 1f / Application.targetFrameRate;
			List<MonoBehaviour> all = roots.ToList().SelectMany(Behaviours).ToList();
			foreach (MonoBehaviour b in all.Where(b => Live(b) && started.Add(b)))
			{
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in all.Where(b => Live(b) && started.Contains(b)))
			{
				Call(b, "Update");
			}
			time += Time.deltaTime;
			var waiting = routines.ToList();
			routines.Clear();
			foreach (var (owner, routine) in waiting)
			{
				if (Live(owner) && routine.MoveNext())
				{
					routines.Add((owner, routine));
				}
			}
			var toLoad = loads.ToList();
			loads.Clear();
			toLoad.ForEach(l => Load(l.name, l.additive));
		}

		internal static void Awaken(GameObject go)
		{
			if (building || !go.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList().Where(awoken.Add))
			{
				Call(b, "Awake");
			}
			go.transform.children.ToList().ForEach(c => Awaken(c.gameObject));
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.activeSelf
			? go.components.OfType<MonoBehaviour>().Concat(go.transform.children.SelectMany(c => Behaviours(c.gameObject)))
			: Enumerable.Empty<MonoBehaviour>();

		static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		static void Call(MonoBehaviour b, string method) => b.GetType()
			.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
			?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

		// The objects of the scene go, but those kept by DontDestroyOnLoad; then its builder makes the new one.
		static void Load(string name, bool additive)
		{
			if (!additive)
			{
				roots.Where(r => !r.kept).ToList().ForEach(r => r.Kill());
			}
			string active = scene;
			scene = name;
			building = true;
			scenes[name]();
			building = false;
			if (additive)
			{
				scene = active;
			}
			roots.ToList().ForEach(Awaken);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 one => new Vector3(1, 1, 1);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color black => new Color(0, 0, 0, 1);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		// The player that this stand-in plays; never the editor.
		public static RuntimePlatform platform => RuntimePlatform.Android;
		/// <summary>
		/// 30 in this stub; Unity's default is -1, the platform's own rate.
		/// </summary>
		public static int targetFrameRate = 30;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public class Logger
	{
		public bool logEnabled = true;
	}

	public static class Debug
	{
		public static Logger logger = new Logger();
		public static void Log(object message)
		{
			if (logger.logEnabled)
			{
				Console.WriteLine(message);
			}
		}
	}

	public static class GL
	{
		// No renderer: nothing to clear.
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	// Kept in a file beside the program, so that the next start reads them back.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Each Set rewrites the file at once; Unity keeps values in memory until PlayerPrefs.Save
		/// or quit.
		/// </summary>
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Read() => File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		static void Write(string key, IFormattable value)
		{
			Dictionary<string, string> all = Read();
			all[key] = value.ToString(null, CultureInfo.InvariantCulture);
			File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		public static float GetFloat(string key, float defaultValue) => Read().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Write(key, value);
		public static void SetFloat(string key, float value) => Write(key, value);
	}

	// Reads Resources/NAME.txt beside the program.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	// No sound device: a source plays for its clip's length in game time, or for ever while it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float? end;
		public void Play() => end = Engine.time + clip.length;
		public bool isPlaying => end != null && (loop || Engine.time < end);
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public class HideInInspector : Attribute { }

	public class SerializeField : Attribute { }

	// No Java VM: runOnUiThread runs the runnable; any other call, such as a purchase, is printed
	// and answered with nothing, so the purchase stays unpaid.
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread")
			{
				((AndroidJavaRunnable)args[0])();
			}
			else
			{
				Console.WriteLine($"Android: {className}.{methodName}({string.Join(", ", args)}): no Java VM here, no answer");
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		// The scene is loaded at the end of the frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (Engine.scenes.ContainsKey(sceneName))
			{
				Engine.loads.Add((sceneName, mode == LoadSceneMode.Additive));
			}
			else
			{
				Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded: it is not in the build.");
			}
		}

		public static void UnloadSceneAsync(string sceneName)
		{
			// Removes the scene's objects at once, where Unity unloads asynchronously.
			Engine.roots.Where(r => r.scene == sceneName).ToList().ForEach(r => r.Kill());
		}
	}
}
