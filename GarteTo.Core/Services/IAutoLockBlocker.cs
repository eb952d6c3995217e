/*
 * Turns automatic locking on and off with two parameterless calls.
 */
namespace GarteTo.Core.Services
{
    public interface IAutoLockBlocker
    {
        void EnableAutoLock();
        void DisableAutoLock();
    }
}
