namespace GarteTo.DataManager.Model.Data.ViewData
{
	/// <summary>
	/// A table view as it is shown.
	/// </summary>
	public class TableViewDataPresenter
	{
	}
}
