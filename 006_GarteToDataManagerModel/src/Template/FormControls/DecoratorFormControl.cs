using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template.FormControls
{
	[StoredClass("DecoratorFormControl")]
	public class DecoratorFormControl : FormControl
	{
		[StoredProperty]
		public DecoratorContentControl Decorator { get; set; }
	}
}
