/*
 * Runs data-source callbacks on a WPF Dispatcher. Immediate actions are posted with BeginInvoke at
 * normal priority, and delayed actions use a pool of DispatcherTimer objects that are reused once
 * they have fired.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Synetors.Controls.DataSource
{
    internal class XamlDispatcherDataSourceExecutionContext : IDataSourceExecutionContext
    {
        private Dispatcher _dispatcher;
        /// <summary>
        /// _timers and _inUse are parallel lists: index i marks whether timer i is waiting to fire.
        /// Both lists change only under _timersLock.
        /// </summary>
        private List<DispatcherTimer> _timers = new List<DispatcherTimer>();
        private List<bool> _inUse = new List<bool>();
        private object _timersLock = new object();

        public XamlDispatcherDataSourceExecutionContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Execute(DataSourceExecutionContextExecuteCallback handler)
        {
            _dispatcher.BeginInvoke(handler, DispatcherPriority.Normal);
        }

        public void ExecuteDelayed(DataSourceExecutionContextExecuteCallback callback, int delayMilliseconds)
        {
            // A new DispatcherTimer binds to the dispatcher of the thread that creates it, so
            // calls from other threads are posted to this dispatcher first.
            if (_dispatcher.CheckAccess())
            {
                ExecuteDelayedImpl(callback, delayMilliseconds);
            }
            else
            {
                Execute(() => ExecuteDelayedImpl(callback, delayMilliseconds));
            }
        }

        private void ExecuteDelayedImpl(DataSourceExecutionContextExecuteCallback callback, int delayMilliseconds)
        {
            DispatcherTimer toUse = null;
            lock (_timersLock)
            {
                // Takes the first free timer, or else adds a new one already marked busy.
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
                    toUse = new DispatcherTimer();
                    _inUse.Add(true);
                    _timers.Add(toUse);
                }
            }

            toUse.Interval = TimeSpan.FromMilliseconds(delayMilliseconds);
            EventHandler onTick = null;
            // The handler fires once: it stops the timer, unsubscribes itself and marks the timer
            // free before running the callback, so the callback can schedule another delayed
            // action on the same timer.
            onTick = (o, e) =>
                {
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

        public void EnqueueAction(DataSourceExecutionContextExecuteCallback callback)
        {
            _dispatcher.BeginInvoke(callback, DispatcherPriority.Normal);
        }
    }
}
