/*
 * Lets a subscriber listen to an event, found by name on a source object, without the subscription
 * keeping the subscriber alive. For each subscription, a private listener attaches its own relay
 * delegate to the source through reflection. The relay holds the handler's target only weakly and
 * rebuilds the handler from its MethodInfo on every event. The manager's list keeps the listeners
 * themselves reachable so RemoveWeakHandler can find and detach them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GarteTo.Core.WeakEvents
{
    /// <summary>
    /// Subscribes handlers to events by name while holding the handler's target weakly, so the
    /// subscription alone does not keep the subscriber alive. A listener whose target was
    /// collected detaches itself from the source on the next event.
    /// </summary>
    public class WeakEventManager
    {
        private readonly List<IWeakEventListener> _listeners = new List<IWeakEventListener>();

        public void AddWeakHandler<TSource, TEventArgs>(TSource source, string eventName, EventHandler<TEventArgs> handler)
        {
            // There is no duplicate check: adding the same handler twice attaches two relays, and
            // the handler then runs twice per event.
            _listeners.Add(new WeakEventListener<TSource, TEventArgs>(source, eventName, handler));
        }

        /// <summary>
        /// Detaches the first listener added for the same source, event and handler.
        /// </summary>
        public void RemoveWeakHandler<TSource, TEventArgs>(TSource source, string eventName, EventHandler<TEventArgs> handler)
        {
            for (int i = 0; i < _listeners.Count; i++)
            {
                var listener = _listeners[i] as WeakEventListener<TSource, TEventArgs>;
                // Matching uses source identity, event name, method and target identity. A
                // listener whose target has been collected no longer matches.
                if (listener != null && listener.Matches(source, eventName, handler))
                {
                    listener.Detach();
                    _listeners.RemoveAt(i);
                    return;
                }
            }
        }

        private sealed class WeakEventListener<TSource, TEventArgs> : IWeakEventListener
        {
            private readonly object _source;
            private readonly EventInfo _eventInfo;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Delegate _relay;

            public WeakEventListener(TSource source, string eventName, EventHandler<TEventArgs> handler)
            {
                _source = source;
                // Looks up the event on the static type TSource. If there is no public event with
                // that name, GetEvent returns null and the next use of _eventInfo throws.
                _eventInfo = typeof(TSource).GetEvent(eventName);
                // Only the target is held weakly; the MethodInfo is held strongly, which does not
                // keep the target alive.
                _target = new WeakReference(handler.Target);
                _method = handler.GetMethodInfo();
                // Binds the private OnEvent to this listener as a delegate of the event's own
                // handler type. The event's signature must therefore accept (object, TEventArgs),
                // or CreateDelegate throws.
                _relay = Delegate.CreateDelegate(_eventInfo.EventHandlerType, this,
                    typeof(WeakEventListener<TSource, TEventArgs>).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic));
                // From here on, the source holds the relay and, through it, this listener, until
                // Detach is called.
                _eventInfo.AddEventHandler(_source, _relay);
            }

            public bool Matches(TSource source, string eventName, EventHandler<TEventArgs> handler)
            {
                return ReferenceEquals(_source, source) && _eventInfo.Name == eventName
                    && _method == handler.GetMethodInfo() && ReferenceEquals(_target.Target, handler.Target);
            }

            private void OnEvent(object sender, TEventArgs e)
            {
                // Copying the target into a local keeps it alive for the duration of the call
                // below.
                var target = _target.Target;
                if (target == null)
                {
                    Detach();
                    return;
                }
                ((EventHandler<TEventArgs>)_method.CreateDelegate(typeof(EventHandler<TEventArgs>), target))(sender, e);
            }

            public void Detach()
            {
                // Removes the relay from the source, so the source stops referencing this
                // listener.
                _eventInfo.RemoveEventHandler(_source, _relay);
            }
        }
    }
}
