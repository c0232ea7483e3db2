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
    /// alive; its subscription ends when it is collected.
    /// </summary>
    public class CompositePresentationEvent<TPayload>
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Subscribe(Action<TPayload> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            lock (this.subscriptions)
            {
                this.subscriptions.Add(new Subscription(action));
            }
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (this.subscriptions)
            {
                this.subscriptions.RemoveAll(s => s.Matches(action));
            }
        }

        public void Publish(TPayload payload)
        {
            var live = new List<Action<TPayload>>();
            lock (this.subscriptions)
            {
                this.subscriptions.RemoveAll(s => !s.IsAlive);
                foreach (var subscription in this.subscriptions)
                {
                    var action = subscription.GetAction();
                    if (action != null)
                    {
                        live.Add(action);
                    }
                }
            }

            foreach (var action in live)
            {
                action(payload);
            }
        }

        private sealed class Subscription
        {
            private readonly WeakReference target;
            private readonly MethodInfo method;
            private readonly Action<TPayload> staticAction;

            public Subscription(Action<TPayload> action)
            {
                if (action.Target == null)
                {
                    this.staticAction = action;
                }
                else
                {
                    this.target = new WeakReference(action.Target);
                    this.method = action.Method;
                }
            }

            public bool IsAlive
            {
                get { return this.staticAction != null || this.target.IsAlive; }
            }

            public Action<TPayload> GetAction()
            {
                if (this.staticAction != null)
                {
                    return this.staticAction;
                }

                var liveTarget = this.target.Target;
                return liveTarget == null
                    ? null
                    : (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), liveTarget, this.method);
            }

            public bool Matches(Action<TPayload> action)
            {
                return this.staticAction != null
                    ? this.staticAction == action
                    : action.Method == this.method && ReferenceEquals(action.Target, this.target.Target);
            }
        }
    }
}
