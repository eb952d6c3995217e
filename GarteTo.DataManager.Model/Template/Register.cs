using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.Template.Registers;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Totals gathered from the rows of bound tables, grouped by some fields and summing others.
	/// A new register gets its unique name at once.
	/// </summary>
	[StoredClass("Register")]
	public class Register
	{
		public Register()
		{
			UniqueName = UniqueNameGenerator.GetUniqueName("Register");
			GroupFields = new RegisterFieldCollection();
			AggregationFields = new RegisterFieldCollection();
			TableBindings = new RegisterTableBindingCollection();
		}

		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public string Title { get; set; }

		[StoredProperty]
		public RegisterFieldCollection GroupFields { get; }

		[StoredProperty]
		public RegisterFieldCollection AggregationFields { get; }

		[StoredProperty]
		public RegisterTableBindingCollection TableBindings { get; }
	}
}
