/*
 * Resolves an ItemDescriptor by name; the name must not be null.
 */
using JetBrains.Annotations;

namespace GarteTo.DataManager.Model.MetaTypes
{
	public interface IRowDescriptor
	{
		ItemDescriptor GetItemDescriptorByName([NotNull] string name);
	}
}
