using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Plain text.
	/// </summary>
	[StoredClass("StringMetaType")]
	public class StringMetaType : TextualMetaType
	{
	}
}
