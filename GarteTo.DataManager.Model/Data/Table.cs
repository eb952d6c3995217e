using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Rows of one table of a database, or only those of one parent row when parentRowId is
	/// given.
	/// </summary>
	public class Table
	{
		public Table(DatabaseID databaseId, TableScheme scheme, string parentRowId)
		{
			DatabaseId = databaseId;
			Scheme = scheme;
			ParentRowId = parentRowId;
			Rows = new RowCollection();
		}

		public DatabaseID DatabaseId { get; }

		public TableScheme Scheme { get; }

		public string ParentRowId { get; }

		public RowCollection Rows { get; }

		public ColumnCollection Columns
		{
			get { return Scheme.Columns; }
		}

		/// <summary>
		/// The new row belongs to this table but is not added to Rows.
		/// </summary>
		public DataRow NewRow()
		{
			return new DataRow(this);
		}
	}
}
