/*
 * Exposes one method that returns the filtered rows as an IRowCollection.
 */
namespace GarteTo.DataManager.Model.Data.Filtering
{
	using GarteTo.DataManager.Model;

	public interface IFilteredRowsProvider
	{
		IRowCollection GetFilteredRowsCollection();
	}
}
