/*
 * A stored form decorator that shows fixed text with its own font settings and alignment.
 */
using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Model.Template.FormControls
{
	/// <summary>
	/// Fixed text on a form.
	/// </summary>
	[StoredClass("LabelContentControl")]
	public class LabelContentControl : DecoratorContentControl
	{
		public LabelContentControl()
		{
			// Each label gets its own descriptor, so FontProperties is never null on a new label,
			// starts at size 14, and is not shared.
			FontProperties = new TextFormatDescriptor();
		}

		[StoredProperty]
		public string Text { get; set; }

		[StoredProperty]
		public TextFormatDescriptor FontProperties { get; set; }

		[StoredProperty]
		public LabelAlignment Alignment { get; set; }
	}
}
