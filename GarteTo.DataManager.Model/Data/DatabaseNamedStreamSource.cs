using System.IO;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// A named source of a database file, such as a demo database.
	/// </summary>
	public abstract class DatabaseNamedStreamSource
	{
		public string Name { get; set; }
		public string IconResourceName { get; set; }

		public abstract Stream GetStream();
	}
}
