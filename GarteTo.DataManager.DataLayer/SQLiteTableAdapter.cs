/*
 * Turns model objects (tables, rows, cells, parameters, journal records and patch ids) into SQL
 * commands built by SQLiteCommandData and runs them through runners made by a SQLite engine. Many
 * operations come in two forms: one runs on a runner the caller passes in, inside whatever
 * transaction the caller holds, and the other creates its own runner, often with its own
 * transaction, and disposes it before returning. Several reads are wrapped in RetryOperationHelper
 * so that a SQLiteCommonException triggers another attempt. The journal writers insert a record
 * and then run actuality-change commands on the same runner. Timestamp lookups return 0 when the
 * scalar comes back null.
 */
using System;
using System.Collections.Generic;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.Core.Utils;
using System.Threading;
using System.Linq;

namespace GarteTo.DataManager.DataLayer
{
	///<summary>
	/// Класс, реализующий уровень взаимодействия над SQLite объектами и командами писле разбора моделей
	/// Без сторонних параметров и условий
	///</summary>
	public class SQLiteTableAdapter
	{
		/// <summary>
		/// Engine that runners are created from. Methods that take their own engine argument
		/// (SetParameter, the journal readers, GetJournalIterator and others) use that argument
		/// instead of this field.
		/// </summary>
		private SQLiteEngine _engine;

		public SQLiteTableAdapter(SQLiteEngine engine)
		{
			_engine = engine;
		}

		#region Rows
		/// <summary>
		/// Converts the value with SaveToElementaryType before building the lookup, so the command
		/// compares against the stored elementary form and not the MetaValue object. The scalar is
		/// cast to string, so a null result comes back as null.
		/// </summary>
		public string GetIdByColumnValue(string columnName, Model.MetaTypes.MetaValue columnValue,Model.Template.TableScheme scheme)
		{
			using(var runner  = _engine.CreateRunner())
			{
				return (string)runner.ExecuteScalar(SQLiteCommandData.BuildGetIdByCommand(columnName, columnValue.SaveToElementaryType(), scheme));
			}
		}

		/// <summary>
		/// With a null runner this falls back to the overload that owns its runners. Otherwise both
		/// the create-if-missing step and the select run on the caller's runner with no transaction
		/// of their own, and a SQLiteCommonException repeats both steps together.
		/// </summary>
		public void Fill(Model.Data.Table table, ISQLiteCommandRunner runner)	
		{
			if(runner==null) {
				Fill(table);
				return;
			}

			RetryOperationHelper.RetryOperationOnException<SQLiteCommonException>
			(
				() =>
				{
					// The table is created if it is missing before it is selected, so filling a
					// table that has never been stored gives an empty result and not an error.
					runner.ExecuteCommand(SQLiteCommandData.BuildCreateIfNotExistCommand(table.Scheme));
					// ParentRowId is passed to the select builder, so a child table is filled only
					// with the rows its builder ties to that parent row.
					runner.FillTable(table, SQLiteCommandData.BuildSelectCommand(table.Scheme, table.ParentRowId));
				}
				, 10, 500
			);
		}

		/// <summary>
		/// Runs in two phases on two separate runners. The create-if-missing command is committed
		/// in its own transaction before a fresh runner does the select, and each phase is retried
		/// on its own, so a failed select never repeats the create.
		/// </summary>
		public void Fill(Model.Data.Table table)
		{
			using(var runner = _engine.CreateRunner()) {
				RetryOperationHelper.RetryOperationOnException<SQLiteCommonException>(() => {
					var command = SQLiteCommandData.BuildCreateIfNotExistCommand(table.Scheme);
					// Begin and Commit are inside the retried lambda, so each attempt opens a new
					// transaction on the same runner. There is no Rollback here if ExecuteCommand
					// throws before the next attempt.
					runner.BeginTransaction();
					runner.ExecuteCommand(command);
					runner.Commit();
				}, 10, 500);
			}

			using(var runner = _engine.CreateRunner()) {
				RetryOperationHelper.RetryOperationOnException<SQLiteCommonException>(() => {
					runner.FillTable(table, SQLiteCommandData.BuildSelectCommand(table.Scheme, table.ParentRowId));
				}, 10, 500);
			}
		}

