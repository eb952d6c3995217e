/*
 * Collects journal records through AddRecord and then Commit; it is IDisposable, so dispose it
 * afterward.
 */
using System;

namespace GarteTo.DataManager.Model.Data
{
	public interface IJournalRecordsLoader : IDisposable
	{
		void AddRecord(DatabaseJournalRecord record);
		void Commit();
	}
}
