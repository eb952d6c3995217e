using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A type whose values are shown as text in their own font.
	/// </summary>
	public abstract class TextualMetaType : MetaType
	{
		protected TextualMetaType()
		{
			TextFontProperties = new TextFormatDescriptor();
		}

		[StoredProperty]
		public TextFormatDescriptor TextFontProperties { get; set; }

		public float GetFontSizeSp()
		{
			return (float)TextFontProperties.TextSize;
		}

		public override ElementaryType GetElementaryType()
		{
			return ElementaryType.String;
		}
	}
}
