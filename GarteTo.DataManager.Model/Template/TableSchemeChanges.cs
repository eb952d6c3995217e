using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// What to do to a table's SQL structure: the action and the columns added and removed.
	/// </summary>
	public class TableSchemeChanges
	{
		public TableSchemeChanges()
		{
			AddedColumns = new ColumnCollection();
			RemovedColumns = new ColumnCollection();
		}

		public TableUpdateAction Action { get; set; }

		public TableScheme Scheme { get; set; }

		public ColumnCollection AddedColumns { get; }

		public ColumnCollection RemovedColumns { get; }
	}
}
