/*
 * Exposes a single readable and writable Content of type T.
 */
namespace GarteTo.Core.Interfaces
{
    public interface IContainer<T>
    {
        T Content { get; set; }
    }
}
