namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// A column named with its table.
	/// </summary>
	public class TableColumnPair
	{
		public string TableUniqueName { get; set; }
		public string ColumnUniqueName { get; set; }
	}
}
