/*
 * Reads, writes and removes simple dropdown value lists by unique name; SetSimpleDropdown takes
 * the whole updated descriptor.
 */
using System;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data.ViewData
{
	using MetaTypes;

	public interface ISimpleDropdownUpdater
	{
		void SetSimpleDropdown(SimpleDropdownValueItemsDescriptor updatedValuesDescriptor);

		SimpleDropdownValueItemsDescriptor GetSimpleDropdown(String dropdownUniqueName);

		void RemoveSimpleDropdown(string dropdownUniqueName);
	}
}
