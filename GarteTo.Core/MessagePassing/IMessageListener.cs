/*
 * Receives untyped messages through a single callback method.
 */
namespace GarteTo.Core.MessagePassing
{
    public interface IMessageListener
    {
        void OnMessageReceived(object message);
    }
}
