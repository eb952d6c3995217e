namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Form in which a value is stored: text, bytes, a boolean, a number or a date.
	/// </summary>
	public enum ElementaryType
	{
		String,
		Stream,
		Boolean,
		Float,
		Date
	}
}
