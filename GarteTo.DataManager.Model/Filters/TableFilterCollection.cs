using System.Collections.ObjectModel;
using System.Linq;
using GarteTo.DataManager.Model.Data.Filtering;

namespace GarteTo.DataManager.Model.Filters
{
	/// <summary>
	/// Stored filters of a table, found by their unique names.
	/// </summary>
	public class TableFilterCollection : Collection<TableFilter>
	{
		public bool Contains(string uniqueName)
		{
			return this.Any(filter => filter.UniqueName == uniqueName);
		}

		public bool Remove(string uniqueName)
		{
			var filter = this.FirstOrDefault(item => item.UniqueName == uniqueName);
			return filter != null && Remove(filter);
		}
	}
}
