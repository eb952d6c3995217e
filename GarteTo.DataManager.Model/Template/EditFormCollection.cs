using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Edit forms of a table.
	/// </summary>
	public class EditFormCollection : Collection<EditForm>
	{
		/// <summary>
		/// First form of the kind, or null when the table has none.
		/// </summary>
		public EditForm GetDefaultForm(FormKind kind)
		{
			return this.FirstOrDefault(form => form.FormKind == kind);
		}

		/// <summary>
		/// Takes the controls of these columns off every form.
		/// </summary>
		public void RemoveColumns(IEnumerable<Column> columns)
		{
			var removed = columns.ToList();
			foreach (var form in this)
				foreach (var control in form.Controls.OfType<ColumnFormControl>().Where(control => removed.Contains(control.Column)).ToList())
					form.Controls.Remove(control);
		}
	}
}
