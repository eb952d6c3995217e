using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template.FormControls
{
	/// <summary>
	/// Shows the rows of a child table; the child table's scheme lives in this control.
	/// </summary>
	[StoredClass("ChildTableFormControl")]
	public class ChildTableFormControl : FormControl
	{
		[StoredProperty]
		public TableScheme Table { get; set; }

		public TableScheme Relation
		{
			get { return Table; }
		}

		[StoredProperty]
		public string ControlUniqueName { get; set; }
	}
}
