/*
 * A row that also describes its items, carries its parent row id, and returns MetaValue variants
 * for a column given a value.
 */
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.Model.MetaTypes
{
	public interface IFieldsSource : IRowDescriptor, IDataRow
	{
		string ParentRowId { get;}
		MetaValue[] GetCompletionVariansts(string uniqueColumnName, MetaValue value);
	}
}
