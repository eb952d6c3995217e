namespace GarteTo.DataManager.TreeDataCore
{
	/// <summary>
	/// Size of a form in grid cells.
	/// </summary>
	public class Size
	{
		public int Width { get; set; }
	}
}
