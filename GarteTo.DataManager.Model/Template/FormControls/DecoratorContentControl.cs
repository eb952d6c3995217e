namespace GarteTo.DataManager.Model.Template.FormControls
{
	/// <summary>
	/// Content of a decorator control that shows no data, such as a label.
	/// </summary>
	public abstract class DecoratorContentControl
	{
	}
}
