// Stands in for Unity's coroutine scheduler and its yield instructions (YieldInstruction, Coroutine,
// WaitForSeconds, AsyncOperation).
// How waits work: a coroutine that yields a YieldInstruction resumes, at the earliest on the next frame, in the first
// frame (after Update) in which the instruction's `internal virtual bool KeepWaiting` is false. Any other yielded
// value (null, a number) waits one frame; a yielded IEnumerator runs as a nested coroutine and is waited for.
// Other waitables (WWW) derive from YieldInstruction and override KeepWaiting.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
		internal virtual bool KeepWaiting { get { return false; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
		internal override bool KeepWaiting { get { return !done; } }
	}

	/// <summary>Waits for `seconds` of scaled game time (Time.time), counted from its creation.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		readonly double end;
		public WaitForSeconds(float seconds) { end = Time.now + seconds; }
		internal override bool KeepWaiting { get { return !Time.Reached(end); } }
	}

	/// <summary>A level load in progress (Application.LoadLevelAsync): progress climbs, then the level loads.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		internal override bool KeepWaiting { get { return !isDone; } }
	}

	static class Coroutines
	{
		class Run
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public Coroutine handle = new Coroutine();
			public YieldInstruction wait;
			public int frame;
		}

		static readonly List<Run> runs = new List<Run>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy || owner.gameObject.isAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var run = new Run { owner = owner, name = name, routine = routine };
			runs.Add(run);
			Advance(run);
			return run.handle;
		}

		static void Advance(Run run)
		{
			bool more = false;
			try
			{
				more = run.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			if (!more || run.handle.done)
			{
				Finish(run);
				foreach (Run parent in runs.ToArray())  // a coroutine waiting for this one goes on at once
					if (parent.wait == run.handle && parent.frame < UnityHost.frame)
						Advance(parent);
				return;
			}
			object current = run.routine.Current;
			run.wait = current is IEnumerator ? run.owner.StartCoroutine((IEnumerator)current) : current as YieldInstruction;
			run.frame = UnityHost.frame;
		}

		static void Finish(Run run)
		{
			run.handle.done = true;
			runs.Remove(run);
		}

		/// <summary>Resumes, once per frame, every coroutine whose wait is over.</summary>
		internal static void Resume()
		{
			foreach (Run run in runs.ToArray())
				if (!run.handle.done && run.frame < UnityHost.frame && (run.wait == null || !run.wait.KeepWaiting))
					Advance(run);
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Run run in runs.ToArray())
				if (ReferenceEquals(run.owner, owner) && (name == null || run.name == name))
					Finish(run);
		}

		internal static void Clear() { runs.Clear(); }
	}
}
