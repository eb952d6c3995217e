/*
 * Row-level create, load, add, update and remove operations on DataRow; updates also receive the
 * unique names of the modified fields.
 */
using System.Collections.Generic;

namespace GarteTo.DataManager.Model.Data
{
	public interface IDataRowOperator
	{
		void AddDataRow(DataRow data);

		void RemoveDataRow(DataRow data);
		
		void UpdateDataRow(DataRow data, IEnumerable<string> modifiedFields);
		
		IEnumerable<DataRow> LoadAllRows();
		
		DataRow CreateNewRow();
		
		DataRow LoadDataRow(string rowId);
	}
}
