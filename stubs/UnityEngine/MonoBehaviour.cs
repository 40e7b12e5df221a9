// Stand-in for UnityEngine.MonoBehaviour: Invoke/InvokeRepeating, coroutines, print.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal bool done;
		internal Coroutine waitFor;
		internal Coroutine(IEnumerator routine) { stack.Push(routine); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal sealed class PendingInvoke { public string method; public float at; public float repeat; }
		internal readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, repeat = -1 });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking() { return invokes.Count > 0; }

		/// <summary>
		/// Coroutines start here even when the object is inactive, while Unity logs an error and
		/// does not start them.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = (IEnumerator)Messages.CallByName(this, methodName, value != null, value);
			return PlayerLoop.StartCoroutine(this, e);
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }
	}
}
