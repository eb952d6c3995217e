/*
 * Static publish/subscribe bus keyed by the generic type argument T, not the message's runtime
 * type, holding listeners only through weak references so subscribing does not keep them alive.
 * Register adds listeners, PushMessage calls OnMessageReceived on each live one, and collected
 * references are pruned along the way. The Obsolete attribute with error set makes any use a
 * compile error.
 */
using System;
using System.Collections.Generic;
using GarteTo.Core.Utils;

namespace GarteTo.Core.MessagePassing
{
	[Obsolete("Use Calcium.Services.IMessenger or other approaches", true)]
	public static class MessageBus
	{
		static Dictionary<Type, MessageBusSubscription> _subscribers = new Dictionary<Type, MessageBusSubscription>();

		public static void Unregister<T>(IMessageListener listener)
		{
			var messageType = typeof(T);

			MessageBusSubscription subscriptionInfo;

			if (_subscribers.TryGetValue(messageType, out subscriptionInfo))
			{
				subscriptionInfo.Listeners.
					RemoveAll(wr => ReferenceEquals(wr.GetTargetOrNull(), listener));
			}
		}

		public static void Register<T>(IMessageListener listener, bool isExclusive)
		{
			var messageType = typeof(T);

			MessageBusSubscription subscriptionInfo;

			if (_subscribers.TryGetValue(messageType, out subscriptionInfo))
			{
				// Exclusive registration drops all earlier listeners for this type, leaving the
				// new one as the only subscriber.
				if (isExclusive)
				{
					subscriptionInfo.Listeners.Clear();
				}
				else
				{
					// Walks backward so RemoveAt does not shift entries still to visit; removes
					// collected references and an earlier registration of this same listener,
					// preventing duplicates.
					for (int i = subscriptionInfo.Listeners.Count - 1; i >= 0; i--)
					{
						IMessageListener listenerTarget = subscriptionInfo.Listeners[i].GetTargetOrNull();

						if ((listenerTarget == null) || (listenerTarget == listener))
							subscriptionInfo.Listeners.RemoveAt(i);
					}
				}
			}
			else
			{
				subscriptionInfo = new MessageBusSubscription();
				_subscribers.Add(messageType, subscriptionInfo);
			}

			subscriptionInfo.IsExclusive = isExclusive;
			subscriptionInfo.Listeners.Add(new WeakReference<IMessageListener>(listener));
		}

		public static void PushMessage<T>(T message)
		{
			var messageType = typeof(T);

			MessageBusSubscription subscriptionInfo;

			if (_subscribers.TryGetValue(messageType, out subscriptionInfo))
			{
				// Backward walk allows dead entries to be removed mid-loop and notifies the most
				// recently registered listener first.
				for (int i = subscriptionInfo.Listeners.Count - 1; i >= 0; i--)
				{
					IMessageListener listener = subscriptionInfo.Listeners[i].GetTargetOrNull();
					if (listener == null)
					{
						subscriptionInfo.Listeners.RemoveAt(i);
						continue;
					}

					listener.OnMessageReceived(message);
				}
			}
		}

		private class MessageBusSubscription
		{
			public bool IsExclusive { get; set; }
			public List<WeakReference<IMessageListener>> Listeners { get { return _listeners; } }
			List<WeakReference<IMessageListener>> _listeners = new List<WeakReference<IMessageListener>>();
		}
	}
}
