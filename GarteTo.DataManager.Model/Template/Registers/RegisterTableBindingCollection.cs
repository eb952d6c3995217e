/*
 * List type for RegisterTableBinding items, keeping plain Collection<T> behavior.
 */
using System.Collections.ObjectModel;

namespace GarteTo.DataManager.Model.Template.Registers
{
	public class RegisterTableBindingCollection : Collection<RegisterTableBinding>
	{
	}
}
