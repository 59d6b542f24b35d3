namespace Synetors.ColorTuner.EventAggregator
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides a basic <see cref="IEventAggregator"/> implementation.
    /// </summary>
    internal sealed class EventAggregator : IEventAggregator
    {
        /// <summary>
        /// This lock guards only creation of the singleton. Subscription lists are guarded by
        /// locking _subscriptions.
        /// </summary>
        private static readonly Object Lock = new Object();

        /// <summary>
        /// Holds the subscriptions by message type.
        /// </summary>
        private readonly IDictionary<Type, IList> _subscriptions = new Dictionary<Type, IList>();

        private static EventAggregator _default;

        /// <summary>
        /// Gets an instance of the <see cref="EventAggregator"/> class.
        /// </summary>
        public static IEventAggregator Default
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads from both creating one.
                if (_default == null)
                {
                    lock (Lock)
                    {
                        if (_default == null)
                        {
                            _default = new EventAggregator();
                        }
                    }
                }
                return _default;
            }
        }

        /// <summary>
        /// Publishes the specified message to subscribers that have registered interest in that group
        /// and/or message type.
        /// </summary>
        /// <param name="message">The message to be published.</param>
        /// <typeparam name="TMessage">The type of message.</typeparam>
        public void Publish<TMessage>(TMessage message)
        {
            var type = typeof(TMessage);
            // The keys are copied while holding the lock, so a subscribe or cleanup on another
            // thread cannot run during the copy.
            List<Type> subscriptions;
            lock (_subscriptions)
            {
                subscriptions = new List<Type>(_subscriptions.Keys);
            }

            if (subscriptions.Contains(type))
            {
                IEnumerable<IWeakSubscription<TMessage>> weakSubscriptions;

                lock (_subscriptions)
                {
                    // Subscribers are copied under the lock and invoked outside it, so a handler
                    // can subscribe or unsubscribe without deadlocking or changing the list while
                    // it is being walked.
                    IList list;
                    if (!_subscriptions.TryGetValue(type, out list))
                    {
                        list = new ArrayList();
                    }
                    weakSubscriptions = list.OfType<IWeakSubscription<TMessage>>().ToList();
                }

                foreach (var subscription in weakSubscriptions)
                {
                    subscription.Invoke(message);
                }
            }

            // Every Publish, Subscribe and UnSubscribe ends with a cleanup, so dead subscriptions
            // are pruned lazily and no timer is needed.
            Cleanup();
        }

        /// <summary>
        /// Registers to handle messages of a specified type within a particular group.
        /// </summary>
        /// <param name="reciever">Target of the subscription.</param>
        /// <param name="action">The action to be executed when the subscriber receives a message indicating
        /// that T has been published.</param>
        /// <typeparam name="TMessage">The type of message.</typeparam>
        public void Subscribe<TMessage>(Object reciever, Action<TMessage> action)
        {
            var type = typeof(TMessage);
            // Only the receiver is held weakly. The action is held strongly, so a lambda that
            // captures the receiver keeps it alive.
            var subscription = new WeakSubscription<TMessage>(reciever, action);

            lock (_subscriptions)
            {
                // if it does exist
                if (_subscriptions.ContainsKey(type))
                {
                    // Lists for a type are created as List<WeakSubscription<TMessage>>, which
                    // matches the element type added here.
                    _subscriptions[type].Add(subscription);
                }

                else
                {
                    // create new entry
                    _subscriptions.Add(type, new List<WeakSubscription<TMessage>> { subscription });
                }
            }

            Cleanup();
        }

        /// <summary>
        /// Unregisters an interest in a specified message type within a particular group.
        /// </summary>
        /// <param name="reciever">The target of the subscription</param>
        /// <param name="action">The action to be removed.</param>
        /// <typeparam name="TMessage">The type of the message.</typeparam>
        public void UnSubscribe<TMessage>(Object reciever, Action<TMessage> action)
        {
            var type = typeof(TMessage);

            if (_subscriptions.ContainsKey(type))
            {

                // Release only marks a subscription dead, without removing it. That is why
                // changing the list inside this foreach does not throw. The following Cleanup
                // removes released entries.
                lock (_subscriptions)
                {
                    IList list;
                    if (!_subscriptions.TryGetValue(type, out list))
                    {
                        list = new ArrayList();
                    }
                    foreach (var item in list)
                    {
                        var subscription = item as IWeakSubscription<TMessage>;

                        if (subscription != null && reciever == subscription.Target)
                        {
                            // only unsubscribe the required action
                            if (action == null || action == subscription.Action)
                            {
                                subscription.Release();
                            }
                        }
                    }
                }

            }

            Cleanup();
        }

        /// <summary>
        /// A clean up method that removes all reference to non-targetable weak subscriptions.
        /// </summary>
        private void Cleanup()
        {
            List<Type> emptyTypes;

            lock (_subscriptions)
            {
                emptyTypes = new List<Type>();

                foreach (var item in _subscriptions)
                {
                    // The values are copied first, so removing from item.Value does not break the
                    // enumeration. Removing whole dictionary entries waits for the second loop,
                    // after enumeration ends.
                    var weakSubscriptions = new List<IWeakWrapper>(item.Value.OfType<IWeakWrapper>());
                    foreach (var subscription in weakSubscriptions)
                    {
                        // if the subscription target is not alive then remove it.
                        if (!subscription.IsAlive)
                        {
                            item.Value.Remove(subscription);
                        }
                    }

                    // Types with no live subscribers are dropped, so Publish finds no key for
                    // them.
                    if (item.Value.Count == 0)
                    {
                        emptyTypes.Add(item.Key);
                    }
                }

                foreach (var emptyType in emptyTypes)
                {
                    _subscriptions.Remove(emptyType);
                }
            }
        }

        public void UnSubscribeAll()
        {
            lock (_subscriptions)
            {
                // This removes every subscriber of every type, including subscribers from other
                // parts of the add-in, because the instance is shared.
                _subscriptions.Clear();
            }

        }
    }
}
