// Stand-in for the Unity engine: objects, components, scripts, frames and scenes.
// It moves and draws nothing by itself; the host (example/) lets each frame pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// takes an object and its children out of the scene
		public static void Destroy(Object obj) {
			(obj as GameObject)?.Remove();
		}

		/// <summary>
		/// Only a GameObject can be copied here; Unity also takes a component and copies its object
		/// with it.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject copy = (original as GameObject).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			return copy as T;
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool prefab, kept, destroyed;

		public GameObject(string name) : this(name, false) { }

		GameObject(string name, bool prefab) {
			this.name = name;
			this.prefab = prefab;
			transform = new Transform { gameObject = this };
			if (!prefab) Engine.objects.Add(this);
		}

		// stand-in: an object the host keeps out of the scene, to be copied by Instantiate
		public static GameObject Prefab(string name) {
			return new GameObject(name, true);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (!prefab) Engine.Awake(component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components)
				if (component is T found) return found;
			return default(T);
		}

		// calls the method by name on each script of the object
		public void SendMessage(string methodName, object value = null) {
			// A method no script has is passed over silently, whereas Unity's SendMessage by
			// default logs an error when nothing receives it.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(g => g.tag == tag).ToArray();
		}

		internal void Remove() {
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
			transform.parent = null;
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components) copy.components.Add(component.Clone(copy));
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Wake() {
			foreach (Component component in components.ToList()) Engine.Awake(component as MonoBehaviour);
			foreach (Transform child in transform.children.ToList()) child.gameObject.Wake();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal bool Live { get { return !gameObject.destroyed && !gameObject.prefab; } }

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.scaledTime + time));
		}

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		// calls a method of this script by name, private too; an error is logged, as the engine does
		internal void Call(string method, object value = null) {
			MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				found?.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// a new parent keeps the world position
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = angles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		static float Wrap(float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		// self, camera and world space agree: the camera never turns
		public void Translate(Vector3 translation, object relativeTo = null) {
			position += translation;
		}

		public void Rotate(Vector3 eulers) {
			eulerAngles += eulers;
		}
	}

	// stand-in: the engine's loop, which the host drives a frame at a time
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour script, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static string nextScene;
		static List<MonoBehaviour> waking;

		// while a scene loads, Awake waits until all its objects are built
		internal static void Awake(MonoBehaviour script) {
			if (script == null) return;
			if (waking != null) waking.Add(script);
			else script.Call("Awake");
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.scaledTime += Time.deltaTime;
			Time.realTime += seconds;
			GUI.drawn.Clear();
			List<MonoBehaviour> scripts = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts)
				if (!script.started && script.Live) {
					script.started = true;
					script.Call("Start");
				}
			// Update and OnGUI run even where enabled is false, unlike Unity, which skips disabled
			// scripts. OnGUI also runs once a frame here, not once per GUI event.
			foreach (string method in new[] { "Update", "OnGUI" })
				foreach (MonoBehaviour script in scripts)
					if (script.Live) script.Call(method);
			foreach (var call in invokes.ToList())
				if (call.time <= Time.scaledTime) {
					invokes.Remove(call);
					if (call.script.Live) call.script.Call(call.method);
				}
			foreach (var run in coroutines.ToList()) {
				if (run.script.Live && run.routine.Current is WaitForSecondsRealtime wait && wait.until > Time.realTime) continue;
				if (!run.script.Live || !run.routine.MoveNext()) coroutines.Remove(run);
			}
			if (nextScene != null) Load();
		}

		static void Load() {
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) root.Remove();
			waking = new List<MonoBehaviour>();
			string scene = nextScene;
			nextScene = null;
			SceneManager.Open(scene);
			List<MonoBehaviour> built = waking;
			waking = null;
			foreach (MonoBehaviour script in built)
				if (script.Live) script.Call("Awake");
		}

		// stand-in: a fresh start, with no object and time running
		public static void Reset() {
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			nextScene = null;
			Time.timeScale = 1;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		static Scene active;

		// raised once the scene is open, for the host to build its objects
		public static event Action<Scene> sceneLoaded;

		public static Scene GetActiveScene() {
			return active;
		}

		// takes effect at the end of the frame, as in the engine
		public static void LoadScene(string sceneName) {
			Engine.nextScene = sceneName;
		}

		internal static void Open(string sceneName) {
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke(active);
		}
	}
}
