/*
 * Implements the synchronization-side operations of the SQLite database manager: reading applied
 * patches, checking and changing records, reading per-element local timestamps, reading and
 * trimming the journal, and changing the template. Each method runs its work as a lambda passed to
 * AccessDatabaseSafely, which supplies an engine and, in the two-argument form, the database info
 * with its template. Each lambda builds its own SQLiteTableAdapter or SQLiteTableSchemeUpdater
 * over that engine. Record changes run inside the caller's SqliteTransaction, so the row change
 * and its journal entries share one runner. Template changes save the template, then journal them.
 */
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteTo.DataManager.DataLayer
{
    public abstract partial class SQLiteDatabaseManager : DatabaseManager
    {
        /// <summary>
        /// The runner is created and disposed inside the lambda, so the patch list is fully read
        /// before the runner closes.
        /// </summary>
        public override List<string> GetApplyedPatchesList(string databaseUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                using (ISQLiteCommandRunner runner = engine.CreateRunner())
                {
                    return adapter.ReadPatches(runner);
                }
            });
        }

        public override bool CheckRecordExist(string databaseUniqueName, string tableUniqueName, string recordGuid)
        {
            return AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.CheckRecordExists(tableUniqueName, recordGuid);
            });
        }

        /// <summary>
        /// The cast throws InvalidCastException if the caller passes an ITransaction that is not a
        /// SqliteTransaction; the same holds for RemoveRecord and UpdateRecord.
        /// </summary>
        public override void AddRecord(string databaseUniqueName, string tableUniqueName, string recordGuid, Dictionary<string, object> fieldValues, long hystoryTimestamp, ITransaction transaction)
        {
            var sqliteTransaction = (SqliteTransaction)transaction;
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                sqliteTransaction.Execute(runner =>
                {
                    var adapter = new SQLiteTableAdapter(engine);
                    // The row is inserted first and its new-row journal entry is written next,
                    // with the same runner, so both belong to the caller's transaction and stamp
                    // the entry with hystoryTimestamp.
                    adapter.AddRawRecord(tableUniqueName, recordGuid, fieldValues, runner);
                    AddNewRowJournalRecord(dbInfo, tableUniqueName, recordGuid, engine, runner, hystoryTimestamp, true);
                });
            });
        }

        public override void RemoveRecord(string databaseUniqueName, string tableUniqueName, string recordGuid, long timeStamp, ITransaction transaction)
        {
            var sqliteTransaction = (SqliteTransaction)transaction;
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                // The columns that can reference this record are read from the template before the
                // transaction callback runs, and the list is reused both for clearing fields and
                // for the table notification.
                var dependentColumns = GetReferencedColumns(dbInfo.Template, tableUniqueName, recordGuid).ToList();
                sqliteTransaction.Execute(runner =>
                {
                    // Finds the rows in other tables whose referencing fields hold recordGuid;
                    // these fields are cleared below so that no reference points at the deleted
                    // row.
                    List<BrokenReferenceDescriptor> clearedFields = adapter.GetDependentFields(recordGuid, dependentColumns, runner);
                    foreach (var clearedField in clearedFields)
                    {
                        // Each cleared field is journaled before it is cleared, with the flag set
                        // to false, while the deleted row's own journal entry below uses true.
                        AddFieldUpdateJournalRecord(dbInfo, clearedField.TableUniqueName, clearedField.ColumnUniqueName, clearedField.RecordGuid, engine, runner, timeStamp, false);
                    }

                    // Order matters: dependent fields are cleared before the row is deleted, and
                    // the delete is journaled last, after the table notification.
                    adapter.ClearDepemdentFields(clearedFields, runner);
                    adapter.DeleteRawRecord(tableUniqueName, recordGuid, runner);
                    // Distinct reports each table once, so two referencing columns in the same
                    // table raise it once; tables are reported even when no row actually held a
                    // reference.
                    OnTablesModified(dependentColumns.Select(x => x.TableUniqueName).Distinct());
                    AddDeleteRowJournalRecord(dbInfo, tableUniqueName, recordGuid, engine, runner, timeStamp, true);
                });
            });
        }

        public override void UpdateRecord(string databaseUniqueName, string tableUniqueName, string recordGuid, Dictionary<string, object> fieldValues, long timeStamp, ITransaction transaction)
        {
            var sqliteTransaction = (SqliteTransaction)transaction;
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                sqliteTransaction.Execute(runner =>
                {
                    // The row is updated once with all values, then one field-update journal entry
                    // is added per key in fieldValues; an empty dictionary writes no journal
                    // entries.
                    adapter.UpdateRawRecord(tableUniqueName, recordGuid, fieldValues, runner);
                    foreach (KeyValuePair<string, object> fieldValue in fieldValues)
                    {
                        AddFieldUpdateJournalRecord(dbInfo, tableUniqueName, fieldValue.Key, recordGuid, engine, runner, timeStamp, true);
                    }
                });
            });
        }

        public override bool IsRecordDeleted(string databaseUniqueName, string tableUniqueName, string recordGuid)
        {
            // Answers from the adapter whether a deleted-row record exists for this guid, i.e.
            // whether the row was removed rather than never present.
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).GetHasRowDeletedRecord(engine, tableUniqueName, recordGuid));
        }

        /// <summary>
        /// Like the timestamp getters that follow, this only forwards to the matching adapter
        /// query, narrowing by table, column and record.
        /// </summary>
        public override long GetLocalFieldTimestamp(string databaseUniqueName, string tableUniqueName, string recordGuid, string columnUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetLocalFieldTimestamp(tableUniqueName, columnUniqueName, recordGuid);
            });
        }
        public override long GetLocalExpressionTimestamp(string databaseUniqueName, string tableUniqueName, string expressionUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetLocalExpressionTimestamp(tableUniqueName, expressionUniqueName);
            });
        }

        public override long GetLocalColumnTimestamp(string databaseUniqueName, string tableUniqueName, string columnUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetLocalColumnTimestamp(tableUniqueName, columnUniqueName);
            });
        }

        public override long GetLocalTableTimestamp(string databaseUniqueName, string tableUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetLocalTableTimestamp(tableUniqueName);
            });
        }

        public override long GetLocalFormTimestamp(string databaseUniqueName, string schemeUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetLocalFormTimestamp(schemeUniqueName);
            });
        }

        public override long GetLocalDatabaseIconTimestamp(string databaseUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetLocalDatabaseIconTimestamp();
            });
        }

        /// <summary>
        /// The three element names are passed through unchanged; the overload below also narrows
        /// the lookup by a template action.
        /// </summary>
        public override long GetLocalTimestamp(string databaseUniqueName, string element1UniqueName, string element2UniqueName, string element3UniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).GetLocalElementTimestamp(element1UniqueName, element2UniqueName, element3UniqueName));
        }

        public override long GetLocalTimestamp(string databaseUniqueName, string element1UniqueName, string element2UniqueName, string element3UniqueName, DatabaseTemplateAction action)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).GetLocalElementTimestamp(element1UniqueName, element2UniqueName, element3UniqueName, action));
        }

        /// <summary>
        /// Broken references are enriched with the time their target row was deleted. For example,
        /// references to guids g1, g1 and g2 lead to one timestamp lookup for {g1, g2}, and each
        /// reference whose guid is found gets that TimeStamp; the others keep the value the adapter
        /// gave them.
        /// </summary>
        public override List<BrokenReferenceDescriptor> GetBrokenReferencesGuids(string databaseUniqueName, string tableUniqueName, string columnUniqueName, string relatedTableUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                var brokenReferences = adapter.GetBrokenReferences(tableUniqueName, columnUniqueName, relatedTableUniqueName);
                // Distinct keeps the timestamp query to one entry per referenced guid even when
                // many rows point at the same deleted record.
                var uniqueReferencesColumns = brokenReferences.Select(x => x.ReferencedColumnGuid).Distinct();
                var deleteTimestamps = adapter.GetRecordDeleteTimestamp(relatedTableUniqueName, uniqueReferencesColumns);
                foreach (var brokenReference in brokenReferences)
                {
                    long timestamp;
                    if (deleteTimestamps.TryGetValue(brokenReference.ReferencedColumnGuid, out timestamp))
                    {
                        brokenReference.TimeStamp = timestamp;
                    }
                }
                return brokenReferences;
            });
        }

        /// <summary>
        /// The manager's locker is passed on so the iterator can guard its reads after
        /// AccessDatabaseSafely returns.
        /// </summary>
        public override DataManager.Model.Data.IIterator<DatabaseJournalRecord> GetJournalIterator(string uniqueDatabaseName)
        {
            return AccessDatabaseSafely(uniqueDatabaseName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetJournalIterator(engine, locker);
            });
        }

        /// <summary>
        /// The count comes straight from the adapter's journal query for this database.
        /// </summary>
        public override long GetJournalRecordsCount(string databaseUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetJournalRecordsCount(engine);
            });
        }

        /// <summary>
        /// Which journal records count as inactive is decided by the adapter; this method only runs
        /// that deletion for the given database.
        /// </summary>
        public override void DeleteInactiveJournalRecords(string databaseUniqueName)
        {
            AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                adapter.DeleteInactiveJournalRecords(engine);
            });
        }

        public override void ClearCache()
        {

        }

        public override void ClearCacheFor(string tableUniqueName, string parentRowId)
        {

        }

        /// <summary>
        /// Scheme changes are applied in list order with a single runner, and the runner is
        /// disposed before the modified template is saved, so the template is stored only after
        /// every change in the list succeeded.
        /// </summary>
        public override void ApplyChanges(string databaseUniqueName, List<TableSchemeChanges> changes, Model.Template.Template modifiedTemplate)
        {
            AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var updater = new SQLiteTableSchemeUpdater(engine);
                using (ISQLiteCommandRunner runner = engine.CreateRunner())
                {
                    changes.ForEach(x => updater.UpdateSchema(x, runner));
                }
                UpdateTemplate(databaseUniqueName, modifiedTemplate);
            }, true);
        }

        /// <summary>
        /// Opens a fresh runner for one journal write; no transaction is begun here.
        /// </summary>
        public override void AddTemplateJournalRecord(string databaseUniqueName, DatabaseTemplateJournalRecord databaseTemplateJournalRecord)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    AddTemplateJournalRecord(databaseTemplateJournalRecord, dbInfo, engine, runner);
                }
            });
        }

        public override long GetLocalFilterTimestamp(string databaseUniqueName, string tableUniqueName, string filterUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                return adapter.GetLocalFilterTimestamp(tableUniqueName, filterUniqueName);
            });
        }


        public override void ChangeTableIcon(string databaseUniqueName, string uniqueTableName, byte[] iconBytes)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                // The icon is set on the template held in dbInfo, which is then saved; the journal
                // entry is written afterwards, so a failing journal write leaves the new icon
                // already saved.
                var template = dbInfo.Template;
                template.Schemes[uniqueTableName].ImageHolder = new CustomImageHolder() { Image = iconBytes };
                UpdateTemplate(databaseUniqueName, template);
                using (var runner = engine.CreateRunner())
                {
                    AddTemplateJournalRecord(new DatabaseTemplateJournalRecord() { TableUniqueName = uniqueTableName, Action = DatabaseTemplateAction.EditTableIcon }, dbInfo, engine, runner);
                }
            }, true);
        }

        public override void ChangeDatabaseIcon(string databaseUniqueName, byte[] icon)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                // Same order as ChangeTableIcon: the in-memory template is changed and saved, then
                // a database-icon journal entry is added with its own runner.
                dbInfo.Template.ImageHolder = new CustomImageHolder() { Image = icon };
                UpdateTemplate(databaseUniqueName, dbInfo.Template);
                using (var runner = engine.CreateRunner())
                {
                    AddDatabaseIconChangedJournalRecord(dbInfo, engine, runner);
                }
            }, true);
        }

        public override TableScheme GetTableScheme(string databaseUniqueName, string tableUniqueName)
        {
            // Only reads the scheme from the database info's template, without opening a runner.
            return AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                return GetSchemeByName(dbInfo, tableUniqueName);
            }, false, true);
        }

        public override void UpdateTableScheme(string databaseUniqueName, TableScheme newScheme)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    // An explicit transaction spans the table change and the template save; if
                    // anything throws before Commit, the transaction is not committed.
                    runner.BeginTransaction();
                    var updater = new SQLiteTableSchemeUpdater(engine);
                    // The old scheme is looked up through the scheme hierarchy, so a nested table
                    // is found as well as a top-level one.
                    var oldScheme = dbInfo.Template.Schemes.GetIfContainsInHierarchy(newScheme.UniqueName);
                    UpdateTable(dbInfo, updater, engine, runner, oldScheme, newScheme, true);
                    // The default view is refreshed and properties are synced with the old scheme
                    // before the template is written, so the stored template holds the synced
                    // scheme.
                    newScheme.TableViews.Default.Update(newScheme);
                    TableScheme.SyncProperties(newScheme, oldScheme);
                    UpdateTemplate(dbInfo.Template, engine, runner);
                    runner.Commit();
                }
            }, true);
        }


        public override void UpdateRegister(string databaseUniqueName, Register newRegister)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    runner.BeginTransaction();
                    // Registers are matched by UniqueName; when none matches, currentRegister is
                    // null and the new register is simply added.
                    var currentRegister = dbInfo.Template.Registers.FirstOrDefault(reg => newRegister.UniqueName == reg.UniqueName);
                    // Changes are computed before the template is modified, because they compare
                    // the current register with the new one.
                    var changes = GetRegisterChanges(runner, currentRegister, newRegister);

                    if (currentRegister != null)
                    {
                        dbInfo.Template.Registers.Remove(currentRegister);
                    }

                    dbInfo.Template.Registers.Add(newRegister);
                    UpdateTemplate(dbInfo.Template, engine, runner);

                    // Each change gets its own template journal entry, written with the same
                    // runner, so all entries commit together with the template save.
                    foreach (var d in changes)
                    {
                        AddTemplateJournalRecord(d, dbInfo, engine, runner);
                    }
                    runner.Commit();
                }
            }, true);
        }
    }
}
