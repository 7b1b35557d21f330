// Stand-in for Unity's serializer: Instantiate's copy of a hierarchy, and serialized fields that start empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	static class Clone
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The fields that Unity saves: public or [SerializeField], not static, readonly or [NonSerialized].
		// The engine's own components keep their state in whatever fields they declare.
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(All))
					if (!f.IsInitOnly && !f.IsNotSerialized && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						yield return f;
			}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && t.GetConstructor(Type.EmptyTypes) != null;
		}

		internal static void InitSerializedFields(object obj)
		{
			foreach (FieldInfo f in Fields(obj.GetType())) {
				if (f.GetValue(obj) != null)
					continue;
				Type t = f.FieldType;
				if (t == typeof(string))
					f.SetValue(obj, "");
				else if (t.IsArray)
					f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || typeof(Events.UnityEventBase).IsAssignableFrom(t) || IsSerializableClass(t))
					f.SetValue(obj, Activator.CreateInstance(t));
			}
		}

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Host.suspend++;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			Host.suspend--;
			Host.Flush();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			Host.suspend++;
			GameObject go = new GameObject(source.name);
			Host.suspend--;
			go.tag = source.tag;
			go.activeSelf_ = source.activeSelf_;
			map[source] = go;
			Transform st = source.transform;
			if (st is RectTransform)
				go.AddComponent<RectTransform>();
			go.transform.localPosition = st.localPosition;
			go.transform.localRotation = st.localRotation;
			go.transform.localScale = st.localScale;
			map[st] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour)
					((Behaviour)d).enabled_ = ((Behaviour)c).enabled_;
				go.AddInternal(d);
				map[c] = d;
			}
			foreach (Transform child in st.children) {
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parent_ = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			object mapped;
			if (v is Object)
				return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsArray) {
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					l.Add(CopyValue(e, map));
				return l;
			}
			if (v is Events.UnityEventBase)
				return ((Events.UnityEventBase)v).CopyEvent(o => CopyValue(o, map));
			if (IsSerializableClass(t)) {
				object o = Activator.CreateInstance(t);
				// Nested serializable objects get only their public fields copied, including
				// readonly and [NonSerialized] ones; Unity instead also copies their
				// [SerializeField] private fields and skips readonly and [NonSerialized] ones.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(o, CopyValue(f.GetValue(v), map));
				return o;
			}
			// Any other reference, such as a Dictionary, is shared between the original and the
			// copy here; Unity does not serialize such a field, so its clone keeps the value its
			// constructor gave.
			return v;
		}
	}
}
