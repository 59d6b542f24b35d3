using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls;

namespace Synetors
{
    /// <summary>
    /// A class to track the global state of animation on a thread.  It allows us to queue up actions to take place  when animation is idle.
    /// </summary>
    public class GlobalAnimationState
    {
        /// <summary>
        /// ThreadStatic gives each thread its own instance, so Instance needs no locking. It is
        /// created lazily because a field initializer would run on one thread only.
        /// </summary>
        [ThreadStatic] static GlobalAnimationState _instance;

        int _runningAnimationCount = 0;
        VersionQueueHelper _animationIdleQueue = new VersionQueueHelper();
        IExecutionContext _executionContext;
        bool _idleCheckQueued;

        private GlobalAnimationState()
        {

        }

        /// <summary>
        /// Singleton getter of the thread-static instance of GlobalAnimationState.  There should only be one of these per thread/
        /// </summary>
        public static GlobalAnimationState Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GlobalAnimationState();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Sets the execution context to use for running delayed queued calls.
        /// </summary>
        /// <param name="executionContext">An IExecutionContext instance</param>
        public void SetExecutionContext(IExecutionContext executionContext)
        {
            // The queue gets the same context, so both schedule their delayed work on it.
            _executionContext = executionContext;

            _animationIdleQueue.SetExecutionContext(executionContext);
        }

        IExecutionContext GetExecutionContext()
        {
            if (_executionContext != null)
            {
                return _executionContext;
            }
            return null;
        }

        /// <summary>
        /// Gets the version number of the current idle operations. 
        /// </summary>
        /// <returns>The current version number of the queue.  Changes in this value indicate the bounds of an idle moment.
        /// Use this number in calls made to <see cref="O:Synetors.GlobalAnimationState.QueueForAnimationIdle"/></returns>
        public int GetAnimationIdleVersionNumber()
        {
            return _animationIdleQueue.GetVersion();
        }

        /// <summary>
        /// Notify the global animation state that an animation has just started.
        /// </summary>
        public void NotifyAnimationStart()
        {
            // Must be paired with NotifyAnimationEnd. An unpaired start keeps IsAnimationActive
            // true and prevents the idle version from advancing.
            _runningAnimationCount = _runningAnimationCount + 1;
        }

        /// <summary>
        /// Notify the global animation state that an animation has just ended.  This will trigger an "is idle" check to be scheduled.
        /// </summary>
        public void NotifyAnimationEnd()
        {
            // An end without a matching start is ignored rather than driving the count negative.
            if (_runningAnimationCount > 0)
            {
                _runningAnimationCount = _runningAnimationCount - 1;
            }

            // Only the ending of the last running animation schedules a check, with no delay.
            if (_runningAnimationCount <= 0)
            {
                _runningAnimationCount = 0;
                QueueIdleCheck(0);
            }
        }

        void QueueIdleCheck(int checkTimeout)
        {
            // Repeated requests collapse into one pending callback. IdleCheck clears the flag.
            if (_idleCheckQueued)
            {
                // If an idle check is already pending, don't queue this request
                // up again
                return;
            }

            IExecutionContext executionContext = GetExecutionContext();
            if (executionContext == null)
            {
                // If we don't have an execution context, how to we do a timeout?
                // We can't,  so just increment the version right away to signal
                // the idle moment.
                _animationIdleQueue.Increment();
            }
            else
            {
                executionContext.ExecuteDelayed(IdleCheck, checkTimeout);
                _idleCheckQueued = true;
            }
        }

        [Weak]
        void IdleCheck()
        {
            // If an animation started after the check was scheduled, the version is left
            // unchanged. The next NotifyAnimationEnd schedules another check.
            if (_runningAnimationCount <= 0)
            {
                _runningAnimationCount = 0;
                // Advancing the version marks the boundary of an idle moment for callers holding
                // the earlier number.
                _animationIdleQueue.Increment();
            }

            _idleCheckQueued = false;
        }

        /// <summary>
        /// Returns true if any animations are still in process.
        /// </summary>
        /// <returns>true if there are animations in process</returns>
        public bool IsAnimationActive()
        {
            return _runningAnimationCount > 0;
        }

        /// <summary>
        /// Queue a function call for made when animation is considered "Idle".
        /// </summary>
        /// <param name="action">The function to call when animations have gone idle.</param>
        /// <param name="version">The version number representing this idle moment.</param>
        [BlazorSuppressWidgetMember, JAVASuppressWidgetMember, SwiftSuppressWidgetMember, KotlinSuppressWidgetMember]
        public void QueueForAnimationIdle(Action action, int version)
        {
            // The action is queued first, then a check is scheduled after 100 ms. If a check is
            // already pending, this delay is not applied.
            _animationIdleQueue.Queue(action, version);
            QueueIdleCheck(100);
        }

        /// <summary>
        /// Queue a function call for made when animation is considered "Idle".
        /// </summary>
        /// <param name="action">The function to call when animations have gone idle.</param>
        /// <param name="version">The version number representing this idle moment.</param>
        /// <param name="timeout">A timeout to wait to make sure any pending animation idle calls are complete</param>
        [BlazorSuppressWidgetMember, JAVASuppressWidgetMember, SwiftSuppressWidgetMember, KotlinSuppressWidgetMember]
        public void QueueForAnimationIdleWithTimeout(Action<bool> action, int version, int timeout)
        {
            _animationIdleQueue.Queue(action, version, timeout);
            QueueIdleCheck(100);
        }
    }
}
