// Stand-in for Unity's Component and Behaviour: something attached to a GameObject; a Behaviour
// can be enabled and disabled.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour mb) Host.Refresh(mb);
			}
		}
	}
}
