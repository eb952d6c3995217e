/*
 * Internal contract with a single parameterless Detach method.
 */
namespace GarteTo.Core.WeakEvents
{
    internal interface IWeakEventListener
    {
        void Detach();
    }
}
