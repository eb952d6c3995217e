namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Icon of a template or table: a built-in resource or an image of the user's own.
	/// </summary>
	public abstract class ImageHolder
	{
	}
}
