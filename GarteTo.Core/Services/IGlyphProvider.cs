/*
 * Maps an icon name to a glyph string and offers a default glyph.
 */
namespace GarteTo.Core.Services
{
	public interface IGlyphProvider
	{
		string GetGlyphByName(string iconName);
		string DefaultGlyph { get; }
	}
}
