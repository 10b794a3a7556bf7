// Stand-in for Unity's player loop and scene manager (engine not available here): the host steps frames and registers scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> _startQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly List<string> _sceneOrder = new List<string>();
		static readonly List<AsyncOperation> _loadOperations = new List<AsyncOperation>();
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		static string _pendingLoad;
		static bool _inFrame, _quitPending, _quitRequested, _sceneLoadedBefore;
		static int _building;

		static partial void OnReset();
		static partial void OnFixedStep(float dt);

		// ---- host API ----

		public static void RegisterScene(string name, Action build)
		{
			if (!_scenes.ContainsKey(name)) _sceneOrder.Add(name);
			_scenes[name] = build;
		}

		public static void LoadScene(string name) { if (IsKnownScene(name)) LoadNow(name); }

		public static bool quitRequested { get { return _quitRequested; } }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !_quitRequested; i++) RunFrame();
		}

		public static void Reset()
		{
			_inFrame = false;
			for (int pass = 0; pass < 4; pass++)
				foreach (GameObject go in GameObjects.ToArray())
					if (go && go.transform._parent == null) DestroyNow(go);
			GameObjects.Clear(); _behaviours.Clear(); _startQueue.Clear(); _coroutines.Clear(); _destroyQueue.Clear();
			_scenes.Clear(); _sceneOrder.Clear(); _loadOperations.Clear();
			_pendingLoad = null; _quitPending = _quitRequested = _sceneLoadedBefore = false; _building = 0;
			Time.ResetClock();
			Application.ResetState();
			Screen.SetResolution(1024, 768, false);
			PlayerPrefs.Unload();
			OnReset();
		}

		// ---- scenes ----

		static bool IsKnownScene(string name)
		{
			if (name != null && _scenes.ContainsKey(name)) return true;
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		internal static bool RequestLoad(string name, AsyncOperation op)
		{
			if (!IsKnownScene(name)) return false;
			_pendingLoad = name;
			if (op != null) _loadOperations.Add(op);
			return true;
		}

		// the name is a registered scene's
		static void LoadNow(string name)
		{
			Action build = _scenes[name];
			foreach (GameObject go in GameObjects.ToArray())
				if (go && go.transform._parent == null && !go._dontDestroyOnLoad) DestroyNow(go);
			int index = _sceneOrder.IndexOf(name);
			Application.SetLoadedLevel(name, index);
			_building++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { _building--; }
			ActivateRoots();
			if (_sceneLoadedBefore)
				foreach (MonoBehaviour mb in _behaviours.ToArray())
					if (mb && mb._gameObject.activeInHierarchy) Send(mb, "OnLevelWasLoaded", index);
			_sceneLoadedBefore = true;
		}

		static void ActivateRoots()
		{
			if (_building > 0) return;
			foreach (GameObject go in GameObjects.ToArray())
				if (go && go.transform._parent == null && go._activeSelf) Activate(go);
		}

		internal static void RequestQuit()
		{
			if (_inFrame) _quitPending = true; else DoQuit();
		}

		static void DoQuit()
		{
			if (_quitRequested) return;
			_quitRequested = true;
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb && mb._gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
		}

		// ---- the frame ----

		static void RunFrame()
		{
			_inFrame = true;
			Time.BeginFrame();
			RunStarts();

			Time._inFixedStep = true;
			while (Time._fixedTime + Time.fixedDeltaTime <= Time._time + 1e-7)
			{
				Time._fixedTime += Time.fixedDeltaTime;
				ForLive("FixedUpdate");
				OnFixedStep(Time.fixedDeltaTime);
			}
			Time._inFixedStep = false;

			ForLive("Update");
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c._since >= Time.frameCount) continue;
				if (c._wait == Coroutine.Wait.NextFrame || (c._wait == Coroutine.Wait.Seconds && Time._time >= c._until)
					|| (c._wait == Coroutine.Wait.Other && c._waitingOn is AsyncOperation op && op.isDone))
					Advance(c);
			}
			ForLive("LateUpdate");
			ForLive("OnGUI");

			foreach (Coroutine c in _coroutines.ToArray())
				if (c._wait == Coroutine.Wait.EndOfFrame) Advance(c);
			foreach (KeyValuePair<Object, double> d in _destroyQueue.ToArray())
				if (d.Value <= Time._time) { _destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (_pendingLoad != null)
			{
				string name = _pendingLoad;
				_pendingLoad = null;
				LoadNow(name);
				foreach (AsyncOperation op in _loadOperations) op.isDone = true;
				_loadOperations.Clear();
			}
			if (_quitPending) { _quitPending = false; DoQuit(); }
			_inFrame = false;
		}

		static void RunStarts()
		{
			while (_startQueue.Count > 0)
			{
				MonoBehaviour[] queue = _startQueue.ToArray();
				_startQueue.Clear();
				foreach (MonoBehaviour mb in queue)
				{
					mb._startQueued = false;
					if (mb && mb._live && !mb._started) { mb._started = true; Send(mb, "Start"); }
				}
			}
		}

		static void ForLive(string message)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._live && mb._started && !mb._destroyed) Send(mb, message);
		}

		// ---- object lifecycle ----

		internal static void Register(GameObject go) { GameObjects.Add(go); }

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (!go) return null;
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type '" + type + "'");
				return null;
			}
			if (type == typeof(Transform)) return null;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0);
			Component c = (Component)Cloner.CreateInstance(type);
			c._gameObject = go;
			go._components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Cloner.FillSerializedDefaults(mb, 0);
				_behaviours.Add(mb);
				if (_building == 0 && go.activeInHierarchy) Wake(mb);
			}
			return c;
		}

		internal static void AddClonedBehaviour(MonoBehaviour mb) { _behaviours.Add(mb); }

		static void Wake(MonoBehaviour mb)
		{
			if (!mb._awoken) { mb._awoken = true; Send(mb, "Awake"); }
			Refresh(mb);
		}

		// Brings OnEnable/OnDisable in line with enabled and activeInHierarchy.
		internal static void Refresh(MonoBehaviour mb)
		{
			bool live = !mb._destroyed && mb._awoken && mb._enabled && mb._gameObject.activeInHierarchy;
			if (live == mb._live) return;
			mb._live = live;
			if (live)
			{
				if (!mb._started && !mb._startQueued) { mb._startQueued = true; _startQueue.Add(mb); }
				Send(mb, "OnEnable");
			}
			else Send(mb, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			if (_building > 0) return;
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour mb && mb && go.activeInHierarchy) Wake(mb);
			foreach (Transform child in go.transform.Children())
				if (child._gameObject._activeSelf && child._gameObject.activeInHierarchy) Activate(child._gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour mb && mb)
				{
					Refresh(mb);
					StopCoroutines(mb);
				}
			foreach (Transform child in go.transform.Children())
				if (child._gameObject._activeSelf) Deactivate(child._gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time._time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> branch = new List<GameObject>();
				CollectBranch(go, branch);
				foreach (GameObject g in branch)
					foreach (Component c in g._components.ToArray())
						if (c is MonoBehaviour mb && mb._live) { mb._live = false; Send(mb, "OnDisable"); }
				foreach (GameObject g in branch)
					foreach (Component c in g._components.ToArray())
						if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed) Send(mb, "OnDestroy");
				go.transform.DetachForDestroy();
				foreach (GameObject g in branch)
				{
					foreach (Component c in g._components.ToArray()) Forget(c);
					g._destroyed = true;
					GameObjects.Remove(g);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null && comp._gameObject != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb._live) { mb._live = false; Send(mb, "OnDisable"); }
				if (mb != null && mb._awoken && !mb._destroyed) Send(mb, "OnDestroy");
				Forget(comp);
				comp._gameObject._components.Remove(comp);
				return;
			}
			obj._destroyed = true;
		}

		static void CollectBranch(GameObject go, List<GameObject> branch)
		{
			branch.Add(go);
			foreach (Transform child in go.transform._children) CollectBranch(child._gameObject, branch);
		}

		static void Forget(Component c)
		{
			c._destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb is null) return;
			_behaviours.Remove(mb);
			_startQueue.Remove(mb);
			StopCoroutines(mb);
		}

		// ---- messages by reflection (private methods too) ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found;
			if (_methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			_methods[(type, name)] = found;
			return found;
		}

		internal static object Call(Object target, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg))
				{
					Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": the parameter is a " + arg.GetType().Name + ", not a " + pt.Name + ".");
					return null;
				}
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
			catch (Exception e) { Debug.LogException(e, target); }
			return null;
		}

		// Calls a message on one behaviour; a message written as a coroutine is started as one.
		static bool Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m == null) return false;
			object r = Call(mb, m, arg);
			if (r is IEnumerator e && mb && mb._gameObject.activeInHierarchy) StartCoroutine(mb, e);
			return true;
		}

		internal static bool SendMessageTo(GameObject go, string message, object arg)
		{
			if (!go || !go.activeInHierarchy) return false;
			bool found = false;
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour mb && mb) found |= Send(mb, message, arg);
			return found;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner || !owner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { _owner = owner, _routine = routine };
			_coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			if (c._wait == Coroutine.Wait.Done) return;
			bool more;
			try { more = c._routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e, c._owner); more = false; }
			if (c._wait == Coroutine.Wait.Done) return;
			if (!more) { Finish(c); return; }
			object y = c._routine.Current;
			c._since = Time.frameCount;
			c._waitingOn = null;
			c._wait = Coroutine.Wait.NextFrame;
			if (y is WaitForSeconds ws) { c._wait = Coroutine.Wait.Seconds; c._until = Time._time + ws._seconds; }
			else if (y is WaitForEndOfFrame) c._wait = Coroutine.Wait.EndOfFrame;
			else if (y is IEnumerator nested && c._owner) y = StartCoroutine(c._owner, nested);
			if (y is Coroutine sub && sub._wait != Coroutine.Wait.Done) { c._wait = Coroutine.Wait.Other; c._waitingOn = sub; sub._waiters.Add(c); }
			else if (y is AsyncOperation) { c._wait = Coroutine.Wait.Other; c._waitingOn = y; }
		}

		static void Finish(Coroutine c)
		{
			c._wait = Coroutine.Wait.Done;
			_coroutines.Remove(c);
			foreach (Coroutine w in c._waiters.ToArray())
				if (w._wait == Coroutine.Wait.Other && w._waitingOn == c && w._owner) Advance(w);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (c._owner == (object)owner) { c._wait = Coroutine.Wait.Done; _coroutines.Remove(c); }
		}
	}
}
