/*
 * Works out the differences between an old and a new register definition as a list of
 * UpdateDescriptor entries, and adds a few operations of the database manager. GetRegisterChanges
 * matches fields and table bindings by UniqueName using Except and Intersect, and calls
 * BindingsEqual for bindings that exist on both sides. RequestFieldStates and GetTableItemCount
 * call EnsureDBIsOpened first and then build a SQLiteTableAdapter over _dataEngine, while
 * RemoveNonExistingDatabases works on _systemEngine. JournalRecordsLoader keeps one runner and its
 * transaction open across many AddRecord calls. LockAccess and UnlockAccess must be called in
 * pairs on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteTo.Core.Logging;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.Template.FormControls;
using GarteTo.DataManager.Model.Template.Registers;
using Calcium;

using GarteTo.Core.Services;
using Table = GarteTo.DataManager.Model.Data.Table;
using System.Security.Cryptography;
using System.Threading;


namespace GarteTo.DataManager.DataLayer
{
    public abstract partial class SQLiteDatabaseManager : DatabaseManager
    {
        /// <summary>
        /// newRegister must be non-null on every path, while a null oldRegister means the register
        /// is new. The descriptors come out in a fixed order: title change, then added group and
        /// aggregation fields, then removed ones, then renamed ones, then added, removed and
        /// changed bindings. Two identical registers give an empty list.
        /// </summary>
        private IEnumerable<UpdateDescriptor> GetRegisterChanges(ISQLiteCommandRunner runner, Register oldRegister, Register newRegister)
        {
            //register not exists
            if (oldRegister == null)
            {
                // A new register yields a single CreateRegister entry, so its fields and bindings
                // get no entries of their own.
                return new List<UpdateDescriptor>
                {
                    new UpdateDescriptor
                    {
                        Action = DatabaseTemplateAction.CreateRegister,
                        Element1UniqueName = newRegister.UniqueName
                    }
                };
            }

            var updates = new List<UpdateDescriptor>();

            //changed register name
            if (oldRegister.Title != newRegister.Title) updates.Add(
                new UpdateDescriptor
                {
                    Action = DatabaseTemplateAction.ChangeRegister,
                    Element1UniqueName = newRegister.UniqueName
                }
            );

            // Fields are matched only by UniqueName. A field whose UniqueName changed shows up as
            // one remove and one add, never as a change. For example, old group names {a,b} and
            // new {b,c} give AddRegisterField c and RemoveRegisterField a, and only b is checked
            // for a rename.
            var newGroupFieldsNames = newRegister.GroupFields.Select(field => field.UniqueName).ToList();
            var newAggregationFieldsNames = newRegister.AggregationFields.Select(field => field.UniqueName).ToList();

            var oldGroupFieldsNames = oldRegister.GroupFields.Select(field => field.UniqueName).ToList();
            var oldAggregationFieldsNames = oldRegister.AggregationFields.Select(field => field.UniqueName).ToList();

            //definition of fields change
            foreach (var newGroupName in newGroupFieldsNames.Except(oldGroupFieldsNames)) updates.Add(
                new UpdateDescriptor
                {
                    Action = DatabaseTemplateAction.AddRegisterField,
                    Element1UniqueName = newRegister.UniqueName,
                    Element2UniqueName = newGroupName
                }
            );

            foreach (var aggrName in newAggregationFieldsNames.Except(oldAggregationFieldsNames)) updates.Add(
                new UpdateDescriptor
                {
                    Action = DatabaseTemplateAction.AddRegisterAggregationField,
                    Element1UniqueName = newRegister.UniqueName,
                    Element2UniqueName = aggrName
                }
            );

            // Element1 holds newRegister.UniqueName for removals too, just as it does for
            // additions.
            foreach (var groupName in oldGroupFieldsNames.Except(newGroupFieldsNames)) updates.Add(
                new UpdateDescriptor
                {
                    Action = DatabaseTemplateAction.RemoveRegisterField,
                    Element1UniqueName = newRegister.UniqueName,
                    Element2UniqueName = groupName
                }
            );

            foreach (var aggrName in oldAggregationFieldsNames.Except(newAggregationFieldsNames)) updates.Add(
                new UpdateDescriptor
                {
                    Action = DatabaseTemplateAction.RemoveRegisterAggregationField,
                    Element1UniqueName = newRegister.UniqueName,
                    Element2UniqueName = aggrName
                }
            );

            // Only Name is compared, so a shared field that differs in any other property produces
            // no descriptor.
            foreach (var groupName in newGroupFieldsNames.Intersect(oldGroupFieldsNames))
            {
                var oldRegisterField = oldRegister.GroupFields.GetByUniqueName(groupName);
                var newRegisterField = newRegister.GroupFields.GetByUniqueName(groupName);
                if (oldRegisterField.Name != newRegisterField.Name) updates.Add(
                    new UpdateDescriptor
                    {
                        Action = DatabaseTemplateAction.ChangeRegisterField,
                        Element1UniqueName = newRegister.UniqueName,
                        Element2UniqueName = groupName
                    }
                );
            }

            foreach (var aggrName in newAggregationFieldsNames.Intersect(oldAggregationFieldsNames))
            {
                var oldRegisterField = oldRegister.AggregationFields.GetByUniqueName(aggrName);
                var newRegisterField = newRegister.AggregationFields.GetByUniqueName(aggrName);
                if (oldRegisterField.Name != newRegisterField.Name) updates.Add(
                    new UpdateDescriptor
                    {
                        Action = DatabaseTemplateAction.ChangeRegisterAggregationField,
                        Element1UniqueName = newRegister.UniqueName,
                        Element2UniqueName = aggrName
                    }
                );
            }

            var newTableBindingsNames = newRegister.TableBindings.Select(tBinding => tBinding.UniqueName).ToList();
            var oldTableBindingsNames = oldRegister.TableBindings.Select(tBinding => tBinding.UniqueName).ToList();

            //definition of binding change
            foreach (var addedBinding in newTableBindingsNames.Except(oldTableBindingsNames)) updates.Add(
                new UpdateDescriptor
                {
                    Action = DatabaseTemplateAction.AddRegisterTableBinding,
                    Element1UniqueName = newRegister.UniqueName,
                    Element2UniqueName = addedBinding
                }
            );

            foreach (var removedBinding in oldTableBindingsNames.Except(newTableBindingsNames)) updates.Add(
                new UpdateDescriptor
                {
                    Action = DatabaseTemplateAction.RemoveRegisterTableBinding,
                    Element1UniqueName = newRegister.UniqueName,
                    Element2UniqueName = removedBinding
                }
            );

            // First always finds a match here, because bindingUniqueName came from both lists. If
            // a UniqueName occurs more than once, only the first binding with that name is
            // compared.
            foreach (var bindingUniqueName in oldTableBindingsNames.Intersect(newTableBindingsNames))
            {
                var newRegisterTable =
                    newRegister.TableBindings.First(binding => binding.UniqueName == bindingUniqueName);
                var oldRegisterTable =
                    oldRegister.TableBindings.First(binding => binding.UniqueName == bindingUniqueName);
                // A shared binding is reported as changed when its kind, its target table or any
                // of its field bindings differ.
                if (newRegisterTable.BindingKind != oldRegisterTable.BindingKind ||
                    newRegisterTable.TableUniqueName != oldRegisterTable.TableUniqueName ||
                    !BindingsEqual(newRegisterTable.Bindings, oldRegisterTable.Bindings))
                    updates.Add(
                        new UpdateDescriptor
                        {
                            Action = DatabaseTemplateAction.ChangeRegisterTableBinding,
                            Element1UniqueName = newRegister.UniqueName,
                            Element2UniqueName = bindingUniqueName
                        }
                    );
            }

            return updates;
        }

        /// <summary>
        /// The comparison goes by position, so the same bindings in a different order count as
        /// different. For example, [x,y] against [y,x] fails at i = 0. Collections of different
        /// sizes are unequal at once, and two empty collections are equal.
        /// </summary>
        private bool BindingsEqual(RegisterTableFieldBindingCollection newTableFieldBindings,
            RegisterTableFieldBindingCollection oldTableFieldBindings)
        {
            if (newTableFieldBindings.Count != oldTableFieldBindings.Count) return false;

            var result = true;
            for (int i = 0; i < newTableFieldBindings.Count; i++)
            {
                result &= newTableFieldBindings[i].ColumnUniqueName == oldTableFieldBindings[i].ColumnUniqueName &&
                       newTableFieldBindings[i].ExpressionUniqueName == oldTableFieldBindings[i].ExpressionUniqueName &&
                       newTableFieldBindings[i].LeaveEmpty == oldTableFieldBindings[i].LeaveEmpty &&
                       newTableFieldBindings[i].RegisterFieldUniqueName ==
                       oldTableFieldBindings[i].RegisterFieldUniqueName &&
                       newTableFieldBindings[i].TableUniqueName == oldTableFieldBindings[i].TableUniqueName;
                // Stops at the first mismatch. Once result is false, the &= could not make it true
                // again anyway.
                if (!result) break;
            }


            return result;
        }

        /// <summary>
        /// The adapter fills in the states inside the given list, so the caller reads the results
        /// from the same FieldStateRequest objects.
        /// </summary>
        public override void RequestFieldStates(List<FieldStateRequest> fields)
        {
            EnsureDBIsOpened();

            var adapter = new SQLiteTableAdapter(_dataEngine);
            adapter.RequestFieldStates(fields);

        }

        /// <summary>
        /// The open check runs first because the adapter counts rows through _dataEngine.
        /// </summary>
        public override long GetTableItemCount(string uniqueName)
        {
            EnsureDBIsOpened();
            var adapter = new SQLiteTableAdapter(_dataEngine);
            return adapter.GetRowsCount(uniqueName);
        }

        /// <summary>
        /// Wraps _dataEngine directly. Unlike the two queries above, it does not call
        /// EnsureDBIsOpened first.
        /// </summary>
        public override ITransaction CreateRawTransaction()
        {
            return new SqliteTransaction(_dataEngine);
        }

        private class TableRecord
        {
            public TableRecord()
            {
                
            }
            
            public string TableUniqueName { get; set; }
            public string RowId { get; set; }
        }

        /// <summary>
        /// Usage order is construct, AddRecord any number of times, Commit, then Dispose. The
        /// loader owns the runner it creates, and Dispose always releases it.
        /// </summary>
        private class JournalRecordsLoader : IJournalRecordsLoader
        {
            private SQLiteDatabaseManager _dbManager;
            private ISQLiteCommandRunner _runner;
            private SQLiteTableAdapter _tableAdapter;
            private bool _committed;
            /// <summary>
            /// The transaction is opened here, so every record added through this loader goes into
            /// one transaction until Commit; Dispose without Commit rolls it back.
            /// </summary>
            public JournalRecordsLoader(SQLiteDatabaseManager dbManager)
            {
                _dbManager = dbManager;
                _tableAdapter = new SQLiteTableAdapter(_dbManager._dataEngine);
                _runner = _dbManager._dataEngine.CreateRunner();
                _runner.BeginTransaction();
            }
            
            public void AddRecord(DatabaseJournalRecord record)
            {
                 // Every record goes through the same _runner, so all of them join the transaction
                 // opened in the constructor.
                 _tableAdapter.AddJournalRecord(record, _runner);
            }
            public void Commit()
            {
                _runner.Commit();
                // The flag is set only after Commit returns. If Commit throws, _committed stays
                // false and Dispose still calls Rollback.
                _committed = true;
            }

            public void Dispose()
            {
                if (!_committed)
                    _runner.Rollback();
                _runner.Dispose();
            }
        }

        /// <summary>
        /// Reads every row of the application base table from the system database and deletes each
        /// row whose stored database path is not present. Rows are collected first and deleted in a
        /// second loop, so dt.Rows is not changed while it is being enumerated.
        /// </summary>
        public override void RemoveNonExistingDatabases()
        {
            var adapter = new SQLiteTableAdapter(_systemEngine);
            var dt = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);
            adapter.Fill(dt);

            var toRemoveRows = new List<DataRow>();

            var fileSystem = Dependency.Resolve<IFileSystemProvider>();
            // The missing-service check runs before any row is deleted, so a failure here leaves
            // the table untouched.
            if (fileSystem == null) throw new InvalidOperationException("Service not found, can't run operation");

            foreach (DataRow row in dt.Rows)
            {
                // The path is taken from clmnDatabaseFolder via ToString and tested with
                // IsFilePresented. Any row whose path tests false is removed.
                string databasePath = row["clmnDatabaseFolder"].ToString();
                if (!fileSystem.IsFilePresented(databasePath))
                    toRemoveRows.Add(row);
            }

            foreach (DataRow row in toRemoveRows)
            {
                adapter.DeleteRow(row);
            }
        }

        public override void LockAccess()
        {
            // Monitor.Enter blocks until locker is free and can be re-entered by the thread that
            // already holds it. Each LockAccess needs a matching UnlockAccess on that same thread,
            // or Monitor.Exit throws SynchronizationLockException.
            Monitor.Enter(locker);
        }

        public override void UnlockAccess()
        {
            Monitor.Exit(locker);
        }

        /// <summary>
        /// The ID is built once from SystemDatabaseName and used by RemoveNonExistingDatabases to
        /// label the table read from the system engine.
        /// </summary>
        private static readonly DatabaseID SystemDatabaseID = new DatabaseID(SystemDatabaseName);
    }
}
