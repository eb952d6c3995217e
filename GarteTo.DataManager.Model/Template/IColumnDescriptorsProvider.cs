/*
 * Returns entity descriptors for a table's columns and, separately, for its expressions, both
 * keyed by table unique name.
 */
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.Model.Template
{
	public interface IColumnDescriptorsProvider
	{
		EntityDescriptor[] GetColumnDescriptors(string uniqueTableName);

		EntityDescriptor[] GetExpressionDescriptors(string uniqueTableName);
	}
}
