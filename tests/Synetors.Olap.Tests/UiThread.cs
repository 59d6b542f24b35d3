using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Synetors.Olap.Tests
{
    /// <summary>
    /// Stands in for the UI thread the data sources are built for: everything posted runs one item
    /// at a time on a thread of its own. The data sources send their query completions and result
    /// events here (UITaskScheduler takes the context of the thread that first uses it, once per
    /// process), so with the work started here too (Run), a data source is never used from two
    /// threads at once. A plain SynchronizationContext runs each completion on the thread pool,
    /// beside the caller still adding the initial rows, columns and measures, and queries are lost.
    /// </summary>
    internal sealed class UiThread : SynchronizationContext
    {
        public static readonly UiThread Context = new UiThread();

        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;

        private UiThread()
        {
            _thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (Action action in _queue.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true, Name = "UiThread" };
            _thread.Start();
        }

        /// <summary>Runs the action on the UI thread and returns when it has run.</summary>
        public static void Run(Action action)
        {
            Context.Send(_ => action(), null);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == _thread)
            {
                d(state);
                return;
            }

            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                _queue.Add(() =>
                {
                    try { d(state); }
                    catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
                    finally { done.Set(); }
                });
                done.Wait();
            }

            if (error != null)
            {
                error.Throw();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
