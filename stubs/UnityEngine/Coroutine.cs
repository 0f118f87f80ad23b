// Stand-in for the Unity engine's Coroutine, with the stand-in's coroutine scheduler (not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		readonly MonoBehaviour owner;
		readonly string name;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		int frame;
		float until;
		internal bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.name = name;
			stack.Push(routine);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, name);
			all.Add(c);
			c.Advance();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in all)
				if ((object)c.owner == owner && (name == null || c.name == name)) c.done = true;
		}

		void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					EngineHost.Report(e);
					done = true;
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				wait = top.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}

		/// <summary>
		/// Any other yielded value resumes on the next frame, whereas in Unity a yielded
		/// AsyncOperation or CustomYieldInstruction keeps the routine waiting until it finishes.
		/// </summary>
		bool Ready()
		{
			if (frame >= Time.frameCount || wait is WaitForEndOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is WWW www) return www.isDone;
			if (wait is Coroutine other) return other.done;
			return true;
		}

		internal static void RunFrame(bool endOfFrame)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (c.done) continue;
				if (endOfFrame ? c.wait is WaitForEndOfFrame : c.Ready()) c.Advance();
			}
			all.RemoveAll(c => c.done);
		}
	}
}
