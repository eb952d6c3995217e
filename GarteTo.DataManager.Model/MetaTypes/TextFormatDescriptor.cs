/*
 * Stored font settings for a text, with size 14 when the parameterless constructor is used. Equals
 * compares all five properties, while the hash uses only the font name and size.
 */
using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Font of a text; an empty font name means the default font.
	/// </summary>
	[StoredClass("TextFormatDescriptor")]
	public class TextFormatDescriptor
	{
		public TextFormatDescriptor()
		{
			TextSize = 14;
		}

		[StoredProperty]
		public string FontName { get; set; }

		[StoredProperty]
		public double TextSize { get; set; }

		[StoredProperty]
		public bool TextBold { get; set; }

		[StoredProperty]
		public bool TextItalic { get; set; }

		[StoredProperty]
		public bool TextUnderline { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as TextFormatDescriptor;
			return other != null && FontName == other.FontName && TextSize == other.TextSize && TextBold == other.TextBold
				&& TextItalic == other.TextItalic && TextUnderline == other.TextUnderline;
		}

		public override int GetHashCode()
		{
			// Bold, italic and underline are left out of the hash, so descriptors that differ only
			// in those share a hash; equal descriptors still always hash alike.
			return (FontName ?? string.Empty).GetHashCode() ^ TextSize.GetHashCode();
		}
	}
}
