using System.Collections.ObjectModel;
using System.Linq;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Dropdown lists of a table, found by their unique names.
	/// </summary>
	public class SimpleDropdownCollection : Collection<SimpleDropdownValueItemsDescriptor>
	{
		public bool TryGetValue(string uniqueName, out SimpleDropdownValueItemsDescriptor descriptor)
		{
			descriptor = this.FirstOrDefault(item => item.UniqueName == uniqueName);
			return descriptor != null;
		}

		public bool Contains(string uniqueName)
		{
			return TryGetValue(uniqueName, out _);
		}

		public bool Remove(string uniqueName)
		{
			SimpleDropdownValueItemsDescriptor descriptor;
			return TryGetValue(uniqueName, out descriptor) && Remove(descriptor);
		}

		/// <summary>
		/// Replaces the list of the same name, or adds it when there is none.
		/// </summary>
		public void UpdateItems(SimpleDropdownValueItemsDescriptor descriptor)
		{
			SimpleDropdownValueItemsDescriptor existing;
			if (TryGetValue(descriptor.UniqueName, out existing))
				this[IndexOf(existing)] = descriptor;
			else
				Add(descriptor);
		}
	}
}
