// Stand-in for Unity's UnityEngine.GameObject (engine not available here): components, activation, tags, messages, lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _dontDestroyOnLoad;
		Transform _transform;
		string _tag = "Untagged";
		int _layer;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			EngineHost.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
		public int layer { get { return _layer; } set { _layer = value; } }
		public bool CompareTag(string tag) { return _tag == tag; }

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t._parent)
					if (!t._gameObject._activeSelf) return false;
				return !_destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value || _destroyed) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (was != now) { if (now) EngineHost.Activate(this); else EngineHost.Deactivate(this); }
		}

		public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return Typed<T>(Collect(typeof(T), false)); }

		public Component GetComponentInChildren(Type type)
		{
			List<Component> l = Collect(type, true);
			return l.Count > 0 ? l[0] : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return Typed(type, Collect(type, true)); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Typed<T>(Collect(typeof(T), true, includeInactive)); }

		// This object's components of a type, then (with children) those of the (active) branch, depth first.
		List<Component> Collect(Type type, bool children, bool includeInactive = false)
		{
			List<Component> l = new List<Component>();
			Collect(type, children, includeInactive, l);
			return l;
		}
		void Collect(Type type, bool children, bool includeInactive, List<Component> l)
		{
			if (children && !includeInactive && !activeInHierarchy) return;
			foreach (Component c in _components) if (c && type.IsInstanceOfType(c)) l.Add(c);
			if (children) foreach (Transform child in _transform.Children()) child._gameObject.Collect(type, true, includeInactive, l);
		}
		static Component[] Typed(Type type, List<Component> l)
		{
			Component[] a = (Component[])Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), l.Count);
			l.CopyTo(a);
			return a;
		}
		static T[] Typed<T>(List<Component> l)
		{
			T[] a = new T[l.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)(object)l[i];
			return a;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineHost.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Active objects only, by name or by path "a/b" (a leading "/" names a root).
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name[0] == '/';
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in EngineHost.GameObjects)
			{
				if (!go || !go.activeInHierarchy || go.name != first || (rooted && go._transform._parent != null)) continue;
				if (slash < 0) return go;
				Transform t = go._transform.Find(path.Substring(slash + 1));
				if (t != null && t._gameObject.activeInHierarchy) return t._gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.GameObjects) if (go && go.activeInHierarchy && go._tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in EngineHost.GameObjects) if (go && go.activeInHierarchy && go._tag == tag) l.Add(go);
			return l.ToArray();
		}
	}
}
