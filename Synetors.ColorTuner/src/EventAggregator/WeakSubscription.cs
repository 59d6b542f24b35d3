namespace Synetors.ColorTuner.EventAggregator
{
    using System;

    /// <summary>
    /// Provides a weak reference based subscription.
    /// </summary>
    /// <typeparam name="T">The generic type parameter.</typeparam>
    public class WeakSubscription<T> : IWeakSubscription<T>, IWeakWrapper
    {
        private WeakReference _weakReference;
        private readonly Action<T> _action;


        public WeakSubscription(Object target, Action<T> action)
        {
            // A WeakReference on a null target is never alive, so such a subscription is removed
            // at the next cleanup.
            _weakReference = new WeakReference(target);
            _action = action;
        }

        /// <summary>
        /// Gets the action executed by the <see cref="WeakSubscription&lt;T&gt;"/>.
        /// </summary>
        public Action<T> Action
        {
            get { return _action; }
        }

        /// <summary>
        /// Gets a value indicating if the associated object is alive.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                // A released subscription has a null reference and counts as dead, just like one
                // whose target was collected.
                return _weakReference != null && _weakReference.IsAlive;
            }
        }

        /// <summary>
        /// Gets the target object for the <see cref="WeakSubscription&lt;T&gt;"/>.
        /// </summary>
        public Object Target { get { return _weakReference != null ? _weakReference.Target : null; } }

        /// <summary>
        /// Releases the current <see cref="WeakSubscription&lt;T&gt;"/>.
        /// </summary>
        public void Release()
        {
            // Releasing is one-way: afterwards Target is null and Invoke does nothing.
            _weakReference = null;
        }

        /// <summary>
        /// Executes the subscriber's <see cref="Action&lt;>"/>.
        /// </summary>
        /// <param name="param">The message data.</param>
        public void Invoke(T param)
        {
            // The target is checked just before invoking, so a target collected after Publish took
            // its copy is skipped.
            if (_action != null && IsAlive)
            {
                _action(param);
            }
        }


    }
}
