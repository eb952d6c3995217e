/*
 * Gives an object a readable and writable Glyph string.
 */
namespace GarteTo.Core.Interfaces
{
    public interface IGlyphed
    {
        string Glyph { get; set; }
    }
}
