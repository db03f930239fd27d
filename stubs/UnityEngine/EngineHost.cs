// Stand-in for the Unity engine: EngineHost, the stand-in's own player. It keeps the objects of the scene, drives the
// life cycle (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke,
// SendMessage, delayed Destroy and scene loading, and runs the frame loop for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		class SceneEntry { public int index; public string name; public Action setup; }
		class PendingInvoke { public MonoBehaviour target; public string method; public float due; public int frame; }
		class PendingDestroy { public Object obj; public float due; }

		static string s_DataPath;
		static readonly object s_LogLock = new object();
		static System.IO.TextWriter s_Out = Console.Out;

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
		static List<PendingDestroy> s_DestroyQueue = new List<PendingDestroy>();
		static List<SceneEntry> s_Scenes = new List<SceneEntry>();
		static Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object>();
		static List<Component> s_Deferred = new List<Component>();
		static SceneEntry s_PendingLoad;
		static List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();
		static bool s_Loading;
		static bool s_InEndOfFrame;
		internal static bool s_Quit;
		internal static SceneManagement.Scene s_ActiveScene;

		public static event Action<string> LogMessage;

		public static string DataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					s_DataPath = string.IsNullOrEmpty(env) ? System.IO.Path.GetFullPath(".gamedata") : env;
				}
				return s_DataPath;
			}
			set { s_DataPath = value; PlayerPrefs.s_Data = null; }
		}

		public static bool IsLoadingScene { get { return s_Loading; } }

		public static bool QuitRequested { get { return s_Quit; } }

		internal static void WriteLog(string line)
		{
			lock (s_LogLock)
			{
				s_Out.WriteLine(line);
				s_Out.Flush();
			}
			Action<string> h = LogMessage;
			if (h != null) h(line);
		}

		// ---- registries ----

		public static void RegisterScene(int buildIndex, string name, Action setup)
		{
			s_Scenes.RemoveAll(e => e.index == buildIndex);
			s_Scenes.Add(new SceneEntry { index = buildIndex, name = name, setup = setup });
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_Template = true;
			return go;
		}

		public static void RegisterPrefab(string path, Object prefab) { s_Prefabs[path] = prefab; }

		public static Object GetPrefab(string path)
		{
			Object o;
			return s_Prefabs.TryGetValue(path, out o) ? o : null;
		}

		internal static void RegisterGameObject(GameObject go) { s_Objects.Add(go); }

		internal static List<GameObject> LiveGameObjects()
		{
			List<GameObject> r = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && !go.IsTemplate) r.Add(go);
			return r;
		}

		internal static List<Object> FindLive(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in LiveGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { r.Add(go); continue; }
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) r.Add(c);
			}
			return r;
		}

		// ---- messages ----

		static Dictionary<(Type, string, Type), MethodInfo> s_MessageCache = new Dictionary<(Type, string, Type), MethodInfo>();

		// Finds the method Unity would call for a message: by name, private ones included, the most-derived declaration winning.
		internal static MethodInfo FindMethod(Type type, string name, Type argType)
		{
			(Type, string, Type) key = (type, name, argType);
			MethodInfo found;
			lock (s_MessageCache)
				if (s_MessageCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && argType != null && (ps[0].ParameterType.IsAssignableFrom(argType) || argType == typeof(object))))
					{
						if (found == null || (found.GetParameters().Length == 0 && ps.Length == 1)) found = m;
					}
				}
				if (found != null) break;
			}
			lock (s_MessageCache) s_MessageCache[key] = found;
			return found;
		}

		internal static bool Invoke(MethodInfo m, object target, object arg, out object result)
		{
			result = null;
			try
			{
				result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { arg }, null);
				return true;
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				return false;
			}
		}

		static void Send(Component c, string message) { Send(c, message, null, null); }

		static void Send(Component c, string message, Type argType, object arg)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = FindMethod(c.GetType(), message, argType);
			object r;
			if (m != null) Invoke(m, c, arg, out r);
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), methodName, hasValue ? (value == null ? typeof(object) : value.GetType()) : null);
				if (m == null) continue;
				any = true;
				object r;
				Invoke(m, c, value, out r);
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- components and activation ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.m_Transform;
			if (type == typeof(RectTransform)) return MakeRectTransform(go);
			if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: cannot add a component of type " + type.Name);
				return null;
			}
			if (type.Namespace == "UnityEngine.UI") MakeRectTransform(go);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && go.Get(req.m_Type0) == null) AddComponent(go, req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			if (go.IsTemplate) return c;
			// While a scene's setup runs, a new component is only queued, and its scene fields,
			// Awake and OnEnable come after setup returns; Unity's AddComponent calls Awake, and
			// OnEnable on an active object, before it returns.
			if (s_Loading)
			{
				c.m_Deferred = true;
				s_Deferred.Add(c);
				return c;
			}
			FillSceneFields(c);
			if (go.activeInHierarchy && !c.m_Destroyed) Wake(c);
			return c;
		}

		static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) s_Behaviours.Add(mb);
		}

		static RectTransform MakeRectTransform(GameObject go)
		{
			RectTransform rt = go.m_Transform as RectTransform;
			if (rt != null) return rt;
			Transform old = go.m_Transform;
			rt = new RectTransform();
			rt.m_GameObject = go;
			rt.CopyFrom(old);
			rt.m_Parent = old.m_Parent;
			rt.m_Children = old.m_Children;
			foreach (Transform ch in rt.m_Children) ch.m_Parent = rt;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			go.m_Components[0] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
			return rt;
		}

		// Awake (once) and OnEnable, when the component's object is active in the hierarchy.
		static void Wake(Component c)
		{
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				Send(c, "Awake");
			}
			if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
			if (!c.m_EnableCalled && c.IsEnabledSelf)
			{
				c.m_EnableCalled = true;
				Send(c, "OnEnable");
			}
		}

		static void Disable(Component c)
		{
			if (!c.m_EnableCalled) return;
			c.m_EnableCalled = false;
			Send(c, "OnDisable");
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.m_Enabled == value) return;
			b.m_Enabled = value;
			if (b.m_Deferred || b.m_GameObject == null || b.m_Destroyed || !b.m_GameObject.activeInHierarchy || b.m_GameObject.IsTemplate) return;
			if (value) Wake(b);
			else Disable(b);
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> r = new List<GameObject>();
			AddSubtree(go.m_Transform, r);
			return r;
		}

		static void AddSubtree(Transform t, List<GameObject> r)
		{
			r.Add(t.m_GameObject);
			foreach (Transform c in t.m_Children) AddSubtree(c, r);
		}

		static bool[] ActiveStates(List<GameObject> list)
		{
			bool[] r = new bool[list.Count];
			for (int i = 0; i < r.Length; i++) r[i] = list[i].activeInHierarchy;
			return r;
		}

		static void ApplyActivation(List<GameObject> list, bool[] before)
		{
			for (int i = 0; i < list.Count; i++)
			{
				GameObject g = list[i];
				if (g.m_Destroyed || g.IsTemplate) continue;
				bool now = g.activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Destroyed || c.m_Deferred) continue;
					if (now)
					{
						if (g.activeInHierarchy) Wake(c);
					}
					else
					{
						Disable(c);
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null, null);
					}
				}
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_ActiveSelf == value) return;
			List<GameObject> sub = Subtree(go);
			bool[] before = ActiveStates(sub);
			go.m_ActiveSelf = value;
			ApplyActivation(sub, before);
		}

		internal static void Link(Transform child, Transform parent)
		{
			if (child.m_Parent != null) child.m_Parent.m_Children.Remove(child);
			child.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(child);
		}

		internal static void Reparent(Transform child, Transform parent)
		{
			List<GameObject> sub = Subtree(child.m_GameObject);
			bool[] before = ActiveStates(sub);
			Link(child, parent);
			ApplyActivation(sub, before);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj == null) return;
			s_DestroyQueue.Add(new PendingDestroy { obj = obj, due = Time.time + t });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject) DestroyGameObject((GameObject)obj);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (!c.m_GameObject.IsTemplate)
			{
				Disable(c);
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null, null);
				if (c.m_Awoken) Send(c, "OnDestroy");
			}
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
			if (c is MonoBehaviour) s_Behaviours.Remove((MonoBehaviour)c);
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> sub = Subtree(go);
			if (!go.IsTemplate)
			{
				foreach (GameObject g in sub)
					foreach (Component c in g.m_Components.ToArray())
					{
						Disable(c);
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null, null);
					}
				foreach (GameObject g in sub)
					foreach (Component c in g.m_Components.ToArray())
						if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
			}
			if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
			foreach (GameObject g in sub)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components)
				{
					c.m_Destroyed = true;
					if (c is MonoBehaviour) s_Behaviours.Remove((MonoBehaviour)c);
				}
			}
			s_Objects.RemoveAll(g => g.m_Destroyed);
		}

		// ---- coroutines and Invoke ----

		internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string methodName, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), methodName, value == null ? typeof(object) : value.GetType());
			object r = null;
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Invoke(m, mb, value, out r);
			return r as IEnumerator;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(mb, routine, methodName);
			s_Coroutines.Add(co);
			StepCoroutine(co);
			return co;
		}

		static void StepCoroutine(Coroutine co)
		{
			if (co.m_Done) return;
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				more = false;
			}
			if (co.m_Done) return;
			if (!more)
			{
				co.m_Done = true;
				s_Coroutines.Remove(co);
				foreach (Coroutine w in s_Coroutines.ToArray())
					if (w.m_Wait == co && !w.m_Done && w.m_Owner && w.m_Owner.m_GameObject.activeInHierarchy) StepCoroutine(w);
				return;
			}
			object y = co.m_Routine.Current;
			co.m_ResumeFrame = Time.frameCount + 1;
			if (y is IEnumerator)
			{
				Coroutine nested = StartCoroutine(co.m_Owner, (IEnumerator)y, null);
				y = nested != null && !nested.m_Done ? nested : null;
			}
			else if (y is WaitForSeconds) co.m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
			else if (y is WaitForEndOfFrame) co.m_ResumeFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
			co.m_Wait = y;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WaitForSeconds) return Time.frameCount >= co.m_ResumeFrame && Time.time >= co.m_ResumeTime;
			return Time.frameCount >= co.m_ResumeFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (!co.m_Owner || !co.m_Owner.m_GameObject.activeInHierarchy)
				{
					co.m_Done = true;
					s_Coroutines.Remove(co);
					continue;
				}
				if ((co.m_Wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (Ready(co)) StepCoroutine(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, string methodName, IEnumerator routine, Coroutine which)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!ReferenceEquals(co.m_Owner, mb)) continue;
				if (methodName != null && co.m_MethodName != methodName) continue;
				if (routine != null && co.m_Routine != routine) continue;
				if (which != null && co != which) continue;
				co.m_Done = true;
				s_Coroutines.Remove(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string methodName, float time)
		{
			s_Invokes.Add(new PendingInvoke { target = mb, method = methodName, due = Time.time + time, frame = Time.frameCount });
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke p in s_Invokes.ToArray())
			{
				if (!p.target) { s_Invokes.Remove(p); continue; }
				if (Time.time < p.due || Time.frameCount <= p.frame) continue;
				s_Invokes.Remove(p);
				MethodInfo m = FindMethod(p.target.GetType(), p.method, null);
				object r;
				if (m == null || m.GetParameters().Length != 0) Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
				else Invoke(m, p.target, null, out r);
			}
		}

		// ---- scenes ----

		static SceneEntry FindScene(int index, string name)
		{
			foreach (SceneEntry e in s_Scenes)
				if ((name == null && e.index == index) || (name != null && (e.name == name || e.name.EndsWith("/" + name)))) return e;
			return null;
		}

		internal static AsyncOperation RequestLoad(int index, string name)
		{
			SceneEntry e = FindScene(index, name);
			if (e == null)
			{
				Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			s_PendingLoad = e;
			AsyncOperation op = new AsyncOperation();
			s_PendingOps.Add(op);
			return op;
		}

		static void LoadNow(SceneEntry e)
		{
			foreach (GameObject go in LiveGameObjects())
				if (go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_Destroyed) DestroyGameObject(go);
			s_ActiveScene = new SceneManagement.Scene(e.index, e.name);
			s_Loading = true;
			s_Deferred = new List<Component>();
			try { if (e.setup != null) e.setup(); }
			catch (Exception ex) { Debug.LogError(ex.ToString()); }
			finally { s_Loading = false; }
			List<Component> list = s_Deferred;
			s_Deferred = new List<Component>();
			foreach (Component c in list) c.m_Deferred = false;
			foreach (Component c in list)
				if (!c.m_Destroyed && !c.m_GameObject.IsTemplate) FillSceneFields(c);
			foreach (Component c in list)
				if (!c.m_Destroyed && !c.m_GameObject.IsTemplate && c.m_GameObject.activeInHierarchy) Wake(c);
		}

		// ---- the frame ----

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started || !mb.m_Awoken || mb.m_Destroyed || mb.m_Deferred || !mb.isActiveAndEnabled || mb.m_GameObject.IsTemplate) continue;
				mb.m_Started = true;
				Send(mb, "Start");
			}
		}

		static void RunPhase(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled || mb.m_GameObject.IsTemplate) continue;
				if (FindMethod(mb.GetType(), message, null) != null) Send(mb, message);
			}
		}

		/// <summary>
		/// Each frame runs FixedUpdate and Physics.Simulate exactly once, with fixedDeltaTime set
		/// to the frame's own step, and deltaTime is that given step rather than measured time;
		/// Unity runs FixedUpdate on its own fixed timestep, zero or more times per frame, and
		/// measures deltaTime.
		/// </summary>
		static void Frame(float dt, bool stepped)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.fixedDeltaTime = dt;
			Time.time += dt;
			if (stepped) Time.s_SteppedSeconds += dt;
			Input.NextFrame();
			RunStarts();
			RunPhase("FixedUpdate");
			Physics.Simulate(dt);
			RunStarts();
			RunPhase("Update");
			RunInvokes();
			RunCoroutines(false);
			RunPhase("LateUpdate");
			s_InEndOfFrame = true;
			RunCoroutines(true);
			s_InEndOfFrame = false;
			foreach (PendingDestroy p in s_DestroyQueue.ToArray())
			{
				if (Time.time < p.due) continue;
				s_DestroyQueue.Remove(p);
				DestroyNow(p.obj);
			}
			if (s_PendingLoad != null)
			{
				SceneEntry e = s_PendingLoad;
				List<AsyncOperation> ops = s_PendingOps;
				s_PendingLoad = null;
				s_PendingOps = new List<AsyncOperation>();
				LoadNow(e);
				// Every pending operation goes from not done to done in this one step at the end
				// of the frame, with progress jumping straight to 1; Unity's asynchronous scene
				// loads advance over several frames.
				foreach (AsyncOperation op in ops) { op.progress = 1f; op.isDone = true; }
			}
		}

		public static void Step(int frames = 1, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < frames && !s_Quit; i++) Frame(deltaTime, true);
		}

		static void Paced(float seconds, int fps)
		{
			float end = Time.time + seconds;
			System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
			int n = 0;
			while (Time.time < end - 1e-4f && !s_Quit)
			{
				if (fps != FrameRate())
				{
					fps = FrameRate();
					n = 0;
					sw.Restart();
				}
				Frame(1f / fps, false);
				n++;
				int wait = (int)(n * 1000.0 / fps - sw.Elapsed.TotalMilliseconds);
				if (wait > 0) Thread.Sleep(wait);
			}
		}

		static int s_Fps = 30;

		// The game's Application.targetFrameRate when it sets one, else the player's own rate.
		static int FrameRate() { return Application.targetFrameRate > 0 ? Application.targetFrameRate : s_Fps; }

		public static void Run(System.IO.TextReader input, System.IO.TextWriter output, int fps = 30)
		{
			s_Out = output;
			s_Fps = fps;
			SceneEntry first = FindScene(0, null);
			if (first != null) LoadNow(first);
			else Debug.LogError("No scene 0 registered");
			Queue<string> lines = new Queue<string>();
			bool eof = false;
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null)
					lock (lines) lines.Enqueue(line);
				lock (lines) eof = true;
			});
			reader.IsBackground = true;
			reader.Start();
			System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
			long n = 0;
			int rate = FrameRate();
			while (!s_Quit)
			{
				if (rate != FrameRate())
				{
					rate = FrameRate();
					n = 0;
					sw.Restart();
				}
				string cmd = null;
				bool done;
				lock (lines)
				{
					if (lines.Count > 0) cmd = lines.Dequeue();
					done = eof && lines.Count == 0 && cmd == null;
				}
				if (done) break;
				if (cmd != null)
				{
					string res = Command(cmd);
					if (!string.IsNullOrEmpty(res))
						lock (s_LogLock) { s_Out.WriteLine(res); s_Out.Flush(); }
					if (s_Quit) break;
					n = 0;
					sw.Restart();
				}
				Frame(1f / rate, false);
				n++;
				int wait = (int)(n * 1000.0 / rate - sw.Elapsed.TotalMilliseconds);
				if (wait > 0) Thread.Sleep(wait);
			}
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && !mb.m_GameObject.IsTemplate) Send(mb, "OnApplicationQuit");
			lock (s_LogLock) s_Out.Flush();
			// The player's process ends here, as on a device, whatever threads (the broker link's) are still running.
			Environment.Exit(0);
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_Scenes.Clear();
			s_Prefabs.Clear();
			s_Deferred.Clear();
			s_PendingLoad = null;
			s_PendingOps.Clear();
			s_Loading = false;
			s_Quit = false;
			s_ActiveScene = default(SceneManagement.Scene);
			Physics.s_Contacts.Clear();
			Time.ResetClock();
			Input.Clear();
			PlayerPrefs.s_Data = null;
			SystemInfo.s_Id = null;
		}
	}
}
