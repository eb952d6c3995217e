using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template.Registers
{
	/// <summary>
	/// Fills a register field from a column or a calculation of the bound table, or leaves it empty.
	/// </summary>
	[StoredClass("RegisterTableFieldBinding")]
	public class RegisterTableFieldBinding
	{
		[StoredProperty]
		public string RegisterFieldUniqueName { get; set; }

		[StoredProperty]
		public string TableUniqueName { get; set; }

		[StoredProperty]
		public string ColumnUniqueName { get; set; }

		[StoredProperty]
		public string ExpressionUniqueName { get; set; }

		[StoredProperty]
		public bool LeaveEmpty { get; set; }
	}
}
