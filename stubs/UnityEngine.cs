// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): no renderer and no
// physics simulation. It keeps the scene's objects, sends the scripts their messages frame by frame, and is the
// player's screen and speaker: one line on Engine.Out for each thing that a player would see or hear.
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// The engine's part that Unity itself plays: host/ and the tests drive the game through it.
	public static class Engine
	{
		public const float frameTime = 1 / 64f;
		public static TextWriter Out = Console.Out;
		public static bool quit;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static GameObject current;
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static float time;
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int since;
			public float until;
		}

		internal static void Say(string who, string what) => Out.WriteLine(who + ": " + what);

		public static GameObject Find(string name) => scene.Find(g => g.name == name);

		// Takes an object out of the scene, to be copied by Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			scene.Remove(go);
			return go;
		}

		// A and B meet: both get the message with the other, while both are in the scene, active and with a collider on.
		public static bool Contact(string message, GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (!scene.Contains(a) || !scene.Contains(b) || !a.activeSelf || !b.activeSelf || ca?.enabled != true || cb?.enabled != true)
				return false;
			Send(a, message, message == "OnCollisionEnter" ? new Collision { gameObject = b } : cb);
			Send(b, message, message == "OnCollisionEnter" ? new Collision { gameObject = a } : ca);
			return true;
		}

		internal static bool Send(GameObject to, string message, params object[] args)
		{
			bool found = false;
			foreach (var script in to.components.OfType<MonoBehaviour>().ToArray())
				found |= Call(script, message, args);
			return found;
		}

		static bool Call(MonoBehaviour script, string message, params object[] args)
		{
			var method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
			if (method == null)
				return false;
			current = script.gameObject;
			try {
				if (method.Invoke(script, args) is IEnumerator steps)
					Run(steps, script);
			} catch (TargetInvocationException e) {
				Say(script.name, e.InnerException.GetType().Name + " in " + script.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
			return true;
		}

		internal static void Run(IEnumerator steps, MonoBehaviour owner)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (!routine.steps.MoveNext()) {
				routines.Remove(routine);
				return;
			}
			routine.since = frame;
			routine.until = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void Wake(GameObject go)
		{
			foreach (var script in go.components.OfType<MonoBehaviour>().Where(s => !s.awoken && go.activeSelf).ToArray()) {
				script.awoken = true;
				Call(script, "Awake");
			}
		}

		internal static void Destroy(Object obj, float delay) => doomed.Add((obj, time + delay));

		internal static void Clear()
		{
			scene.Clear();
			doomed.Clear();
			routines.Clear();
			GUI.labels.Clear();
		}

		static IEnumerable<MonoBehaviour> Scripts() =>
			scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();

		// One frame: a pending scene load, Start, Update, the coroutines that are due, OnGUI, then what is destroyed.
		public static void Frame()
		{
			SceneManager.LoadPending();
			Input.Next();
			frame++;
			time += Time.deltaTime;
			foreach (var script in Scripts().Where(s => !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (var script in Scripts())
				Call(script, "Update");
			foreach (var routine in routines.ToArray()) {
				if (routine.owner != null && !(scene.Contains(routine.owner.gameObject) && routine.owner.gameObject.activeSelf))
					routines.Remove(routine);
				else if (routine.since < frame && time >= routine.until)
					Step(routine);
			}
			foreach (var script in Scripts())
				Call(script, "OnGUI");
			foreach (var entry in doomed.Where(d => d.at <= time).ToArray()) {
				doomed.Remove(entry);
				if (scene.Remove((GameObject)entry.obj))
					Say(entry.obj.name, "destroyed");
			}
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Unity also accepts a component and removes just that component. In this stub the entry
		/// is later cast to GameObject, so only whole objects can be passed.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

		// Copies a prefab object with its components, named "NAME(Clone)", and returns the copy's component of the original's type.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var c in source.components.Skip(1))
				copy.components.Add(c.CopyTo(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Say(copy.name, "made at " + position);
			Engine.Wake(copy);
			return (T)(original is GameObject ? copy : (Object)copy.components[source.components.IndexOf((Component)(Object)original)]);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			foreach (var type in components)
				AddComponent(type);
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;

		/// <summary>
		/// Unity also sends OnEnable and OnDisable. Here only a first activation's Awake is sent.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Say(name, value ? "shown" : "hidden");
			Engine.Wake(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// A tag nobody defined just gives null here; Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.scene.Find(g => g.activeSelf && g.tag == tag);

		public void SendMessage(string methodName)
		{
			if (!Engine.Send(this, methodName))
				Engine.Say(name, "SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject go)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			if (c is MonoBehaviour script)
				script.awoken = script.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get => on;
			set {
				if (on != value)
					Engine.Say(name, GetType().Name + (value ? " enabled" : " disabled"));
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine, this);

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public bool GetBool(string name) => parameters.GetValueOrDefault(name);

		public void SetBool(string name, bool value)
		{
			if (GetBool(name) != value)
				Engine.Say(this.name, "animator " + name + " = " + value);
			parameters[name] = value;
		}

		// A trigger stays set: there is no state machine here to use it up.
		public void SetTrigger(string name)
		{
			Engine.Say(this.name, "animator trigger " + name);
			parameters[name] = true;
		}
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Engine.Say(name, "plays " + clip?.name);
	}

	// Art is a blank placeholder with a name.
	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Only writes the force. Unlike in Unity, no velocity or position ever changes.
		/// </summary>
		public void AddForce(Vector3 force) => Engine.Say(name, "force " + force);
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Unity measures deltaTime from the real frame. Here it is always 1/64 s times timeScale,
		/// so with timeScale 0 time stands still while frames still run.
		/// </summary>
		public static float deltaTime => Engine.frameTime * timeScale;
	}

	public static class Input
	{
		static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

		// The button goes down: GetButtonDown is true during the next frame.
		public static void Press(string buttonName) => pressed.Add(buttonName);

		internal static void Next() => (down, pressed) = (pressed, new HashSet<string>());

		/// <summary>
		/// Any name is accepted here. Unity throws ArgumentException for a button that is not set
		/// up in its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
	}

	// Kept in a plain text file in the working folder, one "key=value" a line.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Load() =>
			File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		static void Save(string key, string value)
		{
			var prefs = Load();
			if (value == null)
				prefs.Remove(key);
			else
				prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey(string key) => Load().ContainsKey(key);
		public static int GetInt(string key) => Load().TryGetValue(key, out var v) ? int.Parse(v) : 0;
		public static float GetFloat(string key) => Load().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) => Save(key, value.ToString());
		public static void SetFloat(string key, float value) => Save(key, value.ToString(CultureInfo.InvariantCulture));
		public static void DeleteKey(string key) => Save(key, null);
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// This is a settable field, unlike Unity's read-only property. Any system other than macOS
		/// or Windows counts as LinuxPlayer.
		/// </summary>
		public static RuntimePlatform platform = OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
			: OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

		public static void OpenURL(string url) => Engine.Say("Application", "opens " + url);

		/// <summary>
		/// Unity closes the player. Here only Engine.quit is set, which ends the host's read loop;
		/// frames and calls still run.
		/// </summary>
		public static void Quit()
		{
			Engine.Say("Application", "quits");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Say("Debug.Log", message?.ToString());
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class GUI
	{
		internal static readonly Dictionary<Rect, string> labels = new Dictionary<Rect, string>();
		public static int depth;

		/// <summary>
		/// Unity draws the label on every OnGUI call. Here a line is written only when the text at
		/// that rectangle changes, under the name of the object whose message is running.
		/// </summary>
		public static void Label(Rect position, string text)
		{
			if (labels.GetValueOrDefault(position, "") != text)
				Engine.Say(Engine.current.name, "label " + text);
			labels[position] = text;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		Sprite shown;
		float fill = 1;

		public Sprite sprite {
			get => shown;
			set {
				Engine.Say(name, "sprite " + value?.name);
				shown = value;
			}
		}

		// Held between 0 and 1, as the engine holds it.
		public float fillAmount {
			get => fill;
			set {
				value = Math.Clamp(value, 0, 1);
				if (fill != value)
					Engine.Say(name, "fill " + value.ToString(CultureInfo.InvariantCulture));
				fill = value;
			}
		}
	}

	public class Text : Behaviour
	{
		string shown;

		public string text {
			get => shown;
			set {
				if (shown != value)
					Engine.Say(name, "text " + value);
				shown = value;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		static readonly SortedDictionary<int, (string name, Action build)> scenes = new SortedDictionary<int, (string, Action)>();
		static int active = -1, pending = -1;

		// host/ registers each scene by build index and name, with what builds its objects.
		public static void Register(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

		// The scene is cleared and built at the start of the next frame.
		public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
		/// <summary>
		/// An unknown name throws InvalidOperationException from First here; Unity logs an error
		/// and loads nothing.
		/// </summary>
		public static void LoadScene(string sceneName) => pending = scenes.First(s => s.Value.name == sceneName).Key;

		public static Scene GetActiveScene() => new Scene { name = scenes[active].name, buildIndex = active };

		internal static void LoadPending()
		{
			if (pending < 0)
				return;
			(active, pending) = (pending, -1);
			Engine.Clear();
			scenes[active].build();
			Engine.Say("SceneManager", "scene " + active + " " + scenes[active].name + " loaded");
			foreach (var go in Engine.scene.ToArray())
				Engine.Wake(go);
		}
	}
}
