/*
 * Defers callbacks until a version counter moves past the version each callback was queued for.
 * Increment advances the counter and runs every plain action whose version is now passed. It then
 * runs every timed action the same way, passing false. A timed action may instead fire through the
 * execution context after its timeout, passing true. Whichever path takes the action out of its
 * list runs it, so each one runs at most once. Timers can start only once an execution context is
 * set; those queued earlier are scheduled when the first context arrives.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls;

namespace Synetors
{
    internal class VersionQueueHelper
    {
        #region variables

        List<VersionQueueAction> _actions = new List<VersionQueueAction>();
        object _actionsWithTimeoutLock = new object();
        List<VersionQueueActionTimeout> _actionsWithTimeout = new List<VersionQueueActionTimeout>();

        IExecutionContext _executionContext;
        int _version;

        #endregion

        #region methods

        public void Increment()
        {
            // Counts up to int.MaxValue - 1 and wraps to 0 on the next call, so it never reaches
            // int.MaxValue.
            if (_version >= int.MaxValue - 1)
            {
                _version = 0;
            } 
            else
            {
                _version += 1;
            }

            // Matches are collected, removed and only then run. An action that calls Queue while
            // it runs therefore adds to _actions without disturbing this pass.
            var actionsToExecute = new List<VersionQueueAction>();

            for (int i=0; i < _actions.Count; i++)
            {
                if (ShouldExecute(_actions[i].Version))
                {
                    actionsToExecute.Add(_actions[i]);
                }
            }

            for (int i=0; i < actionsToExecute.Count; i++)
            {
                _actions.Remove(actionsToExecute[i]);
            }

            for (int i=0; i < actionsToExecute.Count; i++)
            {
                var action = actionsToExecute[i];
                action.Action();
            }

            var actionsWithTimeout = new List<VersionQueueActionTimeout>();

            // Only the list changes are made under the lock; the callbacks below run outside it.
            lock (_actionsWithTimeoutLock)
            {
                for (int i = 0; i < _actionsWithTimeout.Count; i++)
                {
                    if (ShouldExecute(_actionsWithTimeout[i].Version))
                    {
                        actionsWithTimeout.Add(_actionsWithTimeout[i]);
                    }
                }
                for (int i = 0; i < actionsWithTimeout.Count; i++)
                {
                    _actionsWithTimeout.Remove(actionsWithTimeout[i]);
                }
            }

            for (int i=0; i < actionsWithTimeout.Count; i++)
            {
                var action = actionsWithTimeout[i];
                // false tells the callback it ran because the version advanced, not because its
                // timeout expired.
                action.Action(false);
            }
        }

        public int GetVersion()
        {
            return _version;
        }

        public void Queue(Action action, int version)
        {
            // Runs at once only if the current version has already passed the given one. Queuing
            // for the current version waits for the next Increment: Queue(a, 3) at version 3 runs
            // when the counter moves to 4.
            if (ShouldExecute(version))
            {
                action();
            } 
            else
            {
                _actions.Add(new VersionQueueAction(action, version));
            }
        }

        public void SetExecutionContext(IExecutionContext executionContext)
        {
            // Only the first non-null context schedules timers for actions queued earlier. Each
            // one gets its full Timeout counted from this call, not from when it was queued.
            if (_executionContext == null &&
                executionContext != null)
            {
                // this is the first context set, will trigger all
                // timeouts that were set before.

                lock (_actionsWithTimeoutLock)
                {
                    foreach (var action in _actionsWithTimeout)
                    {
                        executionContext.ExecuteDelayed(() =>
                        {
                            OnActionTimeout(action);
                        }, action.Timeout);
                    }
                }
            }
            _executionContext = executionContext;
        }

        public void Queue(Action<bool> action, int version, int timeout)
        {
            // A timeout of zero or less means no timer: the action waits only on the version and
            // is then called with false.
            if (timeout <= 0)
            {
                Queue(() =>
                {
                    action(false);
                }, version);
            } 
            else
            {
                if (ShouldExecute(version))
                {
                    action(false);
                } 
                else
                {
                    var actionWithTimeout = new VersionQueueActionTimeout(action, version, timeout);
                    lock (_actionsWithTimeoutLock)
                    {
                        _actionsWithTimeout.Add(actionWithTimeout);
                        // With no execution context yet, no timer starts here; SetExecutionContext
                        // schedules it later.
                        if (_executionContext != null)
                        {
                            _executionContext.ExecuteDelayed(() =>
                            {
                                OnActionTimeout(actionWithTimeout);
                            }, timeout);
                        }
                    }
                }
            }
        }

        private void OnActionTimeout(VersionQueueActionTimeout versionQueueAction)
        {
            lock (_actionsWithTimeoutLock)
            {
                // If Increment already removed and ran the action, the timer finds it gone and
                // does nothing.
                if (!_actionsWithTimeout.Contains(versionQueueAction))
                {
                    return;
                }

                _actionsWithTimeout.Remove(versionQueueAction);

                // true signals that the timeout, not the version, triggered the call. The callback
                // runs while the lock is held.
                versionQueueAction.Action(true);
            }
        }

        #endregion

        #region private members

        /// <summary>
        /// A version counts as reached when the current one is strictly greater, so a current value
        /// of 10 releases 9 but not 10. At the wrap point int.MaxValue - 1, every version below
        /// that point is released.
        /// </summary>
        private bool ShouldExecute(int version)
        {
            if (_version > version)
            {
                return true;
            }
            else if (_version >= int.MaxValue - 1 && version < int.MaxValue - 1)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
    internal class VersionQueueAction
    {
        int _version;
        Action _action;

        #region constructor

        public VersionQueueAction(Action action, int version)
        {
            _action = action;
            _version = version;
        }

        #endregion // constructor

        #region properties

        public int Version
        {
            get { return _version; }
        }
        public Action Action
        {
            get { return _action; }
        }

        #endregion
    }

    /// <summary>
    /// Pairs a callback with the version it waits for and the milliseconds after which it fires
    /// anyway.
    /// </summary>
    internal class VersionQueueActionTimeout
    {
        int _version;
        Action<bool> _action;
        int _timeout;

        #region constructor

        public VersionQueueActionTimeout(Action<bool> action, int version, int timeout)
        {
            _action = action;
            _version = version;
            _timeout = timeout;
        }

        #endregion // constructor

        #region properties

        public int Version
        {
            get { return _version; }
        }
        public Action<bool> Action
        {
            get { return _action; }
        }
        public int Timeout
        {
            get { return _timeout; }
        }

        #endregion
    }
}
