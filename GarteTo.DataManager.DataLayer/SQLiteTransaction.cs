/*
 * Wraps one runner in a database transaction for its whole lifetime. The constructor opens the
 * runner and begins the transaction, every write goes through that runner, and Commit or Rollback
 * ends it and disposes the runner. Journal records go through the same runner as the data they
 * describe, so they are committed or rolled back together with it.
 */
using System;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.DataLayer
{
	internal class SqliteTransaction : ITransaction
	{
		private readonly SQLiteEngine _engine;
		private readonly ISQLiteCommandRunner _rawRunner;
		/// <summary>
		/// True from a successful BeginTransaction until Commit or Rollback; once false, writes
		/// throw and a second Commit or Rollback does nothing.
		/// </summary>
		private bool _active;

		public SqliteTransaction(SQLiteEngine engine)
		{
			_engine = engine;
			_rawRunner = _engine.CreateRunner();
			try
			{
				_rawRunner.BeginTransaction();
			}
			catch
			{
				// If the transaction cannot begin, the runner is disposed before rethrowing, so a
				// failed constructor leaves no open runner.
				_rawRunner.Dispose();
				throw;
			}
			_active = true;
		}

		internal void Execute(Action<ISQLiteCommandRunner> handler)
		{
			// Lets other data-layer code run its own commands on the transaction's runner.
			handler(_rawRunner);
		}

		public void AddDataRow(DataRow row, bool writeToJournal, long timestamp)
		{
			if (!_active) throw new InvalidOperationException("The transaction is finished.");

			var tableAdapter = new SQLiteTableAdapter(_engine);
			tableAdapter.InsertRow(row, _rawRunner, timestamp);
			if (writeToJournal)
			{
				AddNewRowJournalRecord(row.ID, _rawRunner);
			}
		}

		public void Commit()
		{
			if (!_active) return;

			_rawRunner.Commit();
			_rawRunner.Dispose();
			_active = false;
		}

		public void Rollback()
		{
			if (!_active) return;

			_rawRunner.Rollback();
			_rawRunner.Dispose();
			_active = false;
		}

		public void SetRawFieldValue(RowID rowID, string columnUniqueName, object data, bool writeToJournal)
		{

			if (!_active) throw new InvalidOperationException("The transaction is finished.");

			var adapter = new SQLiteTableAdapter(_engine);
			adapter.WriteFieldValue(rowID, columnUniqueName, data, _rawRunner);
			if (writeToJournal)
			{
				AddFieldUpdateJournalRecord(rowID, columnUniqueName, _rawRunner);
			}

		}

		private void AddFieldUpdateJournalRecord(RowID rowID, string columnUniqueName, ISQLiteCommandRunner runner)
		{
			var journalRow = new DatabaseJournalRecord
			{
				Action = DatabaseAction.FieldUpdate,
				TableUniqieName = rowID.TableID.UniqueName,
				RecordGuid = rowID.UniqueName,
				ColumnUniqueName = columnUniqueName
			};
			AddJournalRecord(journalRow, runner);
		}

		private void AddJournalRecord(DatabaseJournalRecord record, ISQLiteCommandRunner runner)
		{
			var adapter = new SQLiteTableAdapter(_engine);
			adapter.AddJournalRecord(record, runner);
		}

		/// <summary>
		/// New-row entries leave ColumnUniqueName unset, unlike field-update entries, which name
		/// the changed column.
		/// </summary>
		private void AddNewRowJournalRecord(RowID rowID, ISQLiteCommandRunner rawRunner)
		{
			var journalRow = new DatabaseJournalRecord
			{
				Action = DatabaseAction.NewRow,
				TableUniqieName = rowID.TableID.UniqueName,
				RecordGuid = rowID.UniqueName,
			};
			AddJournalRecord(journalRow, rawRunner);
		}
	}
}
