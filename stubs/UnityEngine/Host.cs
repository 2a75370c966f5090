// Stand-in for Unity's player loop and scene: the frame loop and the lifecycle calls
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnLevelWasLoaded,
// OnApplicationPause, OnApplicationQuit, by name through reflection). The public part is the
// host's API: register scenes and prefabs, load a scene, run frames, deliver taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Each frame moves game time forward by exactly this step, scaled by Time.timeScale. Unity
		/// measures the real length of each frame instead.
		/// </summary>
		public const float FrameStep = 1f / 30f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static int frame;
		internal static double time;
		internal static int prefabBuilding;
		static bool building;
		internal static string loadedLevelName = "";
		internal static string pendingLevel;

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		// A root named after the path's last part, built by build and kept out of the scene, for
		// Resources.Load(path).
		public static GameObject RegisterPrefab(string path, Action<GameObject> build)
		{
			GameObject root;
			prefabBuilding++;
			try
			{
				root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				build(root);
			}
			finally { prefabBuilding--; }
			prefabs[path] = root;
			return root;
		}

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			EndOfFrame();
		}

		/// <summary>
		/// This stub calls only Start, Update and coroutine steps on each frame. It never calls
		/// LateUpdate or FixedUpdate, which Unity calls every frame or physics step.
		/// </summary>
		public static void Frame()
		{
			WWW.AwaitPending(FrameStep);
			frame++;
			time += FrameStep * Time.timeScale;
			AudioSource.Frame();
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour mb in Behaviours(true))
					if (mb.live && !mb.started) { mb.started = again = true; Message(mb, "Start", null); }
			}
			foreach (MonoBehaviour mb in Behaviours(true)) if (mb.live && mb.started) Message(mb, "Update", null);
			for (bool again = true; again;)
			{
				again = false;
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done) continue;
					if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
					else if (co.Ready) { co.Step(); again = true; }
				}
			}
			coroutines.RemoveAll(c => c.done);
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		public static bool Tap(string name) { return TapAt(name, null); }
		public static bool Tap(string name, Vector2 screenPos) { return TapAt(name, screenPos); }

		static bool TapAt(string name, Vector2? pos)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return false;
			BoxCollider col = go.GetComponent<BoxCollider>();
			if (col != null && !col.enabled) return false;
			if (pos.HasValue) UICamera.lastTouchPosition = pos.Value;
			bool got = go.Send("OnClick", null, false);
			EndOfFrame();
			return got;
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours(false)) Message(mb, "OnApplicationPause", paused);
			EndOfFrame();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours(false)) Message(mb, "OnApplicationQuit", null);
		}

		// for tests: forget every object, prefab, scene, coroutine, the time and the PlayerPrefs cache
		public static void Reset()
		{
			foreach (GameObject go in roots) Wipe(go);
			foreach (GameObject go in prefabs.Values) Wipe(go);
			roots.Clear(); prefabs.Clear(); scenes.Clear(); sceneOrder.Clear();
			coroutines.Clear(); destroyQueue.Clear();
			frame = 0; time = 0; Time.timeScale = 1f;
			loadedLevelName = ""; pendingLevel = null;
			building = false; prefabBuilding = 0;
			PlayerPrefs.Forget();
			Resources.Forget();
		}

		static void Wipe(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) Wipe(t.gameObject);
		}

		// ---- engine internals ----

		// active scene objects, depth first
		public static List<GameObject> ActiveObjects()
		{
			var l = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) AddActive(r, l);
			return l;
		}

		static void AddActive(GameObject go, List<GameObject> l)
		{
			if (!go.activeSelfField || go.destroyed) return;
			l.Add(go);
			foreach (Transform t in go.transform.children.ToArray()) AddActive(t.gameObject, l);
		}

		static List<MonoBehaviour> Behaviours(bool liveOnly)
		{
			var l = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && (mb.live || !liveOnly && mb.awoken)) l.Add(mb);
			return l;
		}

		// brings Awake/OnEnable/OnDisable of a subtree in line with its active state
		internal static void Refresh(GameObject go)
		{
			if (building || go.destroyed || !go.InScene) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			GameObject go = mb.gameObject;
			if (building || mb.destroyed || !go.InScene) return;
			if (go.activeInHierarchy && !mb.awoken) { mb.awoken = true; Message(mb, "Awake", null); }
			bool live = go.activeInHierarchy && mb.enabledField && mb.awoken && !mb.destroyed;
			if (live && !mb.live) { mb.live = true; Message(mb, "OnEnable", null); }
			else if (!live && mb.live) { mb.live = false; Message(mb, "OnDisable", null); }
			if (!go.activeInHierarchy) mb.StopAllCoroutines();
		}

		internal static void EndOfFrame()
		{
			DestroyDue();
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			LoadNow(name);
			DestroyDue();
		}

		static void DestroyDue()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (var d in destroyQueue.ToArray())
				{
					if (d.at > time + 1e-5) continue;
					destroyQueue.Remove(d);
					DestroyNow(d.obj);
					again = true;
				}
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				var all = new List<MonoBehaviour>();
				Collect(go, all);
				foreach (MonoBehaviour mb in all) if (mb.live) { mb.live = false; Message(mb, "OnDisable", null); }
				foreach (MonoBehaviour mb in all) { if (mb.awoken) Message(mb, "OnDestroy", null); mb.StopAllCoroutines(); }
				Wipe(go);
				Transform p = go.transform.parentField;
				if (p != null) p.children.Remove(go.transform);
				else roots.Remove(go);
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored here. Unity also keeps the Transform,
				// but it logs an error that points to destroying the GameObject instead.
				if (c is Transform) return;
				if (c is MonoBehaviour mb)
				{
					if (mb.live) { mb.live = false; Message(mb, "OnDisable", null); }
					if (mb.awoken) Message(mb, "OnDestroy", null);
					mb.StopAllCoroutines();
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Collect(GameObject go, List<MonoBehaviour> all)
		{
			foreach (Component c in go.components) if (c is MonoBehaviour mb) all.Add(mb);
			foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
		}

		static void LoadNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			Console.WriteLine("[Unity] scene " + name);
			foreach (GameObject r in roots.ToArray()) if (!r.keepOnLoad) DestroyNow(r);
			destroyQueue.RemoveAll(d => d.obj.destroyed);
			loadedLevelName = name;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject r in roots.ToArray()) Refresh(r);
			int level = sceneOrder.IndexOf(name);
			foreach (MonoBehaviour mb in Behaviours(false)) Message(mb, "OnLevelWasLoaded", level);
		}

		// a method of that name up the type chain, public or not, preferring argCount parameters
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
					if (n == argCount) { found = m; break; }
					if (found == null && n == 0) found = m;
				}
			if (found == null && argCount == 0) found = FindMethod(type, name, 1);
			return methods[key] = found;
		}

		// calls a method by name as Unity's messages do; a method without parameters ignores the value
		internal static bool Message(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value != null ? 1 : 0);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null
				: new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			if (Call(mb, m, args) is IEnumerator e) mb.StartCoroutine(e);
			return true;
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException ex) { LogException(mb, m.Name, ex.InnerException); }
			catch (ArgumentException ex) { LogException(mb, m.Name, ex); }
			return null;
		}

		// Unity logs an exception thrown by a script and goes on
		internal static void LogException(MonoBehaviour mb, string where, Exception ex)
		{
			Console.WriteLine("[Unity] exception in " + mb.GetType().Name + "." + where + ": " + ex);
		}
	}
}
