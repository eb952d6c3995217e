/*
 * Adds a parameterless Detach method to the partial generic IChild interface.
 */
namespace GarteTo.Core.Interfaces
{
    public partial interface IChild<T>
    {
        void Detach();
    }
}
