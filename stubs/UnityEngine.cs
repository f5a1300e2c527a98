// Stand-in for the Unity engine, the host program, which can't be had here. Only the members the
// game's scripts call, plus StandInEngine (not Unity API) that runs frames for the tests and the
// example. Scenes are build indices only; physics knows BoxColliders; PlayerPrefs live in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity's Object, there is no == overload here: a destroyed object still compares
	/// unequal to null, so null checks don't detect destruction.
	/// </summary>
	public class Object {
		public string name;

		/// <summary>
		/// Copies only the object's own components, shallowly by MemberwiseClone, and of the
		/// Transform only its position; Unity copies the whole hierarchy, children included, with
		/// serialized fields copied deeply.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
			GameObject copy = new GameObject(source.name);
			foreach (Component component in source.Components) {
				component.CloneTo(copy);
			}
			copy.SetActive(source.activeSelf, true);
			return original is Component ? (T)(Object)copy.GetComponent(original.GetType()) : (T)(Object)copy;
		}

		/// <summary>
		/// Takes effect at once here, OnDestroy included; Unity delays destruction until the end of
		/// the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.Children.ToArray()) {
					Destroy(child.gameObject);
				}
				foreach (MonoBehaviour behaviour in go.Behaviours()) {
					behaviour.Destroyed();
				}
				go.transform.parent = null;
				StandInEngine.Live.Remove(go);
			}
			else if (obj is Component) {
				Component component = (Component)obj;
				if (component is MonoBehaviour) {
					((MonoBehaviour)component).Destroyed();
				}
				component.gameObject.Components.Remove(component);
			}
		}

		/// <summary>
		/// Does nothing in this stub; in Unity it keeps the object through scene loads, and here
		/// scene loads never unload objects anyway.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) {
		}

		public static T FindObjectOfType<T>() where T : Component {
			foreach (GameObject go in StandInEngine.Live) {
				T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> Components = new List<Component>();
		public Transform transform { get; protected set; }
		public bool activeSelf { get; protected set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "New Game Object") : this(name, true) {
		}

		internal GameObject(string name, bool live) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			Components.Add(transform);
			if (live) {
				StandInEngine.Live.Add(this);
			}
		}

		/// <summary>
		/// False for a prefab asset, which gets no lifecycle calls, and for a destroyed object.
		/// </summary>
		internal bool IsLive { get { return StandInEngine.Live.Contains(StandInEngine.RootObject(this)); } }

		public void SetActive(bool value) {
			SetActive(value, false);
		}

		internal void SetActive(bool value, bool force) {
			if (activeSelf == value && !force) {
				return;
			}
			activeSelf = value;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (value) {
					behaviour.Enable();
				}
				else {
					behaviour.Disable();
				}
			}
		}

		internal List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (Component component in Components) {
				if (component is MonoBehaviour) {
					behaviours.Add((MonoBehaviour)component);
				}
			}
			foreach (Transform child in transform.Children) {
				behaviours.AddRange(child.gameObject.Behaviours());
			}
			return behaviours;
		}

		public T AddComponent<T>() where T : Component {
			T component = (T)Activator.CreateInstance(typeof(T), true);
			foreach (FieldInfo field in typeof(T).GetFields()) {
				if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null) {
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
				}
			}
			component.gameObject = this;
			Components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				behaviour.Enable();
			}
			return component;
		}

		internal Component GetComponent(Type type) {
			return Components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// Searches inactive children too; Unity's default GetComponentInChildren skips components
		/// on inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach (Transform child in transform.Children) {
				found = found ?? child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T GetComponentInParent<T>() where T : Component {
			return GetComponent<T>() ?? (transform.parent == null ? null : transform.parent.gameObject.GetComponentInParent<T>());
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal void CloneTo(GameObject copy) {
			if (this is Transform) {
				copy.transform.position = ((Transform)this).position;
				return;
			}
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = copy;
			if (clone is MonoBehaviour) {
				((MonoBehaviour)clone).ResetLifecycle();
			}
			copy.Components.Add(clone);
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		internal readonly List<Transform> Children = new List<Transform>();
		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.Children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.Children.Add(this);
				}
			}
		}

		/// <summary>
		/// Adds the angles component by component; Unity composes a rotation and normalizes
		/// eulerAngles to 0 to 360, which this matches only for turns about one axis that stay in
		/// range.
		/// </summary>
		public void Rotate(Vector3 eulers) {
			eulerAngles = eulerAngles + eulers;
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here: setting it calls no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		private bool awoken;
		internal bool Started;
		private bool lifecycleEnabled;

		internal void ResetLifecycle() {
			awoken = false;
			Started = false;
			lifecycleEnabled = false;
		}

		internal void Enable() {
			if (!gameObject.activeInHierarchy || !gameObject.IsLive) {
				return;
			}
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			if (!lifecycleEnabled) {
				lifecycleEnabled = true;
				Call("OnEnable");
			}
		}

		internal void Disable() {
			if (lifecycleEnabled) {
				lifecycleEnabled = false;
				Call("OnDisable");
			}
		}

		internal void Destroyed() {
			Disable();
			if (awoken) {
				Call("OnDestroy");
			}
		}

		internal bool IsRunning { get { return lifecycleEnabled && enabled; } }

		internal void Call(string method) {
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (info != null) {
					info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			StandInEngine.Coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine) {
			StandInEngine.Coroutines.RemoveAll(coroutine => coroutine.Routine == routine);
		}
	}

	public class Coroutine {
		internal readonly MonoBehaviour Owner;
		internal readonly IEnumerator Routine;
		internal float WakeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			Owner = owner;
			Routine = routine;
		}

		internal void Step() {
			if (!Routine.MoveNext()) {
				StandInEngine.Coroutines.Remove(this);
				return;
			}
			WaitForSeconds wait = Routine.Current as WaitForSeconds;
			WakeTime = StandInEngine.Clock + (wait != null ? wait.Seconds : 0f);
		}
	}

	public class WaitForSeconds {
		internal readonly float Seconds;

		public WaitForSeconds(float seconds) {
			Seconds = seconds;
		}
	}

	/// <summary>
	/// Not Unity API: the frame loop that Unity would run. Each frame runs Start (once) and Update
	/// of every enabled behaviour, then the coroutines due, then the clock moves on FrameTime.
	/// </summary>
	public static class StandInEngine {
		public const float FrameTime = 0.1f;
		internal static readonly List<GameObject> Live = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static float Clock;

		internal static GameObject RootObject(GameObject go) {
			return go.transform.parent == null ? go : RootObject(go.transform.parent.gameObject);
		}

		public static void RunFrames(int count) {
			for (int frame = 0; frame < count; frame++) {
				List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
				foreach (GameObject go in Live.ToArray()) {
					if (go.transform.parent == null) {
						behaviours.AddRange(go.Behaviours());
					}
				}
				foreach (MonoBehaviour behaviour in behaviours) {
					if (behaviour.IsRunning && !behaviour.Started) {
						behaviour.Started = true;
						behaviour.Call("Start");
					}
				}
				foreach (MonoBehaviour behaviour in behaviours) {
					if (behaviour.IsRunning) {
						behaviour.Call("Update");
					}
				}
				foreach (Coroutine coroutine in Coroutines.ToArray()) {
					// A component with enabled set to false loses its coroutines here; in Unity
					// they keep running, and only deactivating or destroying the object stops
					// them.
					if (!coroutine.Owner.IsRunning) {
						Coroutines.Remove(coroutine);
					}
					else if (coroutine.WakeTime <= Clock + 0.0001f && Coroutines.Contains(coroutine)) {
						coroutine.Step();
					}
				}
				Clock += FrameTime;
			}
		}

		/// <summary>
		/// Destroys every live object and starts the clock and the scene over, as a fresh start of
		/// the program would.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in Live.ToArray()) {
				if (go.transform.parent == null) {
					Object.Destroy(go);
				}
			}
			Live.Clear();
			Coroutines.Clear();
			Clock = 0f;
			SceneManagement.SceneManager.ActiveScene = 0;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public float this[int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }
	}

	public class Material : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>
		/// Every active BoxCollider that the ray enters within maxDistance, by the slab method on
		/// its world-space box (no rotation or scale); a box the origin is inside is not hit.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in StandInEngine.Live) {
				BoxCollider box = go.activeInHierarchy ? go.GetComponent<BoxCollider>() : null;
				if (box == null) {
					continue;
				}
				float enter = 0f;
				float exit = maxDistance;
				bool inside = true;
				for (int axis = 0; axis < 3 && enter <= exit; axis++) {
					float min = box.transform.position[axis] + box.center[axis] - box.size[axis] / 2f;
					float max = min + box.size[axis];
					inside &= origin[axis] > min && origin[axis] < max;
					if (direction[axis] == 0f) {
						exit = origin[axis] < min || origin[axis] > max ? -1f : exit;
						continue;
					}
					float t1 = (min - origin[axis]) / direction[axis];
					float t2 = (max - origin[axis]) / direction[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && !inside) {
					hits.Add(new RaycastHit { collider = box, point = origin + direction * enter });
				}
			}
			return hits.ToArray();
		}
	}

	public static class PlayerPrefs {
		private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static void DeleteKey(string key) {
			Values.Remove(key);
		}

		public static void DeleteAll() {
			Values.Clear();
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/path.* beside the program: a .prefab lists its components' type names, one
		/// a line, and gives a GameObject asset; any other file gives a TextAsset. Null when missing.
		/// </summary>
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) {
				return null;
			}
			if (Path.GetExtension(files[0]) != ".prefab") {
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
			}
			GameObject prefab = new GameObject(Path.GetFileName(path), false);
			foreach (string line in File.ReadAllLines(files[0])) {
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
					Type type = line.Trim().Length > 0 ? assembly.GetType(line.Trim()) : null;
					if (type != null) {
						typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(prefab, null);
					}
				}
			}
			return prefab;
		}

		/// <summary>
		/// Frees nothing in this stub and is done at once; Unity unloads unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation();
		}
	}

	/// <summary>
	/// Loads here finish at once.
	/// </summary>
	public class AsyncOperation {
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Random {
		private static readonly System.Random Generator = new System.Random();

		public static int Range(int min, int max) {
			return Generator.Next(min, max);
		}
	}

	public class HideInInspector : Attribute {
	}

	public class AudioClip : Object {
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		internal static int ActiveScene;

		public static Scene GetActiveScene() {
			return new Scene { buildIndex = ActiveScene };
		}

		/// <summary>
		/// Only records the index and finishes at once; Unity loads over later frames and destroys
		/// the old scene's objects unless they were kept by DontDestroyOnLoad.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
			ActiveScene = sceneBuildIndex;
			Debug.Log("[SceneManager] Scene " + sceneBuildIndex + " loaded");
			return new AsyncOperation();
		}
	}
}
