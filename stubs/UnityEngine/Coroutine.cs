// Stand-in for the Unity engine's coroutines (Coroutine, YieldInstruction, WaitForSeconds, ...): each
// coroutine is a stack of enumerators that the frame loop (Host) advances a frame at a time.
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

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal string methodName;
		internal bool done;
		internal bool atEndOfFrame;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly List<Coroutine> waiters = new List<Coroutine>();
		object waitingFor;
		int resumeFrame;
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			root = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		bool Ready()
		{
			if (waitingFor is Coroutine c && !c.done) return false;
			if (waitingFor is WWW www && !www.isDone) return false;
			if (waitingFor is AsyncOperation op && !op.isDone) return false;
			if (waitingFor is CustomYieldInstruction custom && custom.keepWaiting) return false;
			return Time.frameCount >= resumeFrame && Time.time >= resumeTime;
		}

		internal void Step(bool endOfFrame = false)
		{
			if (done || atEndOfFrame != endOfFrame || !Ready()) return;
			atEndOfFrame = false;
			waitingFor = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish();
					return;
				}
				if (done) return;
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Finish();
						return;
					}
					continue;
				}
				object current = top.Current;
				switch (current)
				{
					case null:
						resumeFrame = Time.frameCount + 1;
						return;
					case WaitForSeconds wait:
						resumeFrame = Time.frameCount + 1;
						resumeTime = Time.time + wait.seconds;
						return;
					case WaitForEndOfFrame _:
						atEndOfFrame = true;
						return;
					case Coroutine child:
						if (child.done) continue;
						waitingFor = child;
						child.waiters.Add(this);
						return;
					case CustomYieldInstruction custom:
						if (!custom.keepWaiting) continue;
						waitingFor = custom;
						return;
					case IEnumerator nested:
						stack.Push(nested);
						continue;
					case WWW _:
					case AsyncOperation _:
						waitingFor = current;
						if (Ready()) continue;
						return;
					default:
						resumeFrame = Time.frameCount + 1;
						return;
				}
			}
		}

		void Finish()
		{
			done = true;
			owner.routines.Remove(this);
			foreach (Coroutine waiter in waiters.ToArray())
			{
				if (waiter.waitingFor == this) waiter.Step();
			}
			waiters.Clear();
		}

		internal void Stop()
		{
			done = true;
			owner.routines.Remove(this);
		}
	}
}
