using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Types
{
	/// <summary>
	/// Icon the user supplied as image bytes.
	/// </summary>
	[StoredClass("CustomImageHolder")]
	public class CustomImageHolder : ImageHolder
	{
		[StoredProperty]
		public byte[] Image { get; set; }
	}
}
