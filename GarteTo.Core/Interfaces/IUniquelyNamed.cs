/*
 * Exposes a read-only UniqueName string.
 */
namespace GarteTo.Core.Interfaces
{
    public interface IUniquelyNamed
    {
        string UniqueName { get; }
    }
}
