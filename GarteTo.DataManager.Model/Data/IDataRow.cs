/*
 * Describes one data row as an enumerable of field values, addressed by unique column or
 * expression names, with its identity carried by ID.
 */
using System;
using System.Collections.Generic;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.MetaTypes.Calculatable;

namespace GarteTo.DataManager.Model.Data
{
	public interface IDataRow : IEnumerable<MetaValue>
	{
		RowID ID { get; }

		CalculableExpressionValue GetExpressionValue(string uniqueExpressionName);

		MetaValue GetFieldValue(string uniqueColumnName);

		void SetFieldValue(string uniqueColumnName, MetaValue newFieldValue);

		[Obsolete("Use ID property")]
		string RowId { get; }

		[Obsolete("Use ID.TableID instead")]
		string TableId { get; }

		/// <summary>
		/// Lets callers test for a column name before reading or writing a field by that name.
		/// </summary>
		bool HasField(string uniqueColumnName);
	}
}
