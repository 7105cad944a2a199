// Stand-in of the Unity engine: coroutines, yield instructions, AsyncOperation. Plain implementation, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> f;
		public WaitUntil(Func<bool> predicate) { f = predicate; }
		public override bool keepWaiting => !f();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public virtual bool isDone => done;
		public virtual float progress => isDone ? 1f : 0f;

	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	static class Coroutines
	{
		internal static List<Coroutine> all = new();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator e)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(e);
			all.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopAll(MonoBehaviour owner) { foreach (var c in all) if (c.owner == (object)owner) c.done = true; }

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count > 0) continue;
					c.done = true;
					foreach (var x in all.ToArray()) if (x.wait == (object)c && !x.done) Advance(x);
					return;
				}
				var y = top.Current;
				if (y is IEnumerator n && y is not CustomYieldInstruction) { c.stack.Push(n); continue; }
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.s;
				return;
			}
		}

		// phase: 0 = after Update, 1 = after the physics step
		internal static void Run(int phase)
		{
			foreach (var c in all.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				var w = c.wait;
				bool go = c.frame < Time.frameCount && (phase == 1 ? w is WaitForFixedUpdate : w switch
					{
						WaitForFixedUpdate => false,
						WaitForSeconds => Time.time >= c.until - 1e-4f,
						CustomYieldInstruction y => !y.keepWaiting,
						Coroutine o => o.done,
						AsyncOperation a => a.isDone,
						_ => true
					});
				if (go) Advance(c);
			}
			all.RemoveAll(c => c.done);
		}
	}
}
