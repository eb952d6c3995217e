namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// An opened database with its template.
	/// </summary>
	public class DataBase
	{
		public DataBase(string uniqueName)
		{
			UniqueName = uniqueName;
			ID = new DatabaseID(uniqueName);
		}

		public DatabaseID ID { get; }
		public string UniqueName { get; }
		public string Caption { get; set; }
		public Template.Template Template { get; set; }
	}
}
