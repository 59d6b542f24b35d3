/*
 * Contracts for a wrapper around a target object whose IsAlive reports if it still exists, and for
 * a subscription adding an invokable action and Release.
 */
namespace Synetors.ColorTuner.EventAggregator
{
    using System;

    internal interface IWeakWrapper
    {
        object Target { get; }

        bool IsAlive { get; }
    }

    internal interface IWeakSubscription<T> : IWeakWrapper
    {
        Action<T> Action { get; }

        void Invoke(T param);

        void Release();
    }
}
