/*
 * Reads field bytes addressed by table, column, parent id and row id; the second overload adds a
 * maximum length.
 */
namespace GarteTo.DataManager.Model.MetaTypes
{
	using Data;

	public interface IDataProvider
	{
		byte[] GetValueBytes(string tableUniqueName, string columnUniqueName, string parentId, string rowId);

		byte[] GetValueBytes(string tableUniqueName, string columnUniqueName, string parentId, string rowId, int maxlength);
	}
}
