using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A date and time, stored as its ticks.
	/// </summary>
	[StoredClass("DateMetaType")]
	public class DateMetaType : TextualMetaType
	{
		public override ElementaryType GetElementaryType()
		{
			return ElementaryType.Date;
		}
	}
}
