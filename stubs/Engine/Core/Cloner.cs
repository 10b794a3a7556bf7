// Stand-in for Unity's object cloning behind Object.Instantiate (engine not available here): copies a GameObject tree
// with its components' serialized fields; references into the tree are pointed at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static object CreateInstance(Type type)
		{
			try { return Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component c ? c.gameObject : null);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (source == null)
			{
				Object copy = (Object)CreateInstance(original.GetType());
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CloneTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			if (root.activeInHierarchy) EngineHost.Activate(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go._activeSelf = source._activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) { go.transform._parent = parent; parent._children.Add(go.transform); }
			foreach (Component c in source._components)
			{
				if (!c || c is Transform) continue;
				Component copy = (Component)CreateInstance(c.GetType());
				copy._gameObject = go;
				go._components.Add(copy);
				map[c] = copy;
				if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
				if (copy is MonoBehaviour mb) EngineHost.AddClonedBehaviour(mb);
			}
			foreach (Transform child in source.transform._children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Engine-side types (this assembly) keep all their fields; game scripts keep what Unity serializes
		// (public or [SerializeField], not [NonSerialized] or readonly).
		static void CopyFields(object source, object target, Dictionary<object, object> map, int depth = 0)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly && source is Object;
				foreach (FieldInfo f in t.GetFields(Fields))
					if ((engine ? !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) : Serialized(f)) && Copyable(f.FieldType))
						f.SetValue(target, Copy(f.GetValue(source), map, depth));
			}
			if (target is MonoBehaviour) FillSerializedDefaults(target, 0);
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsLiteral && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		// Unity's serializer leaves no serialized string, array, List or [Serializable] class field of a game script null
		// (the stand-ins of this assembly keep their own fields as they are).
		internal static void FillSerializedDefaults(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!Serialized(f) || !Copyable(f.FieldType) || f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType) f.SetValue(target, Activator.CreateInstance(ft));
					else if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft) && depth < 7)
					{
						object plain = CreateInstance(ft);
						FillSerializedDefaults(plain, depth + 1);
						f.SetValue(target, plain);
					}
				}
		}

		static bool Copyable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object Copy(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) { object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Type t = value.GetType();
			if (t.IsValueType || value is string) return value;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(Copy(item, map, depth));
				return copy;
			}
			if (depth >= 7) return null;
			object plain = CreateInstance(t);
			CopyFields(value, plain, map, depth + 1);
			return plain;
		}
	}
}
