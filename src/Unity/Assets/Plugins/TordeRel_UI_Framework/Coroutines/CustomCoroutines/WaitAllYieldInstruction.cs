using System;
using System.Collections.Generic;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// Done when all its yields are done; errored as soon as one errs.
	/// </summary>
	public class WaitAllYieldInstruction : IYield
	{
		private readonly List<IYield> _yields;
		private YieldState _reportedState;

		public event Action<IYield> StateChanged;

		public WaitAllYieldInstruction() : this(4)
		{
		}

		public WaitAllYieldInstruction(int capacity)
		{
			_yields = new List<IYield>(capacity);
			_reportedState = State;
		}

		public WaitAllYieldInstruction(IYield[] yields) : this(yields.Length)
		{
			for (int i = 0; i < yields.Length; i++)
				Add(yields[i]);
		}

		public YieldState State
		{
			get
			{
				YieldState state = YieldState.Done;
				for (int i = 0; i < _yields.Count; i++)
				{
					YieldState s = _yields[i].State;
					if (s == YieldState.Error) return YieldState.Error;
					if (s != YieldState.Done) state = YieldState.Yielding;
				}
				return state;
			}
		}

		public void Add(IYield yield)
		{
			if (yield == null) return;
			_yields.Add(yield);
			yield.StateChanged += _OnStateChanged;
			_OnStateChanged(yield);
		}

		private void _OnStateChanged(IYield yield)
		{
			YieldState state = State;
			if (state == _reportedState) return;
			_reportedState = state;
			var stateChanged = StateChanged;
			if (stateChanged != null) stateChanged(this);
		}
	}
}
