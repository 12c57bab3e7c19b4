// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, a few
// that the host needs, and Engine, the frame loop that the host drives. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 { public float x, y; }
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}
	public struct Quaternion { public float x, y, z, w; }

	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		/// <summary>
		/// Makes an empty object named after the original with (Clone) added, copying no components
		/// or children, unlike Unity, which copies the whole object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
		/// <summary>
		/// A Component passed here fails its cast to GameObject when the timer runs, unlike Unity,
		/// which removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.At(t, obj, () => Engine.Kill((GameObject)obj)); }
		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>()
				.Where(c => !(c is Behaviour b) || b.enabled).ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public void SetActive(bool value) { active = value; }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Matches the plain name only, unlike Unity, which also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A message that no component takes does nothing here, while Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() {
			return gameObject.components.OfType<T>()
				.Concat(transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Transform FindChild(string name) { return children.FirstOrDefault(t => t.gameObject.name == name); }
		public Transform GetChild(int index) { return children[index]; }
	}
	public class RectTransform : Transform { public Vector2 sizeDelta; }

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public void Invoke(string methodName, float time) { Engine.At(time, this, () => Engine.Call(this, methodName, null)); }
	}

	public static class Time { public static float timeScale = 1, time, deltaTime; }
	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
	public static class Mathf { public static int Min(int a, int b) { return Math.Min(a, b); } }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class PlayerPrefs {
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		/// <summary>
		/// Prefs live in memory only and vanish with the process, unlike Unity, which keeps them
		/// between runs.
		/// </summary>
		public static int GetInt(string key) { return prefs.TryGetValue(key, out var value) ? value : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application {
		public static event Action quitting;
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Raises only the quitting event and leaves the process running, unlike Unity, which
		/// closes the player.
		/// </summary>
		public static void Quit() { quitting?.Invoke(); }
		public static void LoadLevel(string name) { Engine.Load(name); }
	}

	public class Material : Object {
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out var value) ? value : 0; }
	}
	public static class RenderSettings { public static Material skybox = new Material(); }

	public enum KeyCode { Escape }
	public static class Input { public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); } }
	public static class Handheld { public static void Vibrate() { Debug.Log("Vibrate"); } }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour {
		double until;
		public bool mute;
		public bool isPlaying { get { return Engine.realtime < until; } }
		public void PlayOneShot(AudioClip clip) { until = Math.Max(until, Engine.realtime + clip.length); }
	}
	public class AudioListener : Behaviour { }

	public class AnimationClip : Object { public float length; }
	public class AnimationState {
		public float speed = 1, time, length;
		internal bool playing;
	}
	public class Animation : Behaviour {
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			get {
				if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState { length = clip.length };
				return state;
			}
		}
		public void Play() { this[clip.name].playing = true; }
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
		internal void Tick(float deltaTime) {
			foreach (var s in states.Values.Where(s => s.playing)) {
				s.time += s.speed * deltaTime;
				if (s.time < 0 || s.time > s.length) { s.time = Math.Clamp(s.time, 0, s.length); s.playing = false; }
			}
		}
	}

	public class Avatar : Object { }
	public class Animator : Behaviour { public Avatar avatar; }
	public class Renderer : Component { public bool enabled = true; }
	public class SkinnedMeshRenderer : Renderer { public Material[] materials; }
	public class Collider : Component { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	/// <summary>
	/// The engine's frame loop, driven by the host: Step runs one frame, Press presses a key, and
	/// builder builds the scene that a load asks for.
	/// </summary>
	public static class Engine {
		class Timer { public float due; public Object owner; public Action act; }

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Timer> timers = new List<Timer>();
		internal static double realtime;
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static string pending;
		public static Action<string> builder;

		public static void Press(KeyCode key) { pressed.Add(key); }
		internal static void Load(string name) { pending = name; }
		internal static void At(float delay, Object owner, Action act) { timers.Add(new Timer { due = Time.time + delay, owner = owner, act = act }); }

		internal static void Kill(GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			foreach (var c in g.components) c.destroyed = true;
			foreach (var t in g.transform.children) Kill(t.gameObject);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			try {
				if (routine.MoveNext()) At((routine.Current as WaitForSeconds)?.seconds ?? 0, owner, () => Run(owner, routine));
			} catch (Exception e) { Console.WriteLine(e); }
		}

		internal static void Call(object target, string method, object arg) {
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		/// <summary>
		/// Runs one frame of the given seconds; returns whether it ended by loading a scene.
		/// </summary>
		public static bool Step(float seconds) {
			down = pressed;
			pressed = new HashSet<KeyCode>();
			realtime += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			for (MonoBehaviour[] fresh; (fresh = Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started).ToArray()).Length > 0; ) {
				foreach (var b in fresh) { b.started = true; Call(b, "Start", null); }
			}
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) Call(b, "Update", null);
			foreach (var t in timers.Where(t => t.due <= Time.time + 1e-4f).ToList()) {
				timers.Remove(t);
				if (t.owner) t.act();
			}
			foreach (var a in Object.FindObjectsOfType<Animation>()) a.Tick(Time.deltaTime);
			if (pending == null) return false;
			foreach (var g in objects.ToList()) Kill(g);
			timers.Clear();
			Application.loadedLevelName = pending;
			pending = null;
			builder?.Invoke(Application.loadedLevelName);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { Engine.Load(sceneName); }
		/// <summary>
		/// Returns nothing here rather than Unity's AsyncOperation, and loads just as LoadScene
		/// does, at the end of the frame.
		/// </summary>
		public static void LoadSceneAsync(string sceneName) { Engine.Load(sceneName); }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Slider : Behaviour { public float maxValue = 1; }
}
