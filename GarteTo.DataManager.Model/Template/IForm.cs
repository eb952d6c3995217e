/*
 * Form layout: a non-null list of non-null controls, a settable column count and row height, and a
 * read-only actual row count.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.Model.Template
{
	public interface IForm
	{
		[NotNull, ItemNotNull]
		// ReSharper disable once CollectionNeverUpdated.Global
		IList<IFormControl> Controls { get; }

		int ColumnsCount { get; set; }

		int ActualRowsCount { get; }

		double RowHeight { get; set; }
	}
}
