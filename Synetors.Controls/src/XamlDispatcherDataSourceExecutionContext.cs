/*
 * Runs callbacks on a WPF Dispatcher: Execute and EnqueueAction both post asynchronously at Normal
 * priority, while ExecuteDelayed draws on a pool of Background-priority DispatcherTimers. The pool
 * is two parallel lists, timers and in-use flags matched by index, both guarded by one lock.
 */
using System;
using System.Collections.Generic;

using System.Windows.Threading;

namespace Synetors.Controls
{
	class XamlDispatcherDataSourceExecutionContext : IDataSourceExecutionContext
	{
		private Dispatcher _dispatcher;
		private List<DispatcherTimer> _timers = new List<DispatcherTimer>();
		private List<bool> _inUse = new List<bool>();
		private object _timersLock = new object();

		public XamlDispatcherDataSourceExecutionContext( Dispatcher dispatcher )
		{
			_dispatcher = dispatcher;
		}

		#region IDataSourceExecutionContext Members

		public void Execute( DataSourceExecutionContextExecuteCallback handler )
		{
			_dispatcher.BeginInvoke( handler, DispatcherPriority.Normal, new object[] { } );
		}

		public void ExecuteDelayed(DataSourceExecutionContextExecuteCallback callback, int delayMilliseconds)
		{
			System.Windows.Threading.DispatcherTimer toUse = null;

			lock(_timersLock)
			{
				// Takes the first free timer; a new one is added only when all are busy, so the
				// pool grows to the peak count of pending delays.
				for (int i = 0; i < _inUse.Count; i++)
				{
					if (_inUse[i] == false)
					{
						_inUse[i] = true;
						toUse = _timers[i];
						break;
					}
				}

				if (toUse == null)
				{
					toUse = new System.Windows.Threading.DispatcherTimer(DispatcherPriority.Background, _dispatcher);
					_inUse.Add(true);
					_timers.Add(toUse);
				}
			}

			toUse.Interval = TimeSpan.FromMilliseconds(delayMilliseconds);
			EventHandler onTick = null;
			onTick = delegate(object o, EventArgs e)
			{
				// Stopping and unhooking makes each schedule fire once, and freeing the slot
				// before the callback lets it reuse this timer.
				toUse.Stop();
				toUse.Tick -= onTick;
				lock (_timersLock)
				{
					for (int i = 0; i < _inUse.Count; i++)
					{
						if (_timers[i] == toUse)
						{
							_inUse[i] = false;
							break;
						}
					}
				}
				callback();
			};
			toUse.Tick += onTick;
			toUse.Start();
		}

		public void EnqueueAction( DataSourceExecutionContextExecuteCallback callback )
		{
			_dispatcher.BeginInvoke( callback, DispatcherPriority.Normal, new object[] { } );
		}

		#endregion
	}
}
