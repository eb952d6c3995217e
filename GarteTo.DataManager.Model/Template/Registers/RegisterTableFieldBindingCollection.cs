/*
 * Collection<RegisterTableFieldBinding> under its own name, adding nothing to the base.
 */
using System.Collections.ObjectModel;

namespace GarteTo.DataManager.Model.Template.Registers
{
	public class RegisterTableFieldBindingCollection : Collection<RegisterTableFieldBinding>
	{
	}
}
