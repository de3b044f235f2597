// Stand-in for UnityEngine's MonoBehaviour, coroutines and Invoke (Unity engine), for running Black Ice without Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		[NonSerialized] internal readonly List<Invocation> invokes = new List<Invocation>();

		public void Invoke(string methodName, float time) { invokes.Add(new Invocation { method = methodName, due = Time.time + time, rate = -1 }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Invocation { method = methodName, due = Time.time + time, rate = repeatRate }); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			c.Step(this);
			return c;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		// Due Invokes and coroutines, once a frame.
		internal void Tick()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (destroyed || !invokes.Contains(i) || Time.time + 1e-4f < i.due)
					continue;
				if (i.rate < 0)
					invokes.Remove(i);
				else
					i.due += Math.Max(i.rate, Time.fixedDeltaTime);
				Messages.Call(this, i.method, null);
			}
			// Coroutines of an inactive object are skipped and continue when it becomes active
			// again. Unity instead stops every coroutine of an object when that object is
			// deactivated.
			foreach (Coroutine c in coroutines.ToArray())
				if (!destroyed && owner.activeInHierarchy && coroutines.Contains(c))
					c.Step(this);
		}
	}

	internal class Invocation
	{
		public string method;
		public float due, rate;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float resumeAt;
		int lastFrame = -1;
		Coroutine waitingFor;
		internal bool done;

		internal Coroutine(IEnumerator routine) { stack.Push(routine); }

		internal void Step(MonoBehaviour owner)
		{
			if (Time.frameCount == lastFrame || Time.time + 1e-4f < resumeAt || (waitingFor != null && !waitingFor.done))
				return;
			lastFrame = Time.frameCount;
			waitingFor = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					more = false;
					stack.Clear();
				}
				if (!more)
				{
					if (stack.Count > 0)
						stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w)
					resumeAt = Time.time + w.seconds;
				else if (y is Coroutine c)
					waitingFor = c;
				else if (y is IEnumerator e)
				{
					stack.Push(e);
					continue;
				}
				return;
			}
			done = true;
			owner.coroutines.Remove(this);
		}
	}
}
