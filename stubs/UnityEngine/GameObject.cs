// Stand-in for Unity's GameObject: a named, taggable node of the scene holding components; it can be
// switched on and off, found by name or tag, and sent messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isAsset;		// part of a prefab, kept out of the scene
		internal bool keepOnLoad;	// DontDestroyOnLoad

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool join)
		{
			this.name = name;
			var t = new Transform();
			t.go = this;
			components.Add(t);
			if (!join) return;
			if (Host.prefabBuilding > 0) isAsset = true;
			else Host.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parentField == null || transform.parentField.gameObject.activeInHierarchy); }
		}

		internal bool InScene
		{
			get { GameObject r = transform.root.gameObject; return !r.isAsset && !r.destroyed; }
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			Host.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<T>(components)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			// Unity serialises public strings as ""
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			components.Add(c);
			Host.Refresh(this);
			return c;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject r in Host.roots.ToArray())
				{
					if (r.name != p[0] || !r.activeSelfField) continue;
					Transform t = r.transform.Find(p[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Host.ActiveObjects()) if (go.name == name) return go;
			return null;
		}

		/// <summary>
		/// Any string works as a tag here, so a tag that was never defined just matches nothing: an
		/// empty array here, or null from FindWithTag. Unity throws a UnityException for a tag not
		/// defined in its Tag Manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (GameObject go in Host.ActiveObjects()) if (go.tag == tag) l.Add(go);
			return l.ToArray();
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Host.ActiveObjects()) if (go.tag == tag) return go;
			return null;
		}

		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

		// to every behaviour that has the method; true when one had it
		internal bool Send(string methodName, object value, bool requireReceiver)
		{
			if (!activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Host.Message(mb, methodName, value)) got = true;
			if (!got && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
			return got;
		}
	}
}
