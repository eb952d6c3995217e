using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Editor of one column of the table.
	/// </summary>
	[StoredClass("ColumnFormControl")]
	public class ColumnFormControl : FormControl
	{
		[StoredProperty]
		public Column Column { get; set; }

		/// <summary>
		/// The column as the form declares it; the table's columns are updated from these.
		/// </summary>
		public Column ColumnScheme
		{
			get { return Column; }
		}

		public ColumnFormControlType ColumnType
		{
			get { return Column.ColumnType; }
		}

		/// <summary>
		/// Unique name of the dropdown list a simple dropdown column takes its items from.
		/// </summary>
		public string Relation
		{
			get { return (Column.MetaType as SimpleDropdownListMetaType)?.DropdownUniqueId; }
		}
	}
}
