// Stand-in for Prism (the composite application library), written from its callers: an event with a
// payload that subscribers receive when it is published.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// Delivers each published payload to every live subscriber, on the publishing thread, in order of
    /// subscription. A subscriber's target object is held weakly, so subscribing does not keep it
    /// alive; its subscription ends when it is collected. (The programs subscribe instance methods
    /// and lambdas, which have a target.)
    /// </summary>
    public class CompositePresentationEvent<TPayload>
    {
        private readonly List<KeyValuePair<WeakReference, MethodInfo>> subscriptions = new List<KeyValuePair<WeakReference, MethodInfo>>();

        public void Subscribe(Action<TPayload> action)
        {
            lock (this.subscriptions)
            {
                this.subscriptions.Add(new KeyValuePair<WeakReference, MethodInfo>(new WeakReference(action.Target), action.Method));
            }
        }

        public void Publish(TPayload payload)
        {
            var live = new List<Action<TPayload>>();
            lock (this.subscriptions)
            {
                this.subscriptions.RemoveAll(s => !s.Key.IsAlive);
                foreach (var subscription in this.subscriptions)
                {
                    var target = subscription.Key.Target;
                    if (target != null)
                    {
                        live.Add((Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, subscription.Value));
                    }
                }
            }

            foreach (var action in live)
            {
                action(payload);
            }
        }
    }
}
