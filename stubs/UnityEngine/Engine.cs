// Stand-in for the Unity engine (the host program), not a rebuild of it: objects, components and their
// lifecycle (Awake, Start, Update, OnDestroy), a frame loop on simulated time driven by the host through
// Engine, Invoke, coroutines, SendMessage and scene loading; only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true; }
		public static Object FindObjectOfType(Type type) { return Engine.Live().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeSelf); }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object obj && this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		private bool active = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			c.name = name;
			// A RectTransform takes the place of the plain Transform.
			if (c is Transform && components.Count > 0) components[0] = c; else components.Add(c);
			Engine.components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => !o.destroyed && o.active && o.name == name); }

		// Calls the method of that name, private too, on every component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		// Objects have no parents here, so local and world positions are the same.
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchorMin, anchorMax = new Vector2(1, 1);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine waitFor;
		internal int nextFrame;
		internal bool done;

		internal void Step()
		{
			if (waitFor != null && !waitFor.done) return;
			waitFor = null;
			try { done = !routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e.InnerException ?? e); done = true; }
			if (done) return;
			// A nested IEnumerator runs as a coroutine of its own; anything else waits a frame.
			if (routine.Current is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
			else waitFor = routine.Current as Coroutine;
			nextFrame = Engine.frameCount + 1;
		}
	}

	/// <summary>The host's side of the stand-in: runs frames and builds scenes.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		private static HashSet<Component> started = new HashSet<Component>();
		internal static string pendingScene;
		public static int frameCount;
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		/// <summary>Builds the named scene; set by the host.</summary>
		public static Action<string> sceneBuilder;
		public static string sceneName;

		internal static IEnumerable<Component> Live() { return components.Where(c => !c.destroyed); }
		private static bool Runs(Component c) { return !c.destroyed && c.gameObject.activeSelf && (!(c is Behaviour b) || b.enabled); }

		/// <summary>Runs one frame: Start, Update, due Invokes, coroutines, then a pending scene load.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.time = frameCount * Time.deltaTime;
			components.RemoveAll(c => c.destroyed);
			started.RemoveWhere(c => c.destroyed);
			foreach (var c in components.ToArray())
				if (Runs(c) && started.Add(c)) Call(c, "Start");
			foreach (var c in components.ToArray())
				if (Runs(c) && started.Contains(c)) Call(c, "Update");
			foreach (var inv in invokes.Where(i => i.time <= Time.time).ToArray())
			{
				invokes.Remove(inv);
				if (!inv.owner.destroyed) Call(inv.owner, inv.method);
			}
			coroutines.RemoveAll(co => co.done || co.owner.destroyed);
			foreach (var co in coroutines.ToArray())
				if (co.nextFrame <= frameCount && !co.owner.destroyed) co.Step();
			if (pendingScene != null) Load();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
		}

		private static void Load()
		{
			sceneName = pendingScene;
			pendingScene = null;
			foreach (var o in objects.Where(o => !o.keep).ToArray()) Destroy(o);
			Debug.Log("LoadScene " + sceneName);
			sceneBuilder?.Invoke(sceneName);
		}

		/// <summary>Destroys every object and clears time, input and PlayerPrefs, as at a fresh launch.</summary>
		public static void Reset()
		{
			foreach (var o in objects.ToArray()) Destroy(o);
			invokes.Clear();
			coroutines.Clear();
			started.Clear();
			pendingScene = sceneName = null;
			frameCount = 0;
			Time.time = 0;
			Input.touches = new Touch[0];
			PlayerPrefs.Reset();
		}

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				objects.Remove(go);
				foreach (var c in go.components) { c.destroyed = true; Call(c, "OnDestroy"); }
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				Call(c, "OnDestroy");
			}
		}

		/// <summary>Calls a method by name, private or inherited, with the value when it takes one.</summary>
		internal static void Call(Component c, string name, object value = null)
		{
			for (var t = c.GetType(); t != null; t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m == null) continue;
				try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null); }
				catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
				return;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame, as Unity does, so a callback may ask for it mid-frame.
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}
