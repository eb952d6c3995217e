/*
 * Returns the columns as an enumerable of Column.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GarteTo.DataManager.Model.Template
{
	public interface IColumnsServiceProvider
	{
		IEnumerable<Column> GetColumns();
	}
}
