// Stand-in for Unity's small pieces: Debug (to standard output), GUI.TextField (nothing drawn),
// Camera (an orthographic UI camera, one unit per pixel, origin at the screen centre), Collider and
// BoxCollider (only enabled; no physics), and the inspector attributes.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
	}

	public static class GUI
	{
		public static string TextField(Rect position, string text) { return text; }
	}

	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
		}
	}

	public class Collider : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; }
		}
	}

	public class BoxCollider : Collider { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
