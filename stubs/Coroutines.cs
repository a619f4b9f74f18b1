// Stands in for the engine's coroutine scheduler: Coroutine, WaitForSeconds, WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingOn;
		internal float resumeAt;
		internal bool endOfFrame;

		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		internal static List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in running.ToArray())
				if (c.owner == (object)owner && which(c)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}

		static void Step(Coroutine c)
		{
			c.waitingOn = null;
			c.endOfFrame = false;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Engine.LogException(e);
				more = false;
			}
			if (!more || c.done) {
				Finish(c);
				return;
			}
			object current = c.routine.Current;
			if (current is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			else if (current is WaitForEndOfFrame) c.endOfFrame = true;
			else if (current is IEnumerator nested) current = Start(c.owner, nested, null);
			c.waitingOn = current;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitingOn;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt;
			if (w is Coroutine inner) return inner.done;
			// A coroutine started in Start or Update that yields null gets stepped again by the
			// Resume(false) pass of that same frame, because null leaves endOfFrame false and so
			// reads as ready. Unity resumes such a coroutine only after the next frame's Update.
			return !c.endOfFrame;
		}

		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToArray()) {
				if (c.done || c.endOfFrame != endOfFrame) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
					Finish(c);
					continue;
				}
				if (endOfFrame || Ready(c)) Step(c);
			}
		}
	}
}
