using System.Linq;
using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// How the rows of a table are shown as a list.
	/// </summary>
	[StoredClass("TableViewSettings")]
	public class TableViewSettings
	{
		public TableViewSettings()
		{
			TableAggregationSettings = new TableAggregationSettings();
		}

		[StoredProperty]
		public TableAggregationSettings TableAggregationSettings { get; private set; }

		/// <summary>
		/// Drops the settings of columns the scheme no longer has.
		/// </summary>
		public void Update(TableScheme scheme)
		{
			var functions = TableAggregationSettings.ColumnAggregateFunctions;
			foreach (var columnName in functions.Keys.Where(name => scheme.Columns[name] == null).ToList())
				functions.Remove(columnName);
		}
	}
}
