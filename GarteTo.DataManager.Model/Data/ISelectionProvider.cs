/*
 * Returns the row id of the selection as a string.
 */
namespace GarteTo.DataManager.Model.Data
{
	public interface ISelectionProvider
	{
		string GetSelectionRowId();
	}
}
