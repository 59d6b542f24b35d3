/*
 * Holds a settable state value and raises an event that passes the current State, wrapped in event
 * args, to every subscriber whenever Notify is called.
 */
using System;

namespace Synetors.Olap
{
	public class CommonStateNotifierEventArgs<TState> : EventArgs
	{
		public CommonStateNotifierEventArgs(TState state)
		{
			State = state;
		}

		public TState State { get; private set; }
	}

	public class CommonStateNotifier<TState>
	{
		public CommonStateNotifier()
		{}

		public CommonStateNotifier(TState state)
		{
			State = state;
		}

		public void Notify(object sender)
		{
			// With no subscribers, Notify does nothing.
			if (OnNotify != null)
				OnNotify(sender, new CommonStateNotifierEventArgs<TState>(State));
		}

		public event EventHandler<CommonStateNotifierEventArgs<TState>> OnNotify;

		public TState State { get; set; }
	}
}
