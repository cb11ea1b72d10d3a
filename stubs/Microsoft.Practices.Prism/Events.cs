// Stand-in for Prism 4's event aggregator: one event per type, each delivering its payload to
// its subscribers on the publisher's thread, in the order they subscribed.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEventType GetEvent<TEventType>() where TEventType : new()
        {
            object found;
            if (!_events.TryGetValue(typeof(TEventType), out found))
            {
                found = new TEventType();
                _events[typeof(TEventType)] = found;
            }
            return (TEventType)found;
        }
    }

    public class CompositePresentationEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Every subscriber is held by a strong reference, whatever keepSubscriberReferenceAlive says
        /// </summary>
        public void Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            _subscribers.Add(action);
        }

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in _subscribers.ToArray()) subscriber(payload);
        }
    }
}
