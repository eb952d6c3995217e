using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A number, stored as REAL.
	/// </summary>
	[StoredClass("NumberMetaType")]
	public class NumberMetaType : TextualMetaType
	{
		public override ElementaryType GetElementaryType()
		{
			return ElementaryType.Float;
		}
	}
}
