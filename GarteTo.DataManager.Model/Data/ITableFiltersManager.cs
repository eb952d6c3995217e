/*
 * Adds stored filter management to ITableData: enumerate the stored TableFilter objects, save one,
 * or remove one.
 */
using System.Collections.Generic;
using GarteTo.DataManager.Model.Data.Filtering;

namespace GarteTo.DataManager.Model.Data
{
	public interface ITableFiltersManager : ITableData
	{
		IEnumerable<TableFilter> StoredFilters { get; }
		
		void RemoveStoredFilter(TableFilter filterToRemove);

		void SaveStoredFilter(TableFilter filterToSave);
	}
}
