using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Icon taken from the application's embedded image resources by name.
	/// </summary>
	[StoredClass("BuiltInImageHolder")]
	public class BuiltInImageHolder : ImageHolder
	{
		[StoredProperty]
		public string ResourceName { get; set; }
	}
}
