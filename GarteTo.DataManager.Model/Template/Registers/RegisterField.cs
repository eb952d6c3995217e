using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template.Registers
{
	/// <summary>
	/// Field of a register: one it groups by, or one it sums up.
	/// </summary>
	[StoredClass("RegisterField")]
	public class RegisterField
	{
		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public string Name { get; set; }
	}
}
