using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template.FormControls
{
	/// <summary>
	/// Control that shows its decorator, such as a label, rather than data.
	/// </summary>
	[StoredClass("DecoratorFormControl")]
	public class DecoratorFormControl : FormControl
	{
		[StoredProperty]
		public DecoratorContentControl Decorator { get; set; }
	}
}
