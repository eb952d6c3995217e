namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// A template change to journal: the action and up to three names of the changed elements.
	/// </summary>
	public class UpdateDescriptor
	{
		public DatabaseTemplateAction Action { get; set; }
		public string Element1UniqueName { get; set; }
		public string Element2UniqueName { get; set; }
		public string Element3UniqueName { get; set; }
	}
}
