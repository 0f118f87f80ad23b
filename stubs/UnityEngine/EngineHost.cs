// Stand-in for the Unity engine's player loop and scene host (not the real engine): the host drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static int suspend;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static bool inFrame;
		static string pendingLevel;

		public static event Action Resetting;
		public static event Action Frame;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if ((object)g.transform.parentT == null) DestroyNow(g);
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			Coroutine.all.Clear();
			invokes.Clear();
			doomed.Clear();
			scenes.Clear();
			pendingLevel = null;
			inFrame = false;
			suspend = 0;
			Input.pending.Clear();
			Input.released.Clear();
			Log.Clear();
			Errors.Clear();
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Social.Clear();
			Collider.Clear();
			PlayerPrefs.Load();
			Resetting?.Invoke();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 30f - 1e-3f);
			for (int i = 0; i < frames; i++) Step(1f / 30f);
		}

		/// <summary>
		/// Never calls FixedUpdate or LateUpdate, which Unity calls each frame, and runs trigger
		/// checks after Update rather than in the physics step before it as Unity does.
		/// </summary>
		public static void Step(float seconds)
		{
			inFrame = true;
			Time.frameCount++;
			Time.unscaledDeltaTime = seconds;
			// realtimeSinceStartup advances by the simulated step here, not by wall-clock time as
			// in Unity.
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.released.UnionWith(Input.pending);
			Input.pending.Clear();

			List<Component> live = new List<Component>();
			foreach (GameObject g in objects) live.AddRange(g.components);
			foreach (Component c in live)
				if (c is MonoBehaviour m && m.enabledNow && !m.destroyed && !m.started)
				{
					m.started = true;
					Call(m, "Start", null, false);
				}
			foreach (Component c in live)
				if (c is MonoBehaviour m && m.enabledNow && !m.destroyed && m.started) Call(m, "Update", null, false);
			Coroutine.RunFrame(false);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Remove(i) || i.owner == null) continue;
				Call(i.owner, i.method, null, false);
			}
			foreach (Component c in live)
				if (c is NavMeshAgent a && !a.destroyed && a.enabled && a.go.activeInHierarchy) a.Tick();
			if (Frame != null)
				foreach (Action handler in Frame.GetInvocationList())
					Guard(handler);
			Collider.CheckTriggers();
			Coroutine.RunFrame(true);
			FlushDoomed();
			while (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
				FlushDoomed();
			}
			Input.released.Clear();
			inFrame = false;
		}

		public static void SendToAll(string message, object arg = null)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) Send(g, message, arg, arg != null, false);
		}

		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Errors.Add(e);
			Debug.Write(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e.StackTrace);
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else LoadLevelNow(name);
		}

		static void LoadLevelNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if ((object)g.transform.parentT == null && !g.keep) DestroyNow(g);
			suspend++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Report(e);
			}
			finally
			{
				suspend--;
			}
			// Unlike Unity's LoadLevel, no OnLevelWasLoaded message is sent to the objects once
			// the new scene is built.
			foreach (GameObject g in objects.ToArray())
				if ((object)g.transform.parentT == null) SyncTree(g);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (inFrame || delay > 0f) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			else DestroyNow(obj);
		}

		static void FlushDoomed()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time && doomed.Remove(d)) DestroyNow(d.Key);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			// Destroying a Transform here destroys its whole GameObject, whereas Unity refuses to
			// destroy a Transform component and logs an error instead.
			if (obj is Transform t) obj = t.go;
			if (obj is GameObject g)
			{
				List<GameObject> tree = new List<GameObject>();
				Gather(g, tree);
				foreach (GameObject x in tree)
					foreach (Component c in x.components)
						if (c is MonoBehaviour m && m.enabledNow)
						{
							m.enabledNow = false;
							Call(m, "OnDisable", null, false);
						}
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray())
						DestroyComponent(c);
				foreach (GameObject x in tree)
				{
					x.destroyed = true;
					objects.Remove(x);
				}
				Transform p = g.transform.parentT;
				if ((object)p != null) p.children.Remove(g.transform);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Gather(GameObject g, List<GameObject> tree)
		{
			tree.Add(g);
			foreach (Transform child in g.transform.children) Gather(child.go, tree);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour m)
			{
				if (m.enabledNow)
				{
					m.enabledNow = false;
					Call(m, "OnDisable", null, false);
				}
				if (m.awoken) Call(m, "OnDestroy", null, false);
				Coroutine.Stop(m, null);
				invokes.RemoveAll(i => (object)i.owner == m);
			}
			c.destroyed = true;
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour m) Sync(m);
			foreach (Transform child in g.transform.children.ToArray()) SyncTree(child.go);
		}

		internal static void Sync(MonoBehaviour m)
		{
			if (suspend > 0 || m.destroyed) return;
			if (!m.awoken && m.go.activeInHierarchy)
			{
				m.awoken = true;
				Call(m, "Awake", null, false);
				if (m.destroyed) return;
			}
			bool active = m.go.activeInHierarchy;
			if (active && m.enabled && !m.enabledNow)
			{
				m.enabledNow = true;
				Call(m, "OnEnable", null, false);
			}
			else if (!(active && m.enabled) && m.enabledNow)
			{
				m.enabledNow = false;
				Call(m, "OnDisable", null, false);
			}
			if (!active) Coroutine.Stop(m, null);
		}

		internal static void Send(GameObject g, string method, object arg, bool hasArg, bool requireReceiver)
		{
			if (!g.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && Find(m.GetType(), method, hasArg) != null)
				{
					received = true;
					Call(m, method, arg, hasArg);
				}
			if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static MethodInfo Find(Type type, string name, bool hasArg)
		{
			var key = (type, name, hasArg);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo fallback = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					int n = mi.GetParameters().Length;
					if (n == (hasArg ? 1 : 0)) { found = mi; break; }
					if (n <= 1 && fallback == null) fallback = mi;
				}
			found = found ?? fallback;
			methods[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour m, string method, object arg, bool hasArg, bool startRoutine = true)
		{
			MethodInfo mi = Find(m.GetType(), method, hasArg);
			if (mi == null) return null;
			object result = null;
			try
			{
				int n = mi.GetParameters().Length;
				result = mi.Invoke(m, n == 0 ? null : new object[] { hasArg ? arg : null });
			}
			catch (Exception e)
			{
				Report(e);
			}
			// Any invoked method that returns an IEnumerator is started as a coroutine, Update
			// included, whereas Unity refuses Update as a coroutine.
			if (startRoutine && result is IEnumerator routine) return m.StartCoroutine(routine);
			return result;
		}
	}
}
