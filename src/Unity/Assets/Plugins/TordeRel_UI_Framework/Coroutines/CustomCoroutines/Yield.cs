using System;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// Yields that need no object of their own.
	/// </summary>
	public static class Yield
	{
		/// <summary>
		/// A yield that is done already (a service that needs no initialization).
		/// </summary>
		public static readonly IYield Done = new DoneYield();

		private class DoneYield : IYield
		{
			event Action<IYield> IYield.StateChanged
			{
				add { }
				remove { }
			}

			YieldState IYield.State
			{
				get { return YieldState.Done; }
			}
		}
	}

	public static class IYieldExtensions
	{
		/// <summary>
		/// Calls the action once the yield is done or errored; at once if it is already.
		/// </summary>
		public static void WhenFinished(this IYield yield, Action<IYield> action)
		{
			if (_IsFinished(yield))
			{
				action(yield);
				return;
			}

			Action<IYield> onStateChanged = null;
			onStateChanged = y =>
			{
				if (!_IsFinished(yield)) return;
				yield.StateChanged -= onStateChanged;
				action(yield);
			};
			yield.StateChanged += onStateChanged;
		}

		private static bool _IsFinished(IYield yield)
		{
			return yield.State == YieldState.Done || yield.State == YieldState.Error;
		}
	}
}
