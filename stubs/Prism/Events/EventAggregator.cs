// Stand-in for Prism (the composite application library), written from its callers: hands out one
// event object per event type, so publishers and subscribers meet on it.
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
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        /// <summary>
        /// Returns the single instance of <typeparamref name="TEventType"/>, creating it on first use.
        /// </summary>
        public TEventType GetEvent<TEventType>() where TEventType : new()
        {
            lock (this.events)
            {
                object existing;
                if (!this.events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    this.events.Add(typeof(TEventType), existing);
                }

                return (TEventType)existing;
            }
        }
    }
}
