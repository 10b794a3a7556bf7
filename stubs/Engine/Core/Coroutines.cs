// Stand-in for Unity's coroutine types (engine not available here): YieldInstruction, Coroutine, WaitFor*, AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { NextFrame, Seconds, EndOfFrame, Other, Done }
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal Wait _wait;
		internal int _since;          // frame in which the wait began
		internal double _until;       // game time when WaitForSeconds ends
		internal object _waitingOn;   // Coroutine or AsyncOperation
		internal readonly List<Coroutine> _waiters = new List<Coroutine>();
		internal Coroutine() { }
	}
}
