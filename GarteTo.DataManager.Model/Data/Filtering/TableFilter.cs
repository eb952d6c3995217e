using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Data.Filtering
{
	/// <summary>
	/// A filter stored with its table, known by its unique name.
	/// </summary>
	[StoredClass("TableFilter")]
	public class TableFilter
	{
		[StoredProperty]
		public string UniqueName { get; set; }
	}
}
