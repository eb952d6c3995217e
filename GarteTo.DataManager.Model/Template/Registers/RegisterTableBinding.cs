using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template.Registers
{
	/// <summary>
	/// Binds the rows of one table to a register, field by field.
	/// </summary>
	[StoredClass("RegisterTableBinding")]
	public class RegisterTableBinding
	{
		public RegisterTableBinding()
		{
			Bindings = new RegisterTableFieldBindingCollection();
		}

		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public int BindingKind { get; set; }

		[StoredProperty]
		public string TableUniqueName { get; set; }

		[StoredProperty]
		public RegisterTableFieldBindingCollection Bindings { get; }
	}
}
