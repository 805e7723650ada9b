// Engine stand-in: the one world of the process (life cycle, frame loop, messages, invokes, coroutines, destroy) and the Host driving it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal class InvokeEntry { public MonoBehaviour owner; public string method; public float due, rate; }

	internal static class World
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<GameObject> clicks = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingLoad;
		static float fixedAccumulator;

		internal static bool Live(GameObject go) { return (object)go != null && !go.template && !go.destroyed && go.activeInHierarchy; }

		internal static IEnumerable<GameObject> AllLive()
		{
			var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				if (!Live(go)) continue;
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].go);
			}
		}

		// Messages: methods found by name on the script's class and its bases (any access), cached per type.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t.Assembly != typeof(World).Assembly && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		internal static bool Call(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour)) return false;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			catch (ArgumentException ex) { LogException(ex); }
			return true;
		}

		internal static void LogException(Exception e)
		{
			var stack = (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" UnityEngine."));
			Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", stack).TrimEnd());
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool requireReceiver)
		{
			if (!Live(go)) return;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) any |= Call(c, name, arg);
			if (!any && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static GameObject Find(string path)
		{
			if (path.Contains('/'))
			{
				string[] parts = path.Trim('/').Split('/');
				GameObject go = roots.Find(r => r.name == parts[0] && Live(r));
				for (int i = 1; i < parts.Length && go != null; i++)
					go = go.transform.children.Find(c => c.go.name == parts[i] && c.go.activeSelf)?.go;
				return go;
			}
			return AllLive().FirstOrDefault(g => g.name == path);
		}

		// Life cycle: bring a component in line with its object (Awake on first activity, OnEnable/OnDisable on changes).
		internal static void Activate(Component c)
		{
			if (c.destroyed || c.go.template || c.go.destroyed) return;
			bool live = c.go.activeInHierarchy;
			if (live && !c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour mb) { behaviours.Add(mb); Call(mb, "Awake"); }
				live = Live(c.go) && !c.destroyed;
			}
			if (c is Behaviour b)
			{
				bool on = live && b.enabled && c.awoken;
				if (on && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
				else if (!on && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
			}
			if (!live && c is MonoBehaviour m2) StopCoroutines(m2);
		}

		internal static void Refresh(GameObject go)
		{
			if (go.template || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Activate(c);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.go);
		}

		// Destroy: deferred to the end of the frame; OnDisable/OnDestroy, children too.
		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			if (obj is GameObject go) { if (go.pendingDestroy) return; go.pendingDestroy = true; }
			toDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				Kill(go);
				Transform t = go.transform;
				if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(go);
				t.parentT = null;
			}
			else if (obj is Component c) { if (c is Transform) return; KillComponent(c); c.go.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) KillComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.go);
			go.destroyed = true;
		}

		static void KillComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken) Call(mb, "OnDestroy");
				invokes.RemoveAll(i => i.owner == mb);
				StopCoroutines(mb);
			}
			c.destroyed = true;
		}

		static void FlushDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			behaviours.RemoveAll(b => b.destroyed);
			Physics.colliders.RemoveAll(c => c.destroyed);
			Physics.bodies.RemoveAll(r => r.destroyed);
		}

		// Invokes (scaled time).
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.rate < 0f) invokes.Remove(i);
				else i.due = i.rate > 0f ? i.due + i.rate : Time.time + 1e-4f;
				if (!Live(i.owner.go)) continue;
				if (!Call(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// Coroutines.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!Live(owner.go))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			for (int i = coroutines.Count - 1; i >= 0; i--)
				if (coroutines[i].owner == owner) { coroutines[i].done = true; coroutines.RemoveAt(i); }
		}

		static void Step(Coroutine co)
		{
			co.stepped = Time.frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt;
				case WWW w: return w.isDone;
				case AsyncOperation a: return a.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !Live(co.owner.go)) { co.done = true; coroutines.Remove(co); continue; }
				if ((co.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && co.stepped == Time.frameCount) continue;
				if (Ready(co)) Step(co);
			}
		}

		static void Run(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.onEnabled && b.started && !b.destroyed) Call(b, message);
		}

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			float scaled = dt * Time.timeScale;
			Time.deltaTime = scaled;
			Time.time += scaled;
			Input.BeginFrame();

			WWW.AwaitInFlight();
			AndroidBridge.Deliver();
			foreach (GameObject go in clicks.ToArray()) SendMessage(go, "OnClick", null, false);
			clicks.Clear();

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.onEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }

			fixedAccumulator += Math.Min(scaled, 1f / 3f);
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Run("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = scaled;

			Run("Update");
			RunInvokes();
			RunCoroutines(false);
			Run("LateUpdate");
			// Called once per frame here; Unity calls OnGUI several times a frame, once per GUI
			// event such as layout and repaint.
			Run("OnGUI");
			RunCoroutines(true);
			// Destroys run after the end-of-frame coroutines, so those still see objects destroyed
			// this frame. Unity completes destroys before rendering, which comes ahead of
			// WaitForEndOfFrame.
			FlushDestroys();
			if (pendingLevel != null) LoadPendingLevel();
			Input.EndFrame();
		}

		static void LoadPendingLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in roots.ToArray()) if (!go.dontDestroy) DestroyNow(go);
			FlushDestroys();
			Loader.LoadLevel(name);
			// The async load completes at the end of the frame that requested it, with progress
			// jumping straight to 1, while Unity loads over later frames.
			if (pendingLoad != null) { pendingLoad.isDone = true; pendingLoad.progress = 1f; pendingLoad = null; }
		}

		internal static void Reset()
		{
			foreach (GameObject go in roots) MarkDead(go);
			roots.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			clicks.Clear();
			toDestroy.Clear();
			methods.Clear();
			pendingLevel = null;
			pendingLoad = null;
			fixedAccumulator = 0f;
			Physics.Reset();
			Input.Reset();
			Time.Reset();
			AndroidBridge.Clear();
			Loader.ClearCache();
			Host.QuitRequested = false;
		}

		static void MarkDead(GameObject go)
		{
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDead(child.go);
			go.destroyed = true;
		}
	}

	// The host's side (example/Player and tests): start a level, run frames, press keys, click objects.
	public static class Host
	{
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static string PrefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		public static bool QuitRequested { get; internal set; }

		public static void LoadLevel(string name)
		{
			World.Reset();
			PlayerPrefs.Load();
			Loader.LoadLevel(name);
		}
		public static void Frame(float dt) { World.Frame(dt); }
		public static void Advance(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-5f; t += dt) Frame(Math.Min(dt, seconds - t));
		}
		public static void PressKey(KeyCode key) { Input.Pending(0).keys.Add(key); }
		public static bool Click(string path)
		{
			GameObject go = World.Find(path);
			if (go == null) return false;
			World.clicks.Add(go);
			return true;
		}
		public static void Swipe(float dx, float dy)
		{
			Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			Input.Frame f = Input.Pending(0);
			f.down = true; f.mouse = centre;
			Input.Pending(1).mouse = centre + new Vector3(dx, dy, 0f);
			Input.Pending(2).up = true;
		}
		public static IEnumerable<GameObject> Roots() { return World.roots.ToArray(); }
	}
}
