using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data.ViewData
{
	/// <summary>
	/// The columns of a table and its current view settings. A table that cannot be found gives
	/// no columns and default settings.
	/// </summary>
	public class TableViewData
	{
		public TableViewData(ITableConnection table, IRelatedColumnResolver resolver)
		{
			IEnumerable<Column> columns;
			TableViewSettings settings;
			table.GetColumns(out columns);
			table.GetTableViewSettings(out settings);
			ColumnsViewData = columns ?? Enumerable.Empty<Column>();
			Settings = settings ?? new TableViewSettings();
		}

		public IEnumerable<Column> ColumnsViewData { get; }

		public TableViewSettings Settings { get; }
	}
}
