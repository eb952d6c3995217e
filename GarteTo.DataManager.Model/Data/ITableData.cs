/*
 * Read-only view of a table's rows as IDataRow values and of the columns usable for filtering.
 */
using System.Collections.Generic;
using GarteTo.DataManager.Model.Data.Filtering;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface ITableData
	{
		IEnumerable<Column> FilterableColumns { get;}

		IEnumerable<IDataRow> Rows { get; }
	}
}
