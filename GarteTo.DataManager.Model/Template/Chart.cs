using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Chart of a database; a new chart gets its unique name at once.
	/// </summary>
	[StoredClass("Chart")]
	public class Chart
	{
		public Chart()
		{
			UniqueName = UniqueNameGenerator.GetUniqueName("Chart");
		}

		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public string Title { get; set; }
	}
}
