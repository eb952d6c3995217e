/*
 * Gives a property a localizable display name plus row settings: whether the row is visible, which
 * editor kind to use, and a sort order.
 */
using GarteTo.Core.Localization;

namespace GarteTo.Core.Serialization.Metadata
{
	public class PropertyRowAttribute : LocalizableNameAttribute
	{
		public PropertyRowAttribute(string localizationSection, string localizationKey, string defaultLocalizationValue,
			bool visible = true, string editorKind = null, int order = 0)
			: base(localizationSection, localizationKey, defaultLocalizationValue)
		{
			this.Visible = visible;
			this.EditorKind = editorKind;
			this.Order = order;
		}

		public string EditorKind { get; private set; }
		public bool Visible { get; private set; }

		public int Order { get; private set; }

		/// <summary>
		/// Named values for EditorKind; a row keeps the null default unless one is passed.
		/// </summary>
		public const string RadioEditorKind = "RadioEditor";
		public const string ReadonlyTextKind = "ReadonlyText";
	}
}
