// Stand-in for Unity's Transform: the place of a GameObject in the hierarchy (parent, children,
// lookup by name or path) and its position and scale. No rotation; world position is the parent's
// world position plus the local position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.position + localPosition; }
			set { localPosition = parentField == null ? value : value - parentField.position; }
		}

		internal Transform root { get { return parentField == null ? this : parentField.root; } }

		public Transform parent
		{
			get { return parentField; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentField) return;
			Vector3 world = position;
			if (parentField != null) parentField.children.Remove(this);
			else Host.roots.Remove(gameObject);
			parentField = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.isAsset) Host.roots.Add(gameObject);
			if (worldPositionStays) position = world;
			Host.Refresh(gameObject);
		}

		// a direct child by name, or a path "a/b"; inactive children count too
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
