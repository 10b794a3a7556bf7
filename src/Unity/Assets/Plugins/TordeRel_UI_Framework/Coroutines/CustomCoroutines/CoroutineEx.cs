using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// A coroutine that is an IYield. It runs nested enumerables and enumerators itself, waits for
	/// yielded IYields to finish, and hands everything else (null, WaitForSeconds...) to Unity's
	/// coroutine of the behaviour. It runs at once as far as it needs not wait.
	/// </summary>
	public class CoroutineEx : IYield
	{
		private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		private YieldState _state = YieldState.None;

		public event Action<IYield> StateChanged;

		public YieldState State
		{
			get { return _state; }
		}

		public static CoroutineEx Start(MonoBehaviour behaviour, IEnumerable routine)
		{
			return Start(behaviour, routine.GetEnumerator());
		}

		public static CoroutineEx Start(MonoBehaviour behaviour, IEnumerator routine)
		{
			var coroutine = new CoroutineEx();
			coroutine._stack.Push(routine);
			coroutine._SetState(YieldState.Yielding);

			IEnumerator steps = coroutine._Run();
			if (steps.MoveNext())
				behaviour.StartCoroutine(_Resume(steps));
			return coroutine;
		}

		private static IEnumerator _Resume(IEnumerator steps)
		{
			do
			{
				yield return steps.Current;
			} while (steps.MoveNext());
		}

		private IEnumerator _Run()
		{
			while (_stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();
				bool hasNext;
				try
				{
					hasNext = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					_SetState(YieldState.Error);
					yield break;
				}

				if (!hasNext)
				{
					_stack.Pop();
					continue;
				}

				object current = top.Current;
				if (current is IYield)
				{
					var awaited = (IYield) current;
					while (awaited.State != YieldState.Done && awaited.State != YieldState.Error)
						yield return null;
				}
				else if (current is IEnumerable && !(current is string))
				{
					_stack.Push(((IEnumerable) current).GetEnumerator());
				}
				else if (current is IEnumerator)
				{
					_stack.Push((IEnumerator) current);
				}
				else
				{
					yield return current;
				}
			}
			_SetState(YieldState.Done);
		}

		private void _SetState(YieldState state)
		{
			if (_state == state) return;
			_state = state;
			var stateChanged = StateChanged;
			if (stateChanged != null) stateChanged(this);
		}
	}
}
