// Stand-in for Unity's Object: the base of everything in a scene. A destroyed object compares equal
// to null and is false; Destroy happens at the end of the frame; Instantiate deep-copies a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName = "";

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) Host.destroyQueue.Add((obj, Host.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject copy = CloneTree(src, map, pairs);
			copy.name = src.name + "(Clone)";
			foreach (var (a, b) in pairs) CopyFields(a, b, a.GetType(), map);
			Host.roots.Add(copy);
			Host.Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var dst = new GameObject(src.name, false);
			dst.activeSelfField = src.activeSelfField;
			dst.tag = src.tag;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = dst;
				if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
				dst.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map, pairs);
				cc.transform.parentField = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			return dst;
		}

		static readonly HashSet<Type> engineTypes = new HashSet<Type> {
			typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		// all instance fields of the game's (and stand-ins') own classes, Unity's engine state excluded
		static void CopyFields(object src, object dst, Type t, Dictionary<object, object> map)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
			{
				if (engineTypes.Contains(t)) continue;
				// Every instance field is copied, including private and unmarked ones, with
				// references into the cloned hierarchy remapped; Unity copies only serialized
				// fields (public or SerializeField, of serializable types) and leaves the rest at
				// the values the clone's constructor gives.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
			}
		}

		// references into the copied hierarchy are remapped; arrays, lists and serializable classes are copied
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string) return v;
			if (map.TryGetValue(v, out object m)) return m;
			Type t = v.GetType();
			if (v is Object || t.IsValueType) return v;
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				map[v] = n;
				if (a.Rank == 1 && !t.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, t, map);
				return n;
			}
			// Any other reference type, such as a Dictionary, ends up shared by the original and
			// the clone; Unity does not serialize such fields, so its clone keeps a fresh value
			// instead.
			return v;
		}
	}
}
