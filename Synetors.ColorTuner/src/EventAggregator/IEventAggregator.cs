/*
 * Contract for a publish/subscribe hub: receivers register one action per message type, and
 * Publish hands a message to registered actions.
 */
namespace Synetors.ColorTuner.EventAggregator
{
    internal interface IEventAggregator
    {
        void Publish<TMessage>(TMessage message);

        void Subscribe<TMessage>(object reciever, System.Action<TMessage> action);

        void UnSubscribe<TMessage>(object reciever, System.Action<TMessage> action);

        void UnSubscribeAll();
    }
}
