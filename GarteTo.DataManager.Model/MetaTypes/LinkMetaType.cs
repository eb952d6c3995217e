namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Text that is also a link; each subclass builds the link from the text.
	/// </summary>
	public abstract class LinkMetaType : TextualMetaType
	{
	}
}
