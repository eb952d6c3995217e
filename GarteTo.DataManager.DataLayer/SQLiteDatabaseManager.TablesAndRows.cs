/*
 * Reads and writes table rows and template metadata for SQLite-backed databases. Tables are loaded
 * through SQLiteTableAdapter, and row inserts, updates and deletes run through an engine's command
 * runner, usually inside a transaction, with each change optionally written as a journal record by
 * the AddXxxJournalRecord helpers. Loads are serialized by _getTableLock, and the shared
 * _gettingTables set rejects a nested load of a table name already being loaded. Some members act
 * on a database named by the caller through AccessDatabaseSafely; others act on _currentDatabase
 * and _dataEngine and check that a database is open. The list of known databases lives behind
 * _systemEngine, while the template row is read and written through the data database's engine.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model;

namespace GarteTo.DataManager.DataLayer
{
    public abstract partial class SQLiteDatabaseManager : DatabaseManager
    {
        /// <summary>
        /// Writes one AddSimpleDropdown record for each new list and then one RemoveSimpleDropdown
        /// record for each removed list. The table name goes in Element1UniqueName and the list
        /// name in Element2UniqueName. Every record is written with the caller's engine and runner,
        /// so it lands wherever that runner writes. Empty sequences write nothing.
        /// </summary>
        private void WriteChangesToJournal(DataBase database, string tableUniqueName, IEnumerable<SimpleDropdownValueItemsDescriptor> newLists,
            IEnumerable<SimpleDropdownValueItemsDescriptor> removedLists, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            foreach (var list in newLists)
            {
                var record = new DatabaseTemplateJournalRecord()
                {
                    Action = DatabaseTemplateAction.AddSimpleDropdown,
                    Element1UniqueName = tableUniqueName,
                    Element2UniqueName = list.UniqueName
                };
                AddTemplateJournalRecord(record, database, engine, runner);
            }

            foreach (var list in removedLists)
            {
                var record = new DatabaseTemplateJournalRecord()
                {
                    Action = DatabaseTemplateAction.RemoveSimpleDropdown,
                    Element1UniqueName = tableUniqueName,
                    Element2UniqueName = list.UniqueName
                };
                AddTemplateJournalRecord(record, database, engine, runner);
            }
        }

        /// <summary>
        /// Journals expression changes in three passes: added, then removed, then modified. These
        /// records use TableUniqueName and ExpressionUniqueName rather than the Element1 and
        /// Element2 fields used for dropdowns. An expression that appears in two sequences gets one
        /// record per sequence.
        /// </summary>
        private void WriteChangesToJournal(DataBase database, string tableUniqueName, IEnumerable<CalculableExpression> newExpressions,
            IEnumerable<CalculableExpression> removedExpressions, IEnumerable<CalculableExpression> modifiedExpressions, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            foreach (var expression in newExpressions)
            {
                var record = new DatabaseTemplateJournalRecord()
                {
                    Action = DatabaseTemplateAction.AddCalculableExpression,
                    TableUniqueName = tableUniqueName,
                    ExpressionUniqueName = expression.UniqueName

                };

                AddTemplateJournalRecord(record, database, engine, runner);
            }


            foreach (var expression in removedExpressions)
            {
                var record = new DatabaseTemplateJournalRecord()
                {
                    Action = DatabaseTemplateAction.RemoveCalculableExpression,
                    TableUniqueName = tableUniqueName,
                    ExpressionUniqueName = expression.UniqueName
                };

                AddTemplateJournalRecord(record, database, engine, runner);
            }

            foreach (var expression in modifiedExpressions)
            {
                var record = new DatabaseTemplateJournalRecord()
                {
                    Action = DatabaseTemplateAction.ModifyCalculableExpression,
                    TableUniqueName = tableUniqueName,
                    ExpressionUniqueName = expression.UniqueName
                };
                AddTemplateJournalRecord(record, database, engine, runner);
            }
        }

        /// <summary>
        /// Both column passes key their records by changes.Scheme.UniqueName. All added columns are
        /// journaled before any removed ones.
        /// </summary>
        private void WriteChangesToJournal(TableSchemeChanges changes, DataBase database, SQLiteEngine engine,
            ISQLiteCommandRunner runner)
        {
            foreach (Column column in changes.AddedColumns)
            {
                AddNewColumnJournalRecord(database, changes.Scheme.UniqueName, column.UniqueName, engine, runner);
            }
            foreach (Column column in changes.RemovedColumns)
            {
                AddRemoveColumnJournalRecord(database, changes.Scheme.UniqueName, column.UniqueName, engine, runner);
            }
        }

        /// <summary>
        /// Editing forms cannot be stored by this manager, so every call throws.
        /// </summary>
        public override void UpdateEditForm(string uniqueTableName, EditForm editForm)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses fillRelations true, so public callers always get relation columns filled.
        /// </summary>
        public override Table GetTable(string tableUniqueName, string parentRowId)
        {
            return GetTable(tableUniqueName, parentRowId, true);
        }

        /// <summary>
        /// Loads every row of a table from a named database, rather than the current one, with no
        /// parent row id. Unlike GetTable, it neither fills relation columns nor refreshes dropdown
        /// texts.
        /// </summary>
        public override Table GetFullTable(string databaseUniqueName, string tableUniqueName)
        {
            lock (_getTableLock)
            {
                // C# lock is re-entrant on the same thread. If loading a table leads back into
                // loading the same name on that thread, the name is already in the set and the
                // call throws instead of recursing. The set is shared with GetTable, so nesting
                // either method on the same name also throws.
                if (_gettingTables.Contains(tableUniqueName))
                    throw new InvalidOperationException("Cyclic references are not allowed");

                _gettingTables.Add(tableUniqueName);

                try
                {
                    // The scheme lookup and the fill run inside AccessDatabaseSafely with the
                    // engine and database info it supplies.
                    return AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
                    {
                        // An empty template is checked first, so a database with no tables fails
                        // with InvalidOperationException before the name is looked up.
                        EnsureDBIsNotEmpty(dbInfo.Template);

                        TableScheme scheme;
                        if (!string.IsNullOrEmpty(tableUniqueName))
                        {
                            scheme = GetSchemeByName(dbInfo, tableUniqueName);
                        }
                        else
                        {
                            throw new ArgumentException("Can't be null", nameof(tableUniqueName));
                        }
                        
                        // A null parent row id is passed, so the adapter is not given a parent row
                        // to match.
                        var table = new Table(new DatabaseID(databaseUniqueName), scheme, null);
                        var tableAdapter = new SQLiteTableAdapter(engine);
                        tableAdapter.Fill(table);
                        return table;
                    }, false, true);
                }
                finally
                {
                    // The name is removed in finally, so a failed load does not block later loads
                    // of the same table.
                    _gettingTables.Remove(tableUniqueName);
                }
            }
        }


        /// <summary>
        /// Loads a table of the current database, optionally limited by parentRowId. It uses the
        /// same cycle guard as GetFullTable.
        /// </summary>
        protected virtual Table GetTable(string tableUniqueName, string parentRowId, bool fillRelations)
        {
            lock (_getTableLock)
            {
                if (_gettingTables.Contains(tableUniqueName))
                    throw new InvalidOperationException("Cyclic references are not allowed");

                _gettingTables.Add(tableUniqueName);

                try
                {
                    // Must run before EnsureDBIsNotEmpty, which dereferences _currentDatabase.
                    EnsureDBIsOpened();
                    EnsureDBIsNotEmpty();

                    TableScheme scheme;
                    if (!string.IsNullOrEmpty(tableUniqueName))
                    {
                        scheme = GetSchemeByName(tableUniqueName);
                    }
                    else
                    {
                        throw new ArgumentException("Can't be null", nameof(tableUniqueName));
                    }
                    var table = new Table(_currentDatabase.ID, scheme, parentRowId);
                    var tableAdapter = new SQLiteTableAdapter(_dataEngine);
                    tableAdapter.Fill(table);
                    // Relation filling is optional, but dropdown texts are refreshed on every
                    // load.
                    if (fillRelations)
                        FillRelationControls(table);
                    UpdateSimpleDropDowns(table);
                    return table;
                }
                finally
                {
                    _gettingTables.Remove(tableUniqueName);
                }
            }
        }

        /// <summary>
        /// Replaces the stored display text of simple-dropdown values with the current text from
        /// the scheme's dropdown descriptor. For example, if a row's decoded value has Id 3 and the
        /// descriptor item with ItemId 3 now holds Value "Red", the value's Value is set to "Red"
        /// and re-encoded into the row. Rows whose id matches no item keep their stored value.
        /// </summary>
        private void UpdateSimpleDropDowns(Table table)
        {
            foreach (var column in table.Scheme.Columns.Where(x => x.MetaType is SimpleDropdownListMetaType))
            {
                var metaType = column.MetaType as SimpleDropdownListMetaType;
                SimpleDropdownValueItemsDescriptor descriptor;
                // Columns whose DropdownUniqueId is not in the scheme's DropdownCollection are
                // skipped entirely.
                if (table.Scheme.DropdownCollection.TryGetValue(metaType.DropdownUniqueId, out descriptor))
                {
                    foreach (var row in table.Rows)
                    {
                        var value = row[column.UniqueName];
                        var simpleDropDownValue = metaType.GetSimpleDropdownListValue(value);
                        var dropDownValue = descriptor?.DropdownValues?.FirstOrDefault(x => x.ItemId == simpleDropDownValue.Id);


                        if (dropDownValue != null)
                        {
                            simpleDropDownValue.Value = dropDownValue.Value;
                            row[column.UniqueName] = metaType.SetSimpleDropdownListValue(simpleDropDownValue);
                        }
                    }
                }
            }
        }

        private void FillRelationControls(Table table)
        {
            // Passes every column and every row, so UpdateRelations refreshes all relation columns
            // of the loaded table.
            UpdateRelations(table.Columns, table.Rows);
        }

        /// <summary>
        /// The insert and the optional journal record share one runner transaction, and Commit is
        /// reached only if both succeed. The timestamp is passed to InsertRow as given.
        /// </summary>
        public override void AddDataRow(string databaseUniqueName, DataRow data, bool addJournalRecord, long timestamp)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
                {
                    var tableAdapter = new SQLiteTableAdapter(engine);
                    using (var runner = engine.CreateRunner())
                    {
                        runner.BeginTransaction();
                        tableAdapter.InsertRow(data, runner, timestamp);
                        if (addJournalRecord)
                        {
                            AddNewRowJournalRecord(dbInfo, data.Scheme.UniqueName, data.ID.UniqueName, engine, runner);
                        }
                        runner.Commit();
                    }
                }, false);
        }

        /// <summary>
        /// Targets the current database with timestamp 0.
        /// </summary>
        public override void AddDataRow(DataRow data, bool addJournalRecord)
        {
            AddDataRow(this.CurrentDatabase.ID.UniqueName, data, addJournalRecord, 0);
        }

        /// <summary>
        /// Deletes a row of the current database in a single transaction. Rows in child tables are
        /// collected and deleted first, each with its own delete record. Fields in other tables
        /// that reference the row are then journaled and cleared. Finally the row itself is deleted
        /// and journaled, and Commit comes last.
        /// </summary>
        public override void RemoveDataRow(DataRow data)
        {
            EnsureDBIsOpened();

            var engine = _dataEngine;
            var database = CurrentDatabase;

            using (var runner = engine.CreateRunner())
            {
                runner.BeginTransaction();

                var tableAdapter = new SQLiteTableAdapter(engine);
                // Materialized with ToList because the list is used twice: to find dependent
                // fields and to name the modified tables.
                var referencedColumns = GetReferencedColumns(database.Template, data.Table.Scheme.UniqueName, data.ID.UniqueName).ToList();
                // Dependent fields are looked up before any child row is deleted, so only
                // references to this row id are found.
                var descriptors = tableAdapter.GetDependentFields(data.ID.UniqueName, referencedColumns, runner);
                var childRows = new List<TableRecord>();
                // The list is in post-order, so grandchildren come before their parents and are
                // deleted first.
                CollectChildRecords(runner, tableAdapter, data.Scheme, data.ID.UniqueName, childRows);

                foreach (var childRow in childRows)
                {
                    AddDeleteRowJournalRecord(database, childRow.TableUniqueName, childRow.RowId, engine, runner);
                    tableAdapter.DeleteRawRecord(childRow.TableUniqueName, childRow.RowId, runner);
                }

                foreach (var descriptor in descriptors)
                {
                    AddFieldUpdateJournalRecord(database, descriptor.TableUniqueName, descriptor.ColumnUniqueName,
                        descriptor.RecordGuid, engine, runner);
                }
                // Cleared only after every descriptor has been journaled, so each update record is
                // written before its field changes.
                tableAdapter.ClearDepemdentFields(descriptors, runner);

                tableAdapter.DeleteRow(data, runner);

                // Hook callers are notified with the distinct names of referencing tables before
                // the transaction commits.
                OnTablesModified(referencedColumns.Select(x => x.TableUniqueName).Distinct());

                AddDeleteRowJournalRecord(database, data.Scheme.UniqueName, data.ID.UniqueName, engine, runner);
                runner.Commit();
            }
        }

        /// <summary>
        /// Walks the child schemes recursively, finding rows whose TableScheme.ParentIdColumnName
        /// equals rowId. Each child is recursed into before it is added, so for parent P with child
        /// C and grandchild G the list becomes [G, C]. A null result from GetChildSchemes means
        /// there are no children.
        /// </summary>
        private void CollectChildRecords(ISQLiteCommandRunner runner, SQLiteTableAdapter tableAdapter, TableScheme tableScheme, string rowId, List<TableRecord> childRows)
        {
            var childSchemes = tableScheme.GetChildSchemes();
            if (childSchemes != null)
                foreach (var scheme in childSchemes)
                {
                    var referencedColumns = new List<TableColumnPair>{
                                            new TableColumnPair()
                                            {
                                                TableUniqueName = scheme.UniqueName,
                                                ColumnUniqueName = TableScheme.ParentIdColumnName
                                            }
                                        };
                    var descriptors = tableAdapter.GetDependentFields(rowId, referencedColumns, runner);

                    foreach (var descriptor in descriptors)
                    {
                        CollectChildRecords(runner, tableAdapter, scheme, descriptor.RecordGuid, childRows);
                        childRows.Add(new TableRecord { TableUniqueName = scheme.UniqueName, RowId = descriptor.RecordGuid });
                    }
                }
        }

        /// <summary>
        /// Empty by default; derived managers override it to react when RemoveDataRow touches other
        /// tables.
        /// </summary>
        protected virtual void OnTablesModified(IEnumerable<string> tables)
        {
        }

        /// <summary>
        /// Journals every modified field whose meta type is storable, then writes all modified
        /// fields with one UpdateRow call and commits. Relation columns among the modified fields
        /// are refreshed afterwards, for this row only, outside the transaction.
        /// </summary>
        public override void UpdateDataRow(DataRow data, IEnumerable<string> modifiedFields)
        {
            var database = CurrentDatabase;
            var engine = _dataEngine;

            EnsureDBIsOpened();

            var relationColumns = new List<Column>();

            using (var runner = engine.CreateRunner())
            {
                runner.BeginTransaction();
                foreach (var fieldName in modifiedFields)
                {
                    var column = data.Scheme.Columns[fieldName];
                    // Fields that are not storable get no journal record but are still passed to
                    // UpdateRow.
                    if (column.MetaType.RepresentsStorableMetaValue)
                    {
                        AddFieldUpdateJournalRecord(database, data.Scheme.UniqueName, fieldName, data.ID.UniqueName, engine, runner);
                    }
                    if (column.MetaType is RelationMetaType)
                    {
                        relationColumns.Add(column);
                    }
                }

                var tableAdapter = new SQLiteTableAdapter(engine);
                tableAdapter.UpdateRow(data, runner, modifiedFields);
                runner.Commit();
            }

            UpdateRelations(relationColumns, new[] { data });
        }

        public override T ReadFieldValue<T>(IDataRow row, string columnUniqueName)
        {
            // Reads from the current database by forwarding its unique name.
            return ReadFieldValue<T>(this.CurrentDatabase.ID.UniqueName, row, columnUniqueName);
        }

        public override T ReadFieldValue<T>(string databaseUniqueName, IDataRow row, string columnUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
                {
                    var scheme = GetScheme(dbInfo.Template, row.TableId);
                    var column = scheme.Columns[columnUniqueName];
                    // A column that exists but whose meta type is not storable is reported to the
                    // caller as not found.
                    if (!column.MetaType.RepresentsStorableMetaValue)
                    {
                        throw new ArgumentException("Column is not found.", nameof(columnUniqueName));
                    }
                    var tableAdapter = new SQLiteTableAdapter(engine);
                    return tableAdapter.ReadFieldValue<T>(row, columnUniqueName);
                }, false, true);
        }

        /// <summary>
        /// The write and the optional journal record use the same runner. The record is keyed by
        /// the row's TableId and the row id.
        /// </summary>
        public override void WriteFieldValue(string databaseUniqueName, IDataRow row, string columnUniqueName, object data, bool addJournalRecord)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
                {
                    using (var runner = engine.CreateRunner())
                    {
                        var tableAdapter = new SQLiteTableAdapter(engine);
                        tableAdapter.WriteFieldValue(row.ID, columnUniqueName, data, runner);
                        if (addJournalRecord)
                        {
                            AddFieldUpdateJournalRecord(dbInfo, row.TableId, columnUniqueName, row.ID.UniqueName, engine, runner);
                        }
                    }
                }, false);
        }

        /// <summary>
        /// Guards the members that work on _currentDatabase rather than on a named database.
        /// </summary>
        private void EnsureDBIsOpened()
        {
            if (_currentDatabase == null)
                throw new InvalidOperationException("Database is not opened");
        }

        private void EnsureDBIsNotEmpty(GarteTo.DataManager.Model.Template.Template template)
        {
            // A template with zero schemes counts as an empty database.
            if (template.Schemes.Count == 0)
                throw new InvalidOperationException("No tables in database");
        }

        private void EnsureDBIsNotEmpty()
        {
            EnsureDBIsNotEmpty(_currentDatabase.Template);
        }

        /// <summary>
        /// Turns a null result from the template lookup into an ArgumentException that names the
        /// table.
        /// </summary>
        private TableScheme GetSchemeByName(DataBase database, string tableUniqueName)
        {
            TableScheme scheme = database.Template.GetSchemeByName(tableUniqueName);
            if (scheme == null)
            {
                throw new ArgumentException(string.Format("Table '{0}' not found", tableUniqueName));
            }
            else
            {
                return scheme;
            }
        }
        [Obsolete]
        private TableScheme GetSchemeByName(string tableUniqueName)
        {
            // Resolves the name against _currentDatabase.
            return GetSchemeByName(_currentDatabase, tableUniqueName);
        }

        /// <summary>
        /// Rewrites the current database's entry in the system list with its caption, path and
        /// unique name, then saves its template. The existing row is located by
        /// clmnDatabaseUniqueName, so the unique name is the key, and caption and folder are the
        /// values that change.
        /// </summary>
        private void UpdateDatabaseParameters()
        {
            var availableDatabasesTable = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);
            var row = availableDatabasesTable.NewRow();
            row["clmnDatabaseName"] = row.Columns["clmnDatabaseName"].MetaType.LoadFromElementaryType(this.CurrentDatabase.Caption);
            row["clmnDatabaseFolder"] = row.Columns["clmnDatabaseFolder"].MetaType.LoadFromElementaryType(_currentDatabase.DatabasePath);
            row["clmnDatabaseUniqueName"] = row.Columns["clmnDatabaseUniqueName"].MetaType.LoadFromElementaryType(this.CurrentDatabase.UniqueName);

            var availableDatabasesTableAdapter = new SQLiteTableAdapter(_systemEngine);
            row.RowId = availableDatabasesTableAdapter.GetIdByColumnValue("clmnDatabaseUniqueName", row["clmnDatabaseUniqueName"],
                SystemTablesInfo.ApplicationBaseTableScheme);
            // The cast selects the UpdateRow overload that takes a field list.
            availableDatabasesTableAdapter.UpdateRow(row, (IEnumerable<string>)null);
            UpdateTemplate();
        }

        /// <summary>
        /// FixRegisters runs on the template before it is serialized to a blob. The template table
        /// must hold exactly one row, and that row's clmnTemplate value is replaced.
        /// </summary>
        private void UpdateTemplate(string databaseUniqueName, GarteTo.DataManager.Model.Template.Template template)
        {
            template.FixRegisters();
            AccessDatabaseSafely(databaseUniqueName, engine =>
                {
                    var templateTable = new Table(SystemDatabaseID, SystemTablesInfo.TemplateForCurrentDBTableScheme, null);
                    var tableAdapter = new SQLiteTableAdapter(engine);
                    using (var runner = engine.CreateRunner())
                    {
                        tableAdapter.Fill(templateTable, runner);
                        // Zero or several rows means the database was not set up through
                        // InsertDatabaseParameters, which creates exactly one row.
                        if (templateTable.Rows.Count != 1)
                            throw new InvalidOperationException("Data base is not properly initialized");
                        var row = templateTable.Rows[0];
                        row["clmnTemplate"] = row.Columns["clmnTemplate"].MetaType.LoadFromElementaryType(template.SaveToBlob());
                        tableAdapter.UpdateRow(row, runner);
                    }
                }, true);
        }

        private void UpdateTemplate()
        {
            // Saves the current database's own template under its unique name.
            UpdateTemplate(CurrentDatabase.UniqueName, CurrentDatabase.Template);
        }

        /// <summary>
        /// Same update as the named overload, but it uses the caller's engine and runner, so the
        /// write joins whatever the caller has open. The fill here is called without the runner.
        /// </summary>
        private void UpdateTemplate(GarteTo.DataManager.Model.Template.Template template, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            template.FixRegisters();
            var templateTable = new Table(SystemDatabaseID, SystemTablesInfo.TemplateForCurrentDBTableScheme, null);
            var tableAdapter = new SQLiteTableAdapter(engine);
            tableAdapter.Fill(templateTable);
            if (templateTable.Rows.Count != 1)
                throw new InvalidOperationException("Data base is not properly initialized");
            var row = templateTable.Rows[0];
            row["clmnTemplate"] = row.Columns["clmnTemplate"].MetaType.LoadFromElementaryType(template.SaveToBlob());
            tableAdapter.UpdateRow(row, runner);
        }

        /// <summary>
        /// Registers a database in the system list with its name, unique name and folder, through
        /// _systemEngine.
        /// </summary>
        private void InsertDBInfoIntoSystemTable(string dbPath, string databaseName, string uniqueName)
        {
            var availableDatabasesTable = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);
            var row = availableDatabasesTable.NewRow();
            row["clmnDatabaseName"] = row.Columns["clmnDatabaseName"].MetaType.LoadFromElementaryType(databaseName);
            row["clmnDatabaseUniqueName"] = row.Columns["clmnDatabaseUniqueName"].MetaType.LoadFromElementaryType(uniqueName);
            row["clmnDatabaseFolder"] = row.Columns["clmnDatabaseFolder"].MetaType.LoadFromElementaryType(dbPath);

            var availableDatabasesTableAdapter = new SQLiteTableAdapter(_systemEngine);
            availableDatabasesTableAdapter.InsertRow(row);
        }

        /// <summary>
        /// Registers the database in the system list, then inserts the single template row that
        /// UpdateTemplate later expects. The template row is written through _dataEngine, so it
        /// goes to whichever database that engine currently serves.
        /// </summary>
        private void InsertDatabaseParameters(string folder, string databaseName, string uniqueName, GarteTo.DataManager.Model.Template.Template template)
        {
            InsertDBInfoIntoSystemTable(folder, databaseName, uniqueName);
            
            var templateTable = new Table(SystemDatabaseID, SystemTablesInfo.TemplateForCurrentDBTableScheme, null);
            var row = templateTable.NewRow();
            row["clmnTemplate"] = row.Columns["clmnTemplate"].MetaType.LoadFromElementaryType(template.SaveToBlob());

            var templateTableAdapter = new SQLiteTableAdapter(_dataEngine);
            templateTableAdapter.InsertRow(row);
        }

        /// <summary>
        /// Finds the system-list row id by unique name and deletes that row. Only the unique name
        /// column is filled in, because it is the only value needed to locate the row.
        /// </summary>
        private void DeleteDatabaseRecord(string databaseUniqueName)
        {
            var availableDatabasesTable = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);
            var row = availableDatabasesTable.NewRow();
            row["clmnDatabaseUniqueName"] = row.Columns["clmnDatabaseUniqueName"].MetaType.LoadFromElementaryType(databaseUniqueName);

            var availableDatabasesTableAdapter = new SQLiteTableAdapter(_systemEngine);
            row.RowId = availableDatabasesTableAdapter.GetIdByColumnValue("clmnDatabaseUniqueName", row["clmnDatabaseUniqueName"],
                SystemTablesInfo.ApplicationBaseTableScheme);
            availableDatabasesTableAdapter.DeleteRow(row);
        }

        /// <summary>
        /// Scans the whole system list and returns the first row whose unique name matches exactly
        /// by string comparison. The stored folder is turned into a full path with BuildDBPath. If
        /// no row matches, ArgumentException is thrown.
        /// </summary>
        private SQLiteDatabase ReadPartialDBInfoFromSystemTable(string dbUniqueName)
        {
            var availableDatabasesTable = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);
            var availableDatabasesTableAdapter = new SQLiteTableAdapter(_systemEngine);
            availableDatabasesTableAdapter.Fill(availableDatabasesTable);
            foreach (var row in availableDatabasesTable.Rows)
            {
                if (row["clmnDatabaseUniqueName"].ToString() == dbUniqueName)
                {
                    return new SQLiteDatabase(BuildDBPath(row["clmnDatabaseFolder"].ToString()),
                        row["clmnDatabaseName"].ToString(), row["clmnDatabaseUniqueName"].ToString());
                }
            }

            throw new ArgumentException("This database does not exist", dbUniqueName);
        }
    }
}
