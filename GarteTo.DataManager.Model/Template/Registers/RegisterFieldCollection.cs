using System.Collections.ObjectModel;
using System.Linq;

namespace GarteTo.DataManager.Model.Template.Registers
{
	/// <summary>
	/// Fields of a register, found by their unique names.
	/// </summary>
	public class RegisterFieldCollection : Collection<RegisterField>
	{
		/// <summary>
		/// The field of this name, or null.
		/// </summary>
		public RegisterField GetByUniqueName(string uniqueName)
		{
			return this.FirstOrDefault(field => field.UniqueName == uniqueName);
		}
	}
}
