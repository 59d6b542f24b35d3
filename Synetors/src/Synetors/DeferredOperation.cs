using System;
using System.Windows.Threading;

namespace Synetors
{
	/// <summary>
	/// Runs an action once on the dispatcher after the current work, however many times it is
	/// requested before then.
	/// </summary>
	public class DeferredOperation
	{
		private readonly Action _operation;
		private readonly Dispatcher _dispatcher;
		private DispatcherOperation _pending;

		public DeferredOperation(Action operation)
		{
			_operation = operation;
			_dispatcher = Dispatcher.CurrentDispatcher;
		}

		public void StartAsyncOperation()
		{
			if (_pending != null)
				return;

			_pending = _dispatcher.BeginInvoke(new Action(delegate
			{
				_pending = null;
				_operation();
			}));
		}
	}
}
