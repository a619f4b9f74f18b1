// Stands in for the engine's Instantiate: a deep copy of a hierarchy and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly engine = typeof(Engine).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy = CopyTree(source.transform, null, map, sources);
			copy.name = source.name + "(Clone)";
			foreach (Component c in sources) CopyFields(c, (Component)map[c], map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (Transform t in copy.GetComponentsInChildren<Transform>(true)) Engine.Refresh(t.gameObject, false);
			return (Object)map[original];
		}

		static Object CloneAsset(Object original)
		{
			Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			foreach (FieldInfo f in Fields(original.GetType(), true)) f.SetValue(copy, Value(f.GetValue(original), null, true));
			copy.id = ++Object.nextId;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyTree(Transform source, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(source.gameObject.name);
			go.layer = source.gameObject.layer;
			go.tag = source.gameObject.tag;
			go.selfActive = source.gameObject.selfActive;
			Transform t = go.transform;
			if (parent != null) {
				t.parentTr = parent;
				parent.children.Add(t);
			}
			t.localPos = source.localPos;
			t.localRot = source.localRot;
			t.localScl = source.localScl;
			map[source.gameObject] = go;
			map[source] = t;
			foreach (Component c in source.gameObject.components) {
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				go.components.Add(nc);
				if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
				map[c] = nc;
				sources.Add(c);
			}
			foreach (Transform child in source.children) CopyTree(child, t, map, sources);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			bool all = from.GetType().Assembly == engine;
			foreach (FieldInfo f in Fields(from.GetType(), all)) f.SetValue(to, Value(f.GetValue(from), map, all));
		}

		static FieldInfo[] Fields(Type type, bool all)
		{
			FieldInfo[] found;
			if (fieldCache.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || (f.IsInitOnly && !all)) continue;
					if (!all && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					list.Add(f);
				}
			found = list.ToArray();
			fieldCache[type] = found;
			return found;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			// Nested lists and lists of arrays count as serializable here and are copied. Unity
			// does not serialize such nesting, so a Unity clone does not carry those fields.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == engine) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object Value(object v, Dictionary<object, object> map, bool all)
		{
			// A null field stays null in the copy. Unity's serializer instead gives a null field
			// of a serializable plain class a new default instance in the clone.
			if (v == null) return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is Delegate || v is Type) return v;
			object mapped;
			if (map != null && map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			if (map == null) map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (v is Array a) {
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map, all), i);
				return na;
			}
			if (v is IList list && t.IsGenericType) {
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object item in list) nl.Add(Value(item, map, all));
				return nl;
			}
			if (v is IDictionary dict) {
				IDictionary nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry e in dict) nd[Value(e.Key, map, all)] = Value(e.Value, map, all);
				return nd;
			}
			if (!all && !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			// Through the map, a plain object that several fields share stays shared in the copy.
			// Unity serializes such objects by value unless SerializeReference is used, so there
			// each field gets its own copy.
			map[v] = copy;
			bool allFields = all || t.Assembly == engine;
			foreach (FieldInfo f in Fields(t, allFields)) f.SetValue(copy, Value(f.GetValue(v), map, allFields));
			return copy;
		}
	}
}
