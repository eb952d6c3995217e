/*
 * Display modes for a calculable value, each with a localizable name; values run from Text 0 to
 * File 6.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	public enum CalculablePresenterMode
	{
		[LocalizableName("ModelCalculableProperties", "Text", "Text")] Text,
		[LocalizableName("ModelCalculableProperties", "Checkbox", "Checkbox")] Checkbox,
		[LocalizableName("ModelCalculableProperties", "Hyperlink", "Hyperlink")] Hyperlink,
		[LocalizableName("ModelCalculableProperties", "Email", "Email")] Email,
		[LocalizableName("ModelCalculableProperties", "Phone", "Phone")] Phone,
		[LocalizableName("ModelCalculableProperties", "Picture", "Picture")] Picture,
		[LocalizableName("ModelCalculableProperties", "File", "File")] File,
		/// <summary>
		/// Image is an alias of Picture, value 5, and has no name attribute of its own, so both
		/// names map to one value.
		/// </summary>
		Image = Picture
	}
}
