// Stand-in for Unity's MonoBehaviour and its coroutines: the engine calls Awake, OnEnable, Start,
// Update, ... by name (see Host); StartCoroutine runs an enumerator to its first yield at once and
// resumes it on later frames as its yields ask (null or a number: next frame; WaitForSeconds: after
// that much game time; a Coroutine or IEnumerator: when it has finished).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Begin((IEnumerator)m.Invoke(this, args), methodName);
		}

		Coroutine Begin(IEnumerator routine, string name)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, name = name, root = routine };
			co.stack.Push(routine);
			Host.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Host.coroutines) if ((object)co.owner == this && co.name == methodName) co.done = true;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Host.coroutines) if ((object)co.owner == this && co.root == routine) co.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Host.coroutines) if ((object)co.owner == this) co.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int yieldFrame;
		internal double until;
		internal Coroutine waitFor;

		internal bool Ready
		{
			get
			{
				if (waitFor != null) return waitFor.done;
				if (Host.frame <= yieldFrame) return false;
				return Host.time >= until - 1e-5;
			}
		}

		// runs to the next yield
		internal void Step()
		{
			while (!done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (System.Exception ex) { Host.LogException(owner, "coroutine", ex); done = true; return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				yieldFrame = Host.frame;
				waitFor = y as Coroutine;
				until = y is WaitForSeconds s ? Host.time + s.seconds : 0;
				if (y is Coroutine other && other.done && other != this) continue;
				return;
			}
		}
	}
}
