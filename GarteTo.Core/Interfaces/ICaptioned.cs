/*
 * Gives an object a readable and writable Caption string.
 */
namespace GarteTo.Core.Interfaces
{
    public interface ICaptioned
    {
        string Caption { get; set; }
    }
}
