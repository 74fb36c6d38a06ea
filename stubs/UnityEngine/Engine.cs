// Stand-in for the Unity player loop. Not part of Unity's API: this is what the host program and the
// tests use to drive the engine stand-in (frames, input, prefabs, scene loads). See README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static string pendingLevel;
		static AsyncOperation pendingLoad;

		/// <summary>Set by Application.Quit; the host stops its loop on it.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Called after a scene load with the level's name: the host and tests build what that scene would hold.</summary>
		public static event Action<string> LevelLoaded;

		public class Invocation { public string method; public float due; }

		// ---- scene registry -------------------------------------------------------------------
		internal static void Register(GameObject go) { scene.Add(go); }
		internal static GameObject[] SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

		/// <summary>All live objects of the scene (for host and tests).</summary>

		/// <summary>Makes an object that stands for a prefab asset: it is outside the scene and runs no scripts;
		/// Resources.Load(path) answers it and Instantiate copies it into the scene.</summary>
		public static GameObject NewPrefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
			prefabs[path] = go;
			return go;
		}
		internal static Object FindAsset(string path)
		{
			Object o;
			return prefabs.TryGetValue(path, out o) && !Object.IsNull(o) ? o : null;
		}
		internal static GameObject NewAssetObject(string name) { return new GameObject(name, true); }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name); }
				catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return t;
			}
			return null;
		}

		// ---- lifecycle --------------------------------------------------------------------------
		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			behaviours.Add(b);
			RefreshBehaviour(b);
		}
		internal static void Track(Behaviour b) { behaviours.Add(b); }

		internal static void RefreshActivation(GameObject go)
		{
			if (go == null) return;
			foreach (Transform t in go.transform.AllInTree())
				foreach (Component c in t.gameObject_.components.ToArray())
					if (c is Behaviour) RefreshBehaviour((Behaviour)c);
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			if (b.destroyed || b.gameObject_ == null || b.gameObject_.destroyed) return;
			bool active = b.gameObject_.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Messages.Call(b, "Awake");
				active = b.gameObject_ != null && b.gameObject_.activeInHierarchy && !b.destroyed;
			}
			bool live = active && b.enabled;
			if (live != b.live)
			{
				b.live = live;
				Messages.Call(b, live ? "OnEnable" : "OnDisable");
			}
			if (!active && b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
		}

		// ---- frames -----------------------------------------------------------------------------
		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>Runs frames until the condition holds or the limit is reached; answers the condition.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !condition(); i++) Frame();
			return condition();
		}

		public static void Frame()
		{
			Input.BeginFrame();
			Time.Advance(FrameTime);

			foreach (Behaviour b in Live())
				if (!b.started) { b.started = true; Messages.Call(b, "Start"); }

			// FixedUpdate and the physics step run exactly once per frame here; Unity runs them as
			// many times, possibly zero, as fixed timesteps fit into the time that passed.
			foreach (Behaviour b in Live()) if (b.started) Messages.Call(b, "FixedUpdate");
			Physics.Step();

			foreach (Behaviour b in Live()) if (b.started) Messages.Call(b, "Update");
			RunInvokes();
			ResumeCoroutines();
			foreach (Behaviour b in Live()) if (b.started) Messages.Call(b, "LateUpdate");

			ProcessDestroys();
			ProcessLevelLoad();
			Input.EndFrame();
		}

		static Behaviour[] Live()
		{
			behaviours.RemoveAll(b => b.destroyed);
			return behaviours.Where(b => b.live && !b.destroyed).ToArray();
		}

		// ---- Invoke -----------------------------------------------------------------------------
		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			mb.invocations.Add(new Invocation { method = method, due = Time.time + time });
		}
		static void RunInvokes()
		{
			foreach (Behaviour b in behaviours.ToArray())
			{
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb == null || mb.destroyed || mb.invocations.Count == 0) continue;
				foreach (Invocation inv in mb.invocations.ToArray())
				{
					if (inv.due > Time.time || !mb.invocations.Contains(inv)) continue;
					mb.invocations.Remove(inv);
					// A name with no matching method is skipped silently here; Unity logs an error
					// that the invoked method couldn't be called.
					Messages.Call(mb, inv.method);
					if (mb.destroyed) break;
				}
			}
		}

		// ---- coroutines -------------------------------------------------------------------------
		// A coroutine that yielded null (or any plain value) resumes at the next frame.
		class NextFrame { public int frame; }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			owner.coroutines.Add(co);
			coroutines.Add(co);
			Step(co);
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; break; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				// Every yielded value other than a nested IEnumerator or an AsyncOperation resumes
				// at the next frame; Unity instead waits on what a yielded YieldInstruction such
				// as WaitForSeconds or WaitForEndOfFrame asks for.
				co.waitFor = y is AsyncOperation ? y : new NextFrame { frame = Time.frameCount + 1 };
				break;
			}
			if (co.done)
			{
				co.owner.coroutines.Remove(co);
				coroutines.Remove(co);
			}
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) { coroutines.Remove(co); co.owner.coroutines.Remove(co); continue; }
				if (co.owner.destroyed || co.owner.gameObject_ == null || !co.owner.gameObject_.activeInHierarchy) { co.done = true; continue; }
				object w = co.waitFor;
				bool ready = w is NextFrame ? Time.frameCount >= ((NextFrame)w).frame : ((AsyncOperation)w).isDone;
				if (ready) Step(co);
			}
		}

		// ---- destroy ----------------------------------------------------------------------------
		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroys()
		{
			foreach (var p in pendingDestroy.ToArray())
			{
				if (p.Value > Time.time) continue;
				pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Transform[] tree = go.transform.AllInTree().ToArray();
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject_.components.ToArray()) EndComponent(c);
				foreach (Transform t in tree)
				{
					foreach (Component c in t.gameObject_.components) c.destroyed = true;
					t.gameObject_.destroyed = true;
					scene.Remove(t.gameObject_);
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) return;
				EndComponent(comp);
				comp.destroyed = true;
				if (comp.gameObject_ != null) comp.gameObject_.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void EndComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			if (b.live) { b.live = false; Messages.Call(b, "OnDisable"); }
			if (b.awoken) Messages.Call(b, "OnDestroy");
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null) { mb.StopAllCoroutines(); mb.invocations.Clear(); }
		}

		// ---- scene loads ------------------------------------------------------------------------
		internal static AsyncOperation RequestLevel(string name)
		{
			pendingLevel = name;
			pendingLoad = new AsyncOperation();
			return pendingLoad;
		}

		static void ProcessLevelLoad()
		{
			if (pendingLevel == null) return;
			string level = pendingLevel; AsyncOperation op = pendingLoad;
			pendingLevel = null; pendingLoad = null;
			foreach (GameObject go in SceneObjects())
				if (go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			Application.SetLoadedLevel(level);
			Time.LevelLoaded();
			if (LevelLoaded != null) LevelLoaded(level);
			int index = Application.loadedLevel;
			foreach (GameObject go in SceneObjects()) Messages.Send(go, "OnLevelWasLoaded", index);
			op.isDone = true;
		}

		// ---- reset --------------------------------------------------------------------------------
		/// <summary>Destroys every object and asset the engine holds and restarts time, input and the
		/// application's state, as a fresh start of the player would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects()) if (go.transform.parentTransform == null) DestroyNow(go);
			scene.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroy.Clear(); prefabs.Clear();
			pendingLevel = null; pendingLoad = null; QuitRequested = false; LevelLoaded = null;
			Time.Reset(); Input.Reset(); Application.Reset(); Physics.Reset(); Debug.Reset(); PlayerPrefs.Reset(); Resources.Reset(); Screen.Reset(); QualitySettings.Reset();
			// Unity seeds its generator differently at each start; this stub restarts from the
			// fixed seed 0.
			Random.seed = 0;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>Finds and calls messages by name on the concrete type and its bases, private ones too.</summary>
	internal static class Messages
	{
		static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo[] found;
			if (cache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
				if (list.Count > 0) break;
			}
			found = list.ToArray();
			cache[key] = found;
			return found;
		}

		internal static bool Has(Component c, string name) { return Find(c.GetType(), name).Length > 0; }

		/// <summary>Calls the message if the component has it; a coroutine it answers is started; exceptions are
		/// logged, as Unity does.</summary>
		internal static void Call(Component c, string name) { Run(c, name, null); }

		static void Run(Component c, string name, object value)
		{
			object r = Invoke(c, name, value);
			MonoBehaviour mb = c as MonoBehaviour;
			if (r is IEnumerator && mb != null && mb.gameObject_ != null && mb.gameObject_.activeInHierarchy)
				Engine.StartCoroutine(mb, (IEnumerator)r);
		}

		/// <summary>Calls the method and answers its result.</summary>
		static object Invoke(Component c, string name, object value)
		{
			MethodInfo[] ms = Find(c.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = Pick(ms, value);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		static MethodInfo Pick(MethodInfo[] ms, object value)
		{
			if (value != null)
				foreach (MethodInfo m in ms)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (ps[0].ParameterType.IsInstanceOfType(value) || IsNumeric(value, ps[0].ParameterType))) return m;
				}
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) return m;
			return ms[0];
		}

		static bool IsNumeric(object v, Type t) { return v is IConvertible && (t.IsPrimitive || t.IsEnum) && !(v is string); }

		static object Convert(object v, Type t)
		{
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			try { return t.IsEnum ? Enum.ToObject(t, v) : System.Convert.ChangeType(v, t); }
			catch (Exception) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		}

		/// <summary>Sends to every component of the object that has the method; answers whether one had it.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				if (!Has(c, name)) continue;
				any = true;
				Run(c, name, value);
			}
			return any;
		}
	}
}
