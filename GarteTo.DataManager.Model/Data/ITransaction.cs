/*
 * Groups row additions and raw field writes, each with a write-to-journal flag, and ends with
 * Commit or Rollback.
 */
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface ITransaction
	{
		void AddDataRow(DataRow row, bool writeToJournal, long timestamp);

		void SetRawFieldValue(RowID rowID, string columnUniqueName, object data, bool writeToJournal);

		void Commit();

		void Rollback();
	}
}
