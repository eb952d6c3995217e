using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A handwritten signature, drawn with the stroke width set here.
	/// </summary>
	[StoredClass("SignatureMetaType")]
	public class SignatureMetaType : BlobMetaType
	{
		public SignatureMetaType()
		{
			StrokeWidth = StrokeWidth.Medium;
		}

		[StoredProperty]
		public StrokeWidth StrokeWidth { get; set; }
	}
}
