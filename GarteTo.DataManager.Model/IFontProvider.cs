namespace GarteTo.DataManager.Model
{
	/// <summary>
	/// Gives the file of a font by its name.
	/// </summary>
	public interface IFontProvider
	{
		string GetFontFilePath(string fontName);
	}
}
