/*
 * Returns the columns of a table by its unique name; the result is annotated as never null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace GarteTo.DataManager.Model.Template
{
	public interface ITemplateColumnsServiceProvider
	{
		[NotNull]
		IEnumerable<Column> GetColumns(string tableUniqueName);
	}
}
