// Stands in for Unity's UnityEngine.Coroutine, YieldInstruction and WaitForSeconds.
// A coroutine goes on after `yield return null` the next frame, after WaitForSeconds once Time.time has
// reached it, after a yielded Coroutine once that one is over; a yielded IEnumerator runs nested at once.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		private readonly MonoBehaviour owner;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private object waitFor;
		private float resumeTime;
		private int lastFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		// called once a frame after Update; false when it is over
		internal bool Tick()
		{
			// Only destruction ends a coroutine here. Unity also stops it when its GameObject is
			// deactivated.
			if (owner.destroyed || owner.gameObject.destroyed)
			{
				done = true;
			}
			if (done)
			{
				return false;
			}
			if (lastFrame == Engine.frameCount)
			{
				return true;	// started this frame
			}
			// Any other yielded value resumes on the next frame. Unity keeps waiting on a
			// CustomYieldInstruction until keepWaiting is false.
			bool ready = waitFor is WaitForSeconds ? Time.time >= resumeTime
				: waitFor is Coroutine ? ((Coroutine)waitFor).done
				: true;
			if (ready)
			{
				Step();
			}
			return !done;
		}

		internal void Step()
		{
			lastFrame = Engine.frameCount;
			while (true)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (System.Exception ex)
				{
					Debug.LogError(ex.ToString());
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						done = true;
						return;
					}
					continue;
				}
				waitFor = e.Current;
				if (waitFor is IEnumerator)
				{
					stack.Push((IEnumerator)waitFor);
					continue;
				}
				if (waitFor is WaitForSeconds)
				{
					resumeTime = Time.time + ((WaitForSeconds)waitFor).seconds;
				}
				return;
			}
		}
	}
}
