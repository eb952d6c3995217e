/*
 * Resolves an ItemDescriptor for a named item within a given data row.
 */
using System.Diagnostics.CodeAnalysis;
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.Model.MetaTypes
{
	public interface IItemDescriptorProvider
	{
		ItemDescriptor GetItemDescriptor(IDataRow dataRow, string itemName);
	}
}
