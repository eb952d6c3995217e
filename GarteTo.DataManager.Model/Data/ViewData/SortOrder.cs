/*
 * Sort direction with localizable names; None is 0, which is also the default value of the type.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Model.Data.ViewData
{
	public enum SortOrder
	{
		[LocalizableName("ModelDataSorting", "None", "None")]
		None = 0,
		[LocalizableName("ModelDataSorting", "Ascending", "Ascending")]
		Ascending = 1,
		[LocalizableName("ModelDataSorting", "Descending", "Descending")]
		Descending = 2
	}
}