		/// <summary>
		/// Runs the drop command built from the scheme on a short-lived runner, with no transaction
		/// and no retry.
		/// </summary>
		public void ClearStorage(Model.Template.TableScheme scheme)
		{
			using(var runner = _engine.CreateRunner())
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildDropCommand(scheme));
			}
		}

		/// <summary>
		/// Добавляет гуид в строку, если тот не был задан
		/// </summary>
		public void GenerateIdIfEmpty(DataRow row)
		{
			// Rows that already have an id keep it, so calling this twice or on a stored row
			// changes nothing.
			if(string.IsNullOrEmpty(row.RowId))
				row.RowId = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// The update runs in its own transaction. Any exception rolls it back and is rethrown
		/// unchanged. modifiedFields goes straight to the command builder, and null is its default.
		/// </summary>
		public void UpdateRow(DataRow row, IEnumerable<string> modifiedFields = null)
		{
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				try{
					runner.BeginTransaction();
					runner.ExecuteCommand(SQLiteCommandData.BuildUpdateCommand(row, modifiedFields: modifiedFields));
					runner.Commit();
				}
				catch(Exception) {
					runner.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// A null runner is routed to the self-contained overload above. A given runner runs the
		/// update bare, with no Begin, Commit or Rollback here, so the caller's transaction decides
		/// what is kept.
		/// </summary>
		public void UpdateRow(DataRow row, ISQLiteCommandRunner runner, IEnumerable<string> modifiedFields = null)
		{
			if(runner == null) {
				UpdateRow(row, modifiedFields:modifiedFields);
				return;
			}
			runner.ExecuteCommand(SQLiteCommandData.BuildUpdateCommand(row, modifiedFields: modifiedFields));
		}

		/// <summary>
		/// The id is set on the row before the command is built, so the insert stores it and the
		/// caller sees the same id on the row afterwards. The timestamp goes to the insert builder
		/// unchanged.
		/// </summary>
		public void InsertRow(DataRow row, ISQLiteCommandRunner runner, long timestamp)
		{
			GenerateIdIfEmpty(row);
			runner.ExecuteCommand(SQLiteCommandData.BuildInsertCommand(row, timestamp));
		}

		/// <summary>
		/// Inserts on a fresh runner with no explicit transaction, passing 0 as the timestamp where
		/// the other overload takes one from the caller.
		/// </summary>
		public void InsertRow(DataRow row)
		{
			GenerateIdIfEmpty(row);
			using(var runner = _engine.CreateRunner()) {
				runner.ExecuteCommand(SQLiteCommandData.BuildInsertCommand(row, 0));
			}
		}

		/// <summary>
		/// Deletes on the caller's runner. A constraint failure is rethrown as ConstraintException
		/// with a null message and the SQLite exception as the inner one. A SQLiteCommonException
		/// is swallowed, so the caller sees the delete as finished. Everything else passes on
		/// unchanged.
		/// </summary>
		public void DeleteRow(DataRow row, ISQLiteCommandRunner runner)
		{
			try {
				runner.ExecuteCommand(SQLiteCommandData.BuildDeleteCommand(row));
			}
			catch(SQLiteConstraintException ex) {
				throw new ConstraintException(null, ex);
			}
			catch(SQLiteCommonException) {
			}
			catch(Exception){
				throw;
			}

		}

		/// <summary>
		/// For each table and column pair, selects the records whose column holds rowGuid and adds
		/// one descriptor per matching record. Pairs with no matches add nothing, and empty
		/// relatedColumns gives an empty list. All reads run on the caller's runner.
		/// </summary>
		public List<BrokenReferenceDescriptor> GetDependentFields(string rowGuid, IEnumerable<TableColumnPair> relatedColumns, ISQLiteCommandRunner runner)
		{
			List<BrokenReferenceDescriptor> ret = new List<BrokenReferenceDescriptor>();

			foreach (TableColumnPair cp in relatedColumns)
			{
				SQLiteCommandData select = SQLiteCommandData.BuildSelectRecordGuidsByFieldValueCommand(cp.TableUniqueName, cp.ColumnUniqueName, rowGuid);
				using (SQLiteDataReader reader = runner.ExecuteReader(select))
				{
					while (reader.Read())
					{
						// Column 0 of each result row is cast to string as the referring record's
						// guid. The table and column names come from the pair, not from the
						// reader.
						ret.Add(new BrokenReferenceDescriptor { RecordGuid = (string)reader[0], ColumnUniqueName = cp.ColumnUniqueName, TableUniqueName = cp.TableUniqueName });
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Sets the referring column to null in each listed record, one update per descriptor, on
		/// the caller's runner. Paired with GetDependentFields, this clears references to a row
		/// before it is removed.
		/// </summary>
		public void ClearDepemdentFields(List<BrokenReferenceDescriptor> dependentFields, ISQLiteCommandRunner runner)
		{
			foreach (var field in dependentFields)
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildUpdateCommand(field.TableUniqueName, field.RecordGuid, new Dictionary<string, object> { { field.ColumnUniqueName, null } }));
			}
		}

		/// <summary>
		/// Удалить строку в собственной транзакции
		/// </summary>
		/// <param name="row">Строка, которую нужно удалить</param>
		public void DeleteRow(DataRow row)
		{
			// Same exception mapping as the runner overload, but every path first rolls back the
			// transaction opened here. A SQLiteCommonException still ends quietly with nothing
			// committed.
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				runner.BeginTransaction();
				try
				{
					runner.ExecuteCommand(SQLiteCommandData.BuildDeleteCommand(row));
					runner.Commit();
				}
				catch(SQLiteConstraintException ex)
				{
                    runner.Rollback();
					throw new ConstraintException(null, ex);
				}
				catch(SQLiteCommonException)
				{
                    runner.Rollback();
                    return;                    
				}
				catch(Exception)
				{
                    runner.Rollback();
                    throw; 
				}
			}
		}

		#endregion

		#region Cells

		/// <summary>
		/// The scalar is cast straight to long. The three strings go only into the count command
		/// builder.
		/// </summary>
		public long CountRowsWithFK(string tableId, string columnId, string foreignKey)
		{
			using(var runner = _engine.CreateRunner()) {
				var command = SQLiteCommandData.BuildCountRowsWithFKCommand(tableId, columnId, foreignKey);
				return (long)runner.ExecuteScalar(command);
			}
		}

		public T ReadFieldValue<T>(IDataRow row, string columnUniqueName)
		{
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				runner.BeginTransaction();
				// The single read is wrapped in a transaction only to begin and commit around it.
				// If the read throws, the transaction is rolled back, since disposing the runner
				// does not end it.
				try
				{
					// The command selects one field of the row, and ReadFieldFromRow converts that
					// column to T.
					T ret = runner.ReadFieldFromRow<T>(columnUniqueName, SQLiteCommandData.BuildSelectFieldCommand(row, columnUniqueName));
					runner.Commit();
					return ret;
				}
				catch(Exception)
				{
					runner.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// Writes one cell on the caller's runner with no transaction of its own. rowId, column and
		/// data go straight into the update-field builder.
		/// </summary>
		public void WriteFieldValue(RowID rowId, string columnUniqueName, object data, ISQLiteCommandRunner runner)
		{
			runner.ExecuteCommand(SQLiteCommandData.BuildUpdateFieldCommand(rowId, columnUniqueName, data));
		}

		#endregion

		#region Storage

		/// <summary>
		/// True when the existence query returns at least one row for the given name.
		/// </summary>
		public bool CheckTableExists(string name)
		{
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				return runner.CheckRowExists(SQLiteCommandData.BuildCheckTableExistsCommand(name));
			}
		}

		/// <summary>
		/// Same row-exists check as above, applied to one record guid in one table.
		/// </summary>
		public bool CheckRecordExists(string tableUniqueName, string recordGuid)
		{
			using(var runner = _engine.CreateRunner()) {
				return runner.CheckRowExists(SQLiteCommandData.BuildCheckRecordExistsCommand(tableUniqueName, recordGuid));
			}
		}

		/// <summary>
		/// Convert.ToInt32 turns the scalar into an int. It throws OverflowException when the count
		/// exceeds Int32.MaxValue.
		/// </summary>
		public int GetTableRowsCount(string name)
		{
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				return System.Convert.ToInt32(runner.ExecuteScalar(SQLiteCommandData.BuildGetRowsCountCommand(name)));
			}
		}
		#endregion

		#region Параметры

		/// <summary>
		/// With no runner, a runner is made from the engine argument and this method owns its
		/// transaction and disposal. A given runner is used as is, with no commit, rollback or
		/// dispose here, so the caller's transaction covers the write.
		/// </summary>
		public void SetParameter(SQLiteEngine engine, ISQLiteCommandRunner runner, string parameterName, string parameterValue)
		{
			bool mustCommit = runner == null;
			
			if (mustCommit)
			{
				runner = engine.CreateRunner();
				runner.BeginTransaction();
			}

			try
			{
				// The parameters table is created if missing, so the first SetParameter on a fresh
				// database works.
				runner.ExecuteCommand(SQLiteCommandData.BuildCreatePrametersTableIfNotExistCommand());
				// Deleting rows with this name before inserting keeps one row per parameter name.
				// Setting a name again replaces its value.
				runner.ExecuteCommand(SQLiteCommandData.BuildDeleteByFieldCommand(SQLiteCommandData.__tblParameters, SQLiteCommandData.__clmnParameterName, parameterName));
				runner.ExecuteCommand(SQLiteCommandData.BuildInsertCommand(SQLiteCommandData.__tblParameters, new List<KeyValuePair<string, object>>
																					{
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnParameterName, parameterName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnParameterValue, parameterValue),
																					}));

				if(mustCommit)
					runner.Commit();
			}
			catch
			{
				if(mustCommit)
					runner.Rollback();

				throw;
			}
			finally
			{
				if (mustCommit)
					runner.Dispose();
			}
		}

		/// <summary>
		/// A given runner is used directly. Otherwise a temporary runner is made from the engine
		/// argument and disposed after the read.
		/// </summary>
		public string GetParameter(SQLiteEngine engine, string parameterName, ISQLiteCommandRunner runner)
		{
            return runner != null ? GetParameter(parameterName, runner) : GetParameterFromDatabase(engine, parameterName);
		}

        private string GetParameterFromDatabase(SQLiteEngine engine, string parameterName)
        {
            using (var runner = engine.CreateRunner())
            {
                return GetParameter(parameterName, runner);
            }
        }

		/// <summary>
		/// Also creates the parameters table if missing, so reading a parameter before any was set
		/// returns null and not an error. The scalar is cast to string, so a stored value of
		/// another type would throw.
		/// </summary>
		private static string GetParameter(string parameterName, ISQLiteCommandRunner runner)
		{
			runner.ExecuteCommand(SQLiteCommandData.BuildCreatePrametersTableIfNotExistCommand());
			object value = runner.ExecuteScalar(SQLiteCommandData.BuildSelectFieldByFieldCommand(SQLiteCommandData.__tblParameters, SQLiteCommandData.__clmnParameterValue,
				SQLiteCommandData.__clmnParameterName, parameterName));
			return value == null ? null : (string) value;
		}
		#endregion

		#region Журнал

		/// <summary>
		/// Inserts the journal row on the caller's runner with IsActual set to 1 and IsExternal
		/// stored as 1 or 0. The Action enum is stored as its int value, which ReadJournalRecord
		/// converts back.
		/// </summary>
		public void AddJournalRecord(DatabaseJournalRecord record, ISQLiteCommandRunner runner)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildInsertCommand(SQLiteCommandData.__tblJournal, new List<KeyValuePair<string, object>>
																					{
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnGuid, record.Guid),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnTimestamp, record.TimeStamp),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnAction, (int)record.Action),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnTableUniqueName, record.TableUniqieName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnColumnUniqueName, record.ColumnUniqueName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnRecordGuid, record.RecordGuid),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnIsExternal, record.IsExternal?1:0),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnIsActual, 1),
							
																					});
			runner.ExecuteCommand(command);

			// After a row deletion, the actuality-change command built from table and record guid
			// runs on the same runner, after the new record is written.
			if (record.Action == DatabaseAction.RowDeleted)
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeJournalRecordsActualityOnDeletion(record.TableUniqieName, record.RecordGuid));
			}
			// After a cell change, the actuality update is narrowed by table, column and record
			// guid, and also gets the new record's timestamp.
			if (record.Action == DatabaseAction.CellModified)
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeJournalRecordsActualityOnUpdate(record.TableUniqieName, record.ColumnUniqueName, record.RecordGuid, record.TimeStamp));
			}

		}

		/// <summary>
		/// Stores only the patch guid. It uses the caller's runner when given, otherwise a
		/// temporary runner from the engine field with no explicit transaction.
		/// </summary>
		public void AddApplyedPatchGuid(string guid, ISQLiteCommandRunner runner)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildInsertCommand(SQLiteCommandData.__tblPatches,
				new List<KeyValuePair<string, object>> {new KeyValuePair<string, object>(SQLiteCommandData.__clmnGuid, guid)});
			if(runner != null)
				runner.ExecuteCommand(command);
			else using(var ownRunner = _engine.CreateRunner()) ownRunner.ExecuteCommand(command);
		}

		/// <summary>
		/// The records are collected into one list, which each attempt empties before it reads, so
		/// records from a failed attempt are not kept.
		/// </summary>
		public List<DatabaseJournalRecord> ReadInternalJournal(SQLiteEngine engine, long lastSyncMoment)
		{
			List<DatabaseJournalRecord> result = new List<DatabaseJournalRecord>();
			// Built once before the retry loop and reused by every attempt. lastSyncMoment is
			// passed only to the command builder.
			SQLiteCommandData command = SQLiteCommandData.BuildSelectInternalJournalRecordsCommand(lastSyncMoment);

			RetryOperationHelper.RetryOperationOnException<SQLiteCommonException>
			(
				() =>
				{
					result.Clear();
					using(ISQLiteCommandRunner runner = engine.CreateRunner())
					{
						try
						{
							runner.BeginTransaction();

							using(SQLiteDataReader reader = runner.ExecuteReader(command))
							{
								ReadJournalRecords(result, reader);
							}
							runner.Commit();
						}
						catch(Exception ex)
						{
							// Any failure, including one in Begin or Commit, is rolled back and
							// rewrapped as SQLiteCommonException, so the retry helper retries every
							// kind of error here, up to 10 times.
							runner.Rollback();
							throw new SQLiteCommonException("ReadJournal failed", ex);
						}
					}
				},
				10, 500
			);
			return result;

		}

		public List<DatabaseTemplateJournalRecord> ReadInternalTemplateJournal(SQLiteEngine engine, long lastSyncMoment)
		{
			List<DatabaseTemplateJournalRecord> result = new List<DatabaseTemplateJournalRecord>();
			// Same pattern as ReadInternalJournal, but against the template journal and its own
			// record reader.
			SQLiteCommandData command = SQLiteCommandData.BuildSelectInternalTemplateJournalRecordsCommand(lastSyncMoment);

			RetryOperationHelper.RetryOperationOnException<SQLiteCommonException>
			(
				() =>
				{
					result.Clear();
					using(ISQLiteCommandRunner runner=engine.CreateRunner())
					{
						try
						{
							runner.BeginTransaction();

							using(SQLiteDataReader reader = runner.ExecuteReader(command))
							{
								ReadTemplateJournalRecords(result, reader);
							}
							runner.Commit();
						}
						catch(Exception ex)
						{
							// Any failure is rolled back and wrapped as SQLiteCommonException so the
							// retry helper retries it. The next attempt empties result before it reads.
							runner.Rollback();
							throw new SQLiteCommonException("ReadJournal failed", ex);
						}
					}
				},
				10, 500
			);
			return result;

		}

		/// <summary>
		/// Reads until the reader is exhausted and appends one record per row in the order the
		/// query returns them.
		/// </summary>
		private void ReadTemplateJournalRecords(List<DatabaseTemplateJournalRecord> result, SQLiteDataReader reader)
		{
			while(reader.Read())
			{
				result.Add(ReadTemplateJournalRecord(reader));
			}
		}


		/// <summary>
		/// Maps one template journal row. The optional names go through FilterDBNull, while Guid,
		/// TableUniqueName, TimeStamp and IsExternal are cast directly. The Element columns are
		/// read by the same literal names AddTemplateJournalRecord writes them under.
		/// </summary>
		private static DatabaseTemplateJournalRecord ReadTemplateJournalRecord(SQLiteDataReader reader)
		{
			// SQLite returns integers as long, so the action is read as long and Enum.ToObject
			// turns it into the enum. Enum.ToObject does not check that the number names a defined
			// member.
			long actionLong = (long) reader[SQLiteCommandData.__clmnAction];
			DatabaseTemplateAction actionTemplate = (DatabaseTemplateAction) Enum.ToObject(typeof(DatabaseTemplateAction), actionLong);

			return new DatabaseTemplateJournalRecord
			{
				Action = actionTemplate,
				ColumnUniqueName = (string) FilterDBNull(reader[SQLiteCommandData.__clmnColumnUniqueName]),
				ExpressionUniqueName = (string) FilterDBNull(reader[SQLiteCommandData.__clmnExpressionUniqueName]),
				StoredFiterUniqueName = (string) FilterDBNull(reader[SQLiteCommandData.__clmnStoredFilterUniqueName]),
				Guid = (string) reader[SQLiteCommandData.__clmnGuid],
				TableUniqueName = (string) reader[SQLiteCommandData.__clmnTableUniqueName],
				TimeStamp = (long) reader[SQLiteCommandData.__clmnTimestamp],
				IsExternal = ((long) reader[SQLiteCommandData.__clmnIsExternal]) != 0,
				Element1UniqueName = (string) FilterDBNull(reader["Element1UniqueName"]),
				Element2UniqueName = (string) FilterDBNull(reader["Element2UniqueName"]),
				Element3UniqueName = (string) FilterDBNull(reader["Element3UniqueName"])
			};
		}

		public IIterator<DatabaseJournalRecord> GetJournalIterator(SQLiteEngine engine, object locker)
		{
			// The lock on the caller's locker is taken here and released by the iterator's
			// DisposeCallback, so the caller must dispose the returned iterator, even after
			// reading nothing. Until then, every other caller using the same locker blocks.
			Monitor.Enter(locker);

			SQLiteCommandData command = SQLiteCommandData.BuildSelectJournalRecordsCommand();
			// This runner is not in a using block because the reader handed to the iterator needs
			// the connection open after this method returns. The runner is disposed together with
			// the iterator, or here, with the lock released, when the reader cannot be made.
			ISQLiteCommandRunner runner = null;
			SQLiteDataReader reader;
			try
			{
				runner = engine.CreateRunner();
				reader = runner.ExecuteReader(command);
			}
			catch
			{
				runner?.Dispose();
				Monitor.Exit(locker);
				throw;
			}
			// ItemsIterator is handed the open reader and a delegate that maps each row with
			// ReadJournalRecord. Rows are read one by one while the caller iterates, not collected
			// up front.
			return new ItemsIterator<DatabaseJournalRecord>
				(
				reader,
				delegate(SQLiteDataReader x)
				{
					return ReadJournalRecord(x);
				}
				)
				{
					DisposeCallback = () => 
					{
						runner.Dispose();
						Monitor.Exit(locker);
					}
				};
		}

		/// <summary>
		/// Counts on a short-lived runner made from the engine argument. The scalar is cast
		/// straight to long.
		/// </summary>
		public long GetJournalRecordsCount(SQLiteEngine engine)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectJournalRecordsCountCommand();
			using(ISQLiteCommandRunner runner = engine.CreateRunner())
			{
				return (long) runner.ExecuteScalar(command);
			}
		}

		/// <summary>
		/// Runs the delete command for inactive journal records on a fresh runner with no explicit
		/// transaction.
		/// </summary>
		public void DeleteInactiveJournalRecords(SQLiteEngine engine)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildDeleteInactiveJournalRecordsCommand();
			using(ISQLiteCommandRunner runner = engine.CreateRunner())
			{
				runner.ExecuteCommand(command);
			}
		}
	

		/// <summary>
		/// True as soon as the query returns one row. No field of that row is read.
		/// </summary>
		public bool GetHasRowDeletedRecord(SQLiteEngine engine, string tableUniqueName, string recordGuid)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectDeleteJournalRecordGuidsCommand(tableUniqueName, recordGuid);
			using(ISQLiteCommandRunner runner = engine.CreateRunner())
			{
				using(SQLiteDataReader reader = runner.ExecuteReader(command))
				{
					return reader.Read();
				}
			}
		}

		/// <summary>
		/// Returns the scalar as long when it is not null, otherwise 0. For example, a field with
		/// no matching journal entry gives 0.
		/// </summary>
		public long GetLocalFieldTimestamp(string tableUniqueName, string columnUniqueName, string recordGuid)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalFieldTimestampCommand(tableUniqueName, columnUniqueName, recordGuid);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				object scalar = runner.ExecuteScalar(command);
				// FilterDBNull returns its argument unchanged, so this test is the same as
				// checking the scalar for null.
				if (FilterDBNull(scalar) != null)
					return (long)scalar;
			}
			return 0;
		}

		#region Для синхронизации шаблонов

		/// <summary>
		/// Same lookup pattern as GetLocalFieldTimestamp, keyed by table and column, with 0 when
		/// the scalar is null.
		/// </summary>
		public long GetLocalColumnTimestamp(string tableUniqueName, string columnUniqueName)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalColumnTimestampCommand(tableUniqueName, columnUniqueName);
			using (ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				object scalar = runner.ExecuteScalar(command);
				if (FilterDBNull(scalar) != null)
					return (long)scalar;
			}
			return 0;
		}

		/// <summary>
		/// Same lookup pattern, keyed by table and expression name, with 0 when the scalar is null.
		/// </summary>
		public long GetLocalExpressionTimestamp(string tableUniqueName, string expressionUniqueName)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalExpressionTimestampCommand(tableUniqueName, expressionUniqueName);
			using (ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				object scalar = runner.ExecuteScalar(command);
				if (FilterDBNull(scalar) != null)
					return (long)scalar;
			}
			return 0;
		}

		/// <summary>
		/// Same lookup pattern, keyed by table only, with 0 when the scalar is null.
		/// </summary>
		public long GetLocalTableTimestamp(string tableUniqueName)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalTableTimestampCommand(tableUniqueName);
			using (ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				object scalar = runner.ExecuteScalar(command);
				if (FilterDBNull(scalar) != null)
					return (long)scalar;
			}
			return 0;
		}

		/// <summary>
		/// Same lookup pattern for the table's form timestamp, with 0 when the scalar is null.
		/// </summary>
		public long GetLocalFormTimestamp(string tableUniqueName)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalFormTimestampCommand(tableUniqueName);
			using (ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				object scalar = runner.ExecuteScalar(command);
				if (FilterDBNull(scalar) != null)
					return (long)scalar;
			}
			return 0;
		}

		#endregion

		/// <summary>
		/// Appends one DatabaseJournalRecord per row until the reader ends. ReadInternalJournal
		/// empties the target list before calling this.
		/// </summary>
		private static void ReadJournalRecords(List<DatabaseJournalRecord> result, SQLiteDataReader reader)
		{
			while(reader.Read())
			{
				result.Add(ReadJournalRecord(reader));
			}
		}

		/// <summary>
		/// Maps one data journal row. Only ColumnUniqueName goes through FilterDBNull. Guid,
		/// RecordGuid, table name, timestamp and IsExternal are cast directly, and the stored 1 or
		/// 0 flag becomes a bool through the nonzero test.
		/// </summary>
		private static DatabaseJournalRecord ReadJournalRecord(SQLiteDataReader reader)
		{
			long actionLong = (long) reader[SQLiteCommandData.__clmnAction];
			DatabaseAction action = (DatabaseAction) Enum.ToObject(typeof(DatabaseAction), actionLong);

			return new DatabaseJournalRecord
			{
				Action = action,
				ColumnUniqueName = (string) FilterDBNull(reader[SQLiteCommandData.__clmnColumnUniqueName]),
				Guid = (string) reader[SQLiteCommandData.__clmnGuid],
				RecordGuid = (string) reader[SQLiteCommandData.__clmnRecordGuid],
				TableUniqieName =(string) reader[SQLiteCommandData.__clmnTableUniqueName],
				TimeStamp = (long) reader[SQLiteCommandData.__clmnTimestamp],
				IsExternal = ((long) reader[SQLiteCommandData.__clmnIsExternal]) != 0
			};
		}

		/// <summary>
		/// Reads every applied patch guid. The retry wraps CreateOrReuse, so a given runner is
		/// reused on each attempt, while a null runner means a new engine runner is created and
		/// disposed per attempt.
		/// </summary>
		public List<string> ReadPatches(ISQLiteCommandRunner runner)
		{
			var result = new List<string>();
			var command = SQLiteCommandData.BuildSelectApplyedPathesCommand();
            RetryOperationHelper.RetryOperationOnException<SQLiteCommonException>
            (
                () =>
                {
                    CreateOrReuse(runner, x =>
                                          {
                                              using (var reader = x.ExecuteReader(command))
                                              {
                                                  ReadStrings(result, reader);
                                              }
                                          },
                                  () => _engine.CreateRunner());
                },
                10, 500
            );
			return result;
		}
		#endregion

		/// <summary>
		/// Runs the action on value when it is not null and leaves disposal to its owner. Otherwise
		/// it creates a temporary value, runs the action on it and disposes it, even if the action
		/// throws.
		/// </summary>
		private void CreateOrReuse<T>(T value, Action<T> action, Func<T> create) where T : IDisposable
		{
			if (value != null)
			{
				action(value);
			}
			else
			{
				using (T temp = create())
				{
					action(temp);
				}
			}
		}

		/// <summary>
		/// Column 0 of each row is cast to string and appended in reader order.
		/// </summary>
		private void ReadStrings(List<string> result, SQLiteDataReader reader)
		{
			while(reader.Read())
			{
				result.Add((string)reader[0]);
			}
		}

		/// <summary>
		/// Returns its argument unchanged. Every caller passes reader or scalar values through it
		/// before comparing with null or storing them.
		/// </summary>
		private static object FilterDBNull(object value)
		{
			return value;
		}


		#region Методы чтения и записи сырых данных таблиц

		/// <summary>
		/// Selects one column of the record whose guid column equals recordGuid and returns the
		/// scalar as is, so a missing record gives whatever ExecuteScalar returns for an empty
		/// result.
		/// </summary>
		public object ReadRawFieldValue(string tableUniqueName, string columnUniqueName, string recordGuid)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectFieldByFieldCommand(tableUniqueName, columnUniqueName, 
													Model.Template.TableScheme.GuidColumnName, recordGuid);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				return FilterDBNull(runner.ExecuteScalar(command));
			}
		}

		/// <summary>
		/// Returns the values of the requested columns for one record, in reader column order. An
		/// empty column list returns at once without a query, and a missing record gives an empty
		/// list.
		/// </summary>
		public List<object> ReadRawFieldValues(string tableUniqueName, List<string> columnsList, string recordGuid)
		{
			List<object> result = new List<object>();
			if(columnsList.Count == 0)
			{
				return result;
			}
			SQLiteCommandData command = SQLiteCommandData.BuildSelectFieldsByFieldCommand(tableUniqueName, columnsList,
					Model.Template.TableScheme.GuidColumnName, recordGuid);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				using(SQLiteDataReader reader = runner.ExecuteReader(command))
				{
					// Only the first matching row is read. Further rows with the same guid are
					// ignored.
					if(reader.Read())
					{
						for (int i = 0; i < reader.FieldCount; i++)
						{
							result.Add(FilterDBNull(reader[i]));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same as the three-argument overload, but limit is passed on to the command builder.
		/// </summary>
		public object ReadRawFieldValue(string tableUniqueName, string columnUniqueName, string recordGuid, int limit)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectFieldByFieldCommand(tableUniqueName, columnUniqueName, Model.Template.TableScheme.GuidColumnName, recordGuid, limit);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				return FilterDBNull(runner.ExecuteScalar(command));
			}
		}

		/// <summary>
		/// Returns one inner list per row of the table, each holding the requested columns in
		/// reader order. An empty column list returns an empty outer list without a query.
		/// </summary>
		public List<List<object>> ReadRawFieldValues(string tableUniqueName, List<string> columnsList)
		{
			List<List<object>> result = new List<List<object>>();
			if(columnsList.Count == 0)
			{
				return result;
			}
			SQLiteCommandData command = SQLiteCommandData.BuildSelectFieldsCommand(tableUniqueName, columnsList);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				using(SQLiteDataReader reader = runner.ExecuteReader(command))
				{
					while(reader.Read())
					{
						List<object> row = new List<object>();
						// The inner list is added before it is filled. That is harmless because it
						// is the same object that is then filled.
						result.Add(row);
						for (int i = 0; i < reader.FieldCount; i++)
						{
							row.Add(FilterDBNull(reader[i]));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The guid column is appended to a copy of the field pairs, so the caller's dictionary is
		/// not changed. Putting the guid column in fieldValues as well would list that column twice
		/// in the insert.
		/// </summary>
		public void AddRawRecord(string tableUniqueName, string recordGuid, Dictionary<string, object> fieldValues, ISQLiteCommandRunner runner)
		{
			List<KeyValuePair<string, object>> pairs = fieldValues.ToList();
			pairs.Add(new KeyValuePair<string, object>(Model.Template.TableScheme.GuidColumnName, recordGuid));
			SQLiteCommandData command = SQLiteCommandData.BuildInsertCommand(tableUniqueName, pairs);
			runner.ExecuteCommand(command);
		}

		/// <summary>
		/// The record guid and field dictionary go to the update builder unchanged, and the update
		/// runs on the caller's runner.
		/// </summary>
		public void UpdateRawRecord(string tableUniqueName, string recordGuid, Dictionary<string, object> fieldValues, ISQLiteCommandRunner runner)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildUpdateCommand(tableUniqueName, recordGuid, fieldValues);
			runner.ExecuteCommand(command);
		}

		/// <summary>
		/// Deletes the record by table and guid on the caller's runner. Unlike DeleteRow, no
		/// exception is mapped or swallowed.
		/// </summary>
		public void DeleteRawRecord(string tableUniqueName, string recordGuid, ISQLiteCommandRunner runner)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildDeleteCommand(tableUniqueName, recordGuid);
			runner.ExecuteCommand(command);
		}

		/// <summary>
		/// Returns one descriptor per row the broken-reference query yields. Each descriptor is
		/// filled from that query's id and fk columns and the names passed in.
		/// </summary>
		public List<BrokenReferenceDescriptor> GetBrokenReferences(string tableUniqueName, string columnUniqueName, string relatedTableUniqueName)
		{
			List<BrokenReferenceDescriptor> result = new List<BrokenReferenceDescriptor>();
			SQLiteCommandData command = SQLiteCommandData.BuildSelectRecordGuidsByBrokenReferencesCommand(tableUniqueName, 
							columnUniqueName, relatedTableUniqueName);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				using(SQLiteDataReader reader = runner.ExecuteReader(command))
				{
					while(reader.Read())
					{
						result.Add(new BrokenReferenceDescriptor()
						{
							RecordGuid = (string)reader["id"],
							ColumnUniqueName = columnUniqueName,
							TableUniqueName = tableUniqueName,
							ReferencedColumnGuid = (string)reader["fk"]
						});
					}
				}
			}
			return result;
		}


		/// <summary>
		/// Runs one query with its own runner per id and keeps only the first delete record's
		/// timestamp. Ids with no delete record are left out, and a duplicate id in brokenLinks
		/// makes Dictionary.Add throw ArgumentException.
		/// </summary>
		public Dictionary<string, long> GetRecordDeleteTimestamp(string relatedTableUniqueName, IEnumerable<string> brokenLinks)
		{
			Dictionary<string, long> result = new Dictionary<string, long>();

			foreach(string id in brokenLinks)
			{
				SQLiteCommandData command = SQLiteCommandData.BuildSelectDeleteJournalRecordsCommand(relatedTableUniqueName, id);

				using(ISQLiteCommandRunner runner = _engine.CreateRunner())
				{
					using(SQLiteDataReader reader = runner.ExecuteReader(command))
					{
						if (reader.Read())
						{
							DatabaseJournalRecord record = ReadJournalRecord(reader);
							result.Add(id, record.TimeStamp);
						}
					}
				}
			}

			return result;
		}

		#endregion

		/// <summary>
		/// All rows are updated in one transaction. On any failure the whole batch is rolled back
		/// and the exception is passed on.
		/// </summary>
		public void UpdateRows(IList<DataRow> rows)
		{
			// An empty list still begins and commits an empty transaction. Each row uses the
			// builder's default modifiedFields.
			using(ISQLiteCommandRunner runner = _engine.CreateRunner())
			{
				try {
					runner.BeginTransaction();
					for(int i = 0; i < rows.Count; i++) {
						runner.ExecuteCommand(SQLiteCommandData.BuildUpdateCommand(rows[i]));
					}
					runner.Commit();
				}
				catch(Exception) {
					runner.Rollback();
					throw;
				}
			}
		}

		#region Журнал шаблонов
		public void AddTemplateJournalRecord(DatabaseTemplateJournalRecord record, ISQLiteCommandRunner runner)
		{
			// The data is written with IsActual 1, the action as its int value and IsExternal as 1
			// or 0. The Element columns use literal names that ReadTemplateJournalRecord reads
			// back.
			SQLiteCommandData command = SQLiteCommandData.BuildInsertCommand(SQLiteCommandData.__tblTemplatesJournal, new List<KeyValuePair<string, object>>
																					{
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnGuid, record.Guid),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnTimestamp, record.TimeStamp),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnTableUniqueName, record.TableUniqueName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnColumnUniqueName, record.ColumnUniqueName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnExpressionUniqueName, record.ExpressionUniqueName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnStoredFilterUniqueName, record.StoredFiterUniqueName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnAction, (int) record.Action),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnIsExternal, record.IsExternal?1:0),
																						new KeyValuePair<string, object>("Element1UniqueName", record.Element1UniqueName),
																						new KeyValuePair<string, object>("Element2UniqueName", record.Element2UniqueName),
																						new KeyValuePair<string, object>("Element3UniqueName", record.Element3UniqueName),
																						new KeyValuePair<string, object>(SQLiteCommandData.__clmnIsActual, 1),
							
																					});

			#region Журнал актуальности для установки

			// These actions retire older matching template journal records through the deletion
			// rule, which is built from the whole record.
			if ((record.Action == DatabaseTemplateAction.TableDeleted)
				|| (record.Action == DatabaseTemplateAction.ColumnDeleted)
				|| (record.Action == DatabaseTemplateAction.ExpressionDeleted)
				|| (record.Action == DatabaseTemplateAction.StoredFilterDeleted)
				|| (record.Action == DatabaseTemplateAction.ReportDeleted)
				|| (record.Action == DatabaseTemplateAction.FilterDeleted)
				|| (record.Action == DatabaseTemplateAction.ColumnCustomProeprtyChanged)
                || (record.Action == DatabaseTemplateAction.Deleted)
                || (record.Action == DatabaseTemplateAction.MainColumnChanged)
                || (record.Action == DatabaseTemplateAction.Deleted)
                )
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeTableJournalRecordsActualtyOnDeletion(record));
			}
			// Written after the deletion rule, which would otherwise retire this record as well.
			runner.ExecuteCommand(command);

			// These actions run the update rule after the new record is in place. A FilterRenamed
			// record qualifies only when it is not external, so an external filter rename skips
			// this rule.
			if ((record.Action == DatabaseTemplateAction.TableRenamed)
                || (record.Action == DatabaseTemplateAction.ColumnRenamed)
				|| (record.Action == DatabaseTemplateAction.ColumnOptionChanged)
				|| (record.Action == DatabaseTemplateAction.ExpressionRenamed)
				|| (record.Action == DatabaseTemplateAction.ExpressionChanged)
				|| (record.Action == DatabaseTemplateAction.StoredFilterRenamed)
				|| (record.Action == DatabaseTemplateAction.StoredFilterChanged)
				|| (record.Action == DatabaseTemplateAction.ReportRenamed)
				|| ((record.Action == DatabaseTemplateAction.FilterRenamed) && !record.IsExternal)
				|| (record.Action == DatabaseTemplateAction.FilterAdded)
				|| (record.Action == DatabaseTemplateAction.FilterNewPosition)
                || (record.Action == DatabaseTemplateAction.ColumnCopied)
                || (record.Action == DatabaseTemplateAction.ElementMoved)
                || (record.Action == DatabaseTemplateAction.EntityChanged)
                )
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeTableJournalRecordsActualityOnUpdate(record));
			}

			// A column deletion also runs a data-journal actuality change for that table and
			// column, in addition to the template rule above.
			if (record.Action == DatabaseTemplateAction.ColumnDeleted)
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeJournalRecordsActualityOnColumnDeletion(record.TableUniqueName, record.ColumnUniqueName));
			}

			// A table deletion likewise changes actuality in the data journal for the whole table.
			if (record.Action == DatabaseTemplateAction.TableDeleted)
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeJournalRecordsActualityOnTableDeletion(record.TableUniqueName));
			}
			// A form change passes the record's timestamp to the actuality builder together with
			// the table name.
			if (record.Action == DatabaseTemplateAction.FormChanged)
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeJournalRecordsActualityOnFormChanged(record.TableUniqueName, record.TimeStamp));
			}

			// For report deletion the report is identified by Element1UniqueName, not by the table
			// name.
			if (record.Action == DatabaseTemplateAction.ReportDeleted)
			{
				runner.ExecuteCommand(SQLiteCommandData.BuildChangeJournalRecordsActualityOnReportDeletion(record.Element1UniqueName));
			}
			#endregion
		}

	    #endregion

		/// <summary>
		/// Sends all requests in one query. Column 0 of each result row is the index of the request
		/// in fields, and column 1 is its prefix bytes. Requests with no result row are left as
		/// they were.
		/// </summary>
		public void RequestFieldStates(List<Model.Data.FieldStateRequest> fields)
		{
			SQLiteCommandData command = SQLiteCommandData.BuildSelectStatesRequest(fields);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner()) {
				using(SQLiteDataReader reader = runner.ExecuteReader(command)) {
					while(reader.Read()) {
						// The long index is narrowed to int. An index outside the list throws
						// ArgumentOutOfRangeException.
						fields[(int)((long)reader[0])].HasValue = true;
						fields[(int)((long)reader[0])].Prefix = (byte[])reader[1];
					}
				}
			}
		}

		/// <summary>
		/// Same timestamp lookup pattern, keyed by table and filter name, with 0 when the scalar is
		/// null.
		/// </summary>
		public long GetLocalFilterTimestamp(string tableUniqueName, string filterUniqueName) {
			SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalFilterTimestampCommand(tableUniqueName, filterUniqueName);
			using(var runner = _engine.CreateRunner()) {
				var ret = runner.ExecuteScalar(command);
				if(FilterDBNull(ret)!=null)
					return (long)ret;
			}
			return 0;
		}

		/// <summary>
		/// Reads the count from the first result row and returns 0 when the query gives no row.
		/// </summary>
		public long GetRowsCount(string uniqueName) {
			SQLiteCommandData command = SQLiteCommandData.BuildSelectTableRowsCount(uniqueName);
			using(ISQLiteCommandRunner runner = _engine.CreateRunner()) {
				using(SQLiteDataReader reader = runner.ExecuteReader(command)) {
					if(reader.Read())
						return (long)reader[0];
				}
			}
			return 0;
		}

        /// <summary>
        /// Same scalar timestamp pattern for the icon update, with 0 when the scalar is null.
        /// </summary>
        public long GetLocalDatabaseIconTimestamp()
        {
            SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalTimeStampUpdateIconCommand();
            using (var runner = _engine.CreateRunner())
            {
                var ret = runner.ExecuteScalar(command);
				if(FilterDBNull(ret) != null)
					return (long)ret;
            }
            return 0;

        }

	    /// <summary>
	    /// Looks up the timestamp for up to three element names, with 0 when the scalar is null.
	    /// </summary>
	    public long GetLocalElementTimestamp(string element1UniqueName, string element2UniqueName, string element3UniqueName)
	    {
	        SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalElementTimeStampCommand(element1UniqueName, element2UniqueName, element3UniqueName);
            using (var runner = _engine.CreateRunner())
            {
                var ret = runner.ExecuteScalar(command);
				if(FilterDBNull(ret) != null)
					return (long)ret;
            }
            return 0;
	    }

	    /// <summary>
	    /// Same as the overload above, but the action is also passed to the builder, narrowing the
	    /// lookup to records of that action.
	    /// </summary>
	    public long GetLocalElementTimestamp(string element1UniqueName, string element2UniqueName, string element3UniqueName, DatabaseTemplateAction action)
	    {
	        SQLiteCommandData command = SQLiteCommandData.BuildSelectLocalElementTimeStampCommand(element1UniqueName, element2UniqueName, element3UniqueName, action);
	        using (var runner = _engine.CreateRunner())
            {
                var ret = runner.ExecuteScalar(command);
				if(FilterDBNull(ret) != null)
					return (long)ret;
            }
			return 0;
	    }
	}
}
