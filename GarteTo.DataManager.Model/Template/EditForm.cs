using System.Collections.Generic;
using System.Linq;
using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.Template.FormControls;
using GarteTo.DataManager.TreeDataCore;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Form a row is edited with, for the tablet or the phone.
	/// </summary>
	[StoredClass("EditForm")]
	public class EditForm
	{
		public EditForm()
		{
			Controls = new FormControlsCollection();
		}

		[StoredProperty]
		public FormKind FormKind { get; set; }

		[StoredProperty]
		public FormControlsCollection Controls { get; }

		/// <summary>
		/// Adds the schemes of the child tables on this form, and of theirs, to the list.
		/// </summary>
		public void CollectChildTables(List<TableScheme> result)
		{
			foreach (var childScheme in Controls.OfType<ChildTableFormControl>().Select(control => control.Table))
			{
				result.Add(childScheme);
				childScheme.EditForms.GetDefaultForm(FormKind)?.CollectChildTables(result);
			}
		}

		/// <summary>
		/// Grid columns that the controls take up.
		/// </summary>
		public Size GetFormSize()
		{
			return new Size { Width = Controls.Select(control => control.Left + control.Width).DefaultIfEmpty().Max() };
		}
	}
}
