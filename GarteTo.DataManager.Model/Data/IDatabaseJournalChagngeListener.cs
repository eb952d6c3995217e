/*
 * Callback that receives the unique name of a database whose journal changed; it is registered
 * through SetJournalChangeListener on IDatabaseManagerCore.
 */
namespace GarteTo.DataManager.Model.Data
{
	public interface IDatabaseJournalChagngeListener
	{
		void OnDatabaseJournalChanged(string databaseUniqueName);
	}
}
