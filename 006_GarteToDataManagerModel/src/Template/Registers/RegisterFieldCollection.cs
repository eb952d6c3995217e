using System.Collections.ObjectModel;
using System.Linq;

namespace GarteTo.DataManager.Model.Template.Registers
{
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
