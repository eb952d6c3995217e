/*
 * Lists the kinds of value a filter parameter can take, from scalar types to list-based choices.
 */
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Model.Data.Filtering
{
	public enum FilterParameterType
	{
		Text,
		Integer,
		Float,
		Boolean,
		Date,
		Time,
		ValueFromList,
		ColumnValueList
	}
}
