/*
 * Flags where FilteredSortedAsc is Filtered|SortedAsc, 4+1 = 5, and FilteredSortedDesc is 4+2 = 6.
 */
using System;

namespace GarteTo.DataManager.Model.Data.ViewData
{
	[Flags]
	public enum ColumnState
	{
		None = 0,
		SortedAsc = 1,
		SortedDesc = 2,
		Filtered = 4,
		FilteredSortedAsc = 5,
		FilteredSortedDesc = 6
	}
}
