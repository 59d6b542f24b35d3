/*
 * One background thread, started in the constructor, takes work from shared state under a single
 * lock and runs it outside that lock. Enqueue, ReleaseQueue and Dispose change the state and then
 * PulseAll to wake the thread. PauseQueue only sets a flag, which the thread checks before it
 * takes its next item. An exception thrown by an action is traced and does not stop the thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// Runs queued actions one at a time, in order, on a background thread. A paused queue keeps
    /// what is enqueued until it is released; the action given on release runs once everything
    /// queued so far has run.
    /// </summary>
    public sealed class AsyncActionQueue : IDisposable
    {
        private readonly object sync = new object();
        private readonly Queue<Action> actions = new Queue<Action>();
        /// <summary>
        /// Callbacks collected from ReleaseQueue; they run together once no queued action remains.
        /// </summary>
        private readonly List<Action> whenempty = new List<Action>();
        private bool paused;
        private bool disposed;

        public AsyncActionQueue()
        {
            // A background thread does not keep the process alive; it runs until Dispose.
            new Thread(Run) { IsBackground = true, Name = "AsyncActionQueue" }.Start();
        }

        public void Enqueue(Action action)
        {
            lock (sync)
            {
                actions.Enqueue(action);
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>
        /// Takes effect before the next dequeue; an action already running still completes.
        /// </summary>
        public void PauseQueue()
        {
            lock (sync)
            {
                paused = true;
            }
        }

        public void ReleaseQueue(Action whenempty = null)
        {
            lock (sync)
            {
                paused = false;
                if (whenempty != null)
                {
                    this.whenempty.Add(whenempty);
                }
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>
        /// Actions not yet started are dropped; the one running finishes.
        /// </summary>
        public void Dispose()
        {
            lock (sync)
            {
                disposed = true;
                actions.Clear();
                Monitor.PulseAll(sync);
            }
        }

        private void Run()
        {
            while (true)
            {
                Action next = null;
                Action[] done = null;
                lock (sync)
                {
                    // Sleeps while paused, or while there is neither an action nor a callback, and
                    // rechecks after every wake.
                    while (!disposed && (paused || (actions.Count == 0 && whenempty.Count == 0)))
                    {
                        Monitor.Wait(sync);
                    }
                    if (disposed)
                    {
                        return;
                    }
                    // Actions go before callbacks, so a release callback waits for every action
                    // queued before the thread reaches it, including ones enqueued after the
                    // release.
                    if (actions.Count > 0)
                    {
                        next = actions.Dequeue();
                    }
                    else
                    {
                        done = whenempty.ToArray();
                        whenempty.Clear();
                    }
                }

                // Runs outside the lock, so Enqueue and the other calls are not held up by a long
                // action.
                foreach (Action action in next != null ? new[] { next } : done)
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e);
                    }
                }
            }
        }
    }
}
