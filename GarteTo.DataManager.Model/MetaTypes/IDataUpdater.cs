/*
 * Writes field bytes addressed by table, column, parent id and row id.
 */
namespace GarteTo.DataManager.Model.MetaTypes
{
	public interface IDataUpdater
	{
		void SetValueBytes(string tableUniqueName, string columnUniqueName, string parentId, string rowId, byte[] bytes);
	}
}
