/*
 * Keeps a catalog of SQLite database files in a system database and holds one data database open
 * at a time, through which tables and templates are changed. The constructor makes sure the
 * storage folder and the system file exist, connects the system engine, and creates the two
 * catalog tables and the data version parameter when neither table exists. Opening, attaching and
 * deleting read or write the catalog, check files through an IFileSystemProvider resolved from
 * Dependency, and swap the current engine while holding the inherited lock. Table and template
 * edits run inside AccessDatabaseSafely and a runner transaction that writes the physical schema,
 * the stored template and journal records before committing. Derived classes supply the engine and
 * the way a new database file is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.Core.Localization;
using GarteTo.Core.Services;
using Calcium;
using GarteTo.DataManager.Model.Template;
using GarteTo.Core.WeakEvents;
using GarteTo.DataManager.Model.Template.FormControls;
using GarteTo.DataManager.Model.Services;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Filters;

namespace GarteTo.DataManager.DataLayer
{
    /// <summary>
    /// Represents the store where all attached database's tables are located
    /// </summary>
    public abstract partial class SQLiteDatabaseManager : DatabaseManager
    {
        /// <summary>
        /// Joined to a name with a single dot, so the system catalog file is the system name plus
        /// ".db" inside the storage folder.
        /// </summary>
        public const string DefaultDBExtensionWithoutDots = "db";
        public const string SystemDatabaseName = "PerpetuumSystem";

        /// <summary>
        /// Catalog entry for the open data database; set to null whenever its engine is disposed so
        /// it never refers to a closed connection.
        /// </summary>
        private SQLiteDatabase _currentDatabase;
        /// <summary>
        /// Engine for the open data database; replaced by opening or attaching and disposed before
        /// a new one is opened or a database is deleted.
        /// </summary>
        private SQLiteEngine _dataEngine;
        /// <summary>
        /// Connected once in the constructor to the system catalog file and kept for the life of
        /// the manager.
        /// </summary>
        private readonly SQLiteEngine _systemEngine;

        private readonly WeakEventManager _eventManager = new WeakEventManager();
        private readonly Dictionary<string, SQLiteDatabase> _databaseInfoCache = new Dictionary<string, SQLiteDatabase>();
        private readonly List<string> _gettingTables = new List<string>();
        private readonly object _getTableLock = new object();

        #region Constructors


        /// <summary>
        /// Runs the abstract CreateDatabaseFile and CreateEngine while the derived constructor body
        /// has not yet run, so implementations must not depend on state set in that body.
        /// </summary>
        protected SQLiteDatabaseManager(string systemTableLocation)
            : base()
        {
            DefaultDBLocation = systemTableLocation;
            CreateDirectoryIfNotExists(DefaultDBLocation);
            var systemTableFullPath = Path.Combine(DefaultDBLocation, $"{SystemDatabaseName}.{DefaultDBExtensionWithoutDots}");

            if (!CheckFileExists(systemTableFullPath))
                CreateDatabaseFile(systemTableFullPath);

            _systemEngine = CreateEngine();
            _systemEngine.ConnectToDatabase(systemTableFullPath);

            var systemTableUpdater = new SQLiteTableSchemeUpdater(_systemEngine);

            // Both catalog tables are created in one transaction, so a file holding only one of
            // them is treated as damaged instead of being repaired.
            var tblApplicationBaseExists = systemTableUpdater.CheckTableExists(SystemTablesInfo.ApplicationBaseTableScheme.UniqueName);
            var tblTablesTemplatesExists = systemTableUpdater.CheckTableExists(SystemTablesInfo.TemplatesTableScheme.UniqueName);

            if ((tblApplicationBaseExists && !tblTablesTemplatesExists) ||
                (!tblApplicationBaseExists && tblTablesTemplatesExists))
                throw new InvalidOperationException("Unknown state of database");

            // Only a new or empty system file reaches this branch; an existing catalog is left
            // untouched and its stored version is not rewritten.
            if (!tblApplicationBaseExists)
                using (ISQLiteCommandRunner runner = _systemEngine.CreateRunner())
                {
                    runner.BeginTransaction();

                    systemTableUpdater.CreateTable(SystemTablesInfo.ApplicationBaseTableScheme, runner);
                    systemTableUpdater.CreateTable(SystemTablesInfo.TemplatesTableScheme, runner);
                    SetParameterValueInternal(
                        DatabaseParameters.DatabaseVersion,
                        DataVersionInfo.CurrentDataVersion,
                        _systemEngine,
                        runner);

                    // Without this commit neither catalog table nor the version parameter would be
                    // kept, and the next start would find the same empty state.
                    runner.Commit();
                }
        }

        /// <summary>
        /// Resolves the file system service on each call and throws InvalidOperationException when
        /// none is registered, before any directory is checked or created.
        /// </summary>
        public void CreateDirectoryIfNotExists(string path)
        {
            var fileSystemService = Dependency.Resolve<IFileSystemProvider>();

            if (fileSystemService == null)
                throw new InvalidOperationException("Service not found, can't run operation");

            if (!fileSystemService.IsDirectoryPresented(path))
                fileSystemService.CreateDirectory(path);
        }

        /// <summary>
        /// Existence is checked through the registered file system service rather than System.IO,
        /// and a missing service throws instead of reporting false.
        /// </summary>
        private bool CheckFileExists(string fileName)
        {
            if (!Dependency.TryResolve<IFileSystemProvider>(out var fileSystemService))
                throw new InvalidOperationException("Service not found, can't run operation");

            return fileSystemService.IsFilePresented(fileName);
        }

        /// <summary>
        /// Removes the file through the registered service; missing service throws
        /// InvalidOperationException before anything is removed.
        /// </summary>
        public void RemoveFile(string fileName)
        {
            if (!Dependency.TryResolve<IFileSystemProvider>(out var fileSystemService))
                throw new InvalidOperationException("Service not found, can't run operation");

            fileSystemService.RemoveFile(fileName);
        }
        #endregion Constructors

        #region Methods for override

        /// <summary>
        /// Override hook; the base version returns the stored path unchanged.
        /// </summary>
        protected virtual string BuildDBPath(string storedPath)
        {
            return storedPath;
        }

        /// <summary>
        /// Override hook; the base version places the file name in the storage folder given to the
        /// constructor, e.g. folder "data" and "a.db" give "data/a.db" on Unix-style paths.
        /// </summary>
        protected virtual string BuildStorageDBPath(string fileName)
        {
            return Path.Combine(DefaultDBLocation, fileName);
        }
        /// <summary>
        /// Get-only, so it is fixed by the constructor and is the folder holding the system catalog
        /// file.
        /// </summary>
        protected string DefaultDBLocation { get; }

        #endregion Methods for override

        #region DatabaseManager implementation


        public override DataBase CurrentDatabase => _currentDatabase;

        /// <summary>
        /// Two steps: the connection is switched under the lock, then the template and other info
        /// are loaded from the newly opened file into CurrentDatabase.
        /// </summary>
        public override void OpenDatabase(string databaseUniqueName)
        {
            OpenDatabaseConnection(databaseUniqueName);
            FillDBInfoFromDatabase(CurrentDatabase, _dataEngine, null);
        }

        private void OpenDatabaseConnection(string databaseUniqueName)
        {
            lock (locker)
            {
                // The old engine is closed first, so if the catalog lookup or the file check below
                // throws, no database is left current.
                if (_dataEngine != null)
                {
                    _dataEngine.Dispose();
                    _currentDatabase = null;
                }

                var dbInfoFromBase = ReadPartialDBInfoFromSystemTable(databaseUniqueName);

                var fullPath = dbInfoFromBase.DatabasePath;

                // A catalog entry whose file has gone throws here, after the previous database was
                // already closed.
                if (!CheckFileExists(fullPath))
                    throw new ArgumentException("This database does not exist", "clmnDatabaseName");

                OpenDatabaseConnectionByPath(fullPath);
                // Set only after the connection succeeded, so a failed open leaves CurrentDatabase
                // null.
                _currentDatabase = dbInfoFromBase;
            }
        }

        /// <summary>
        /// Adds the journal, patches and template journal tables to the open data database through
        /// the current data engine.
        /// </summary>
        private void CreateDatabaseTablesIfNotExist()
        {
            var tableUpdater = new SQLiteTableSchemeUpdater(_dataEngine);
            tableUpdater.CreateJournalTableIfNotExist();
            tableUpdater.CreatePatchesTableIfNotExist();
            tableUpdater.CreateTemplateJournalTableIfNotExist();
        }
        /// <summary>
        /// Reads the whole catalog table from the system engine and returns caption and unique name
        /// for each row.
        /// </summary>
        public override EntityDescriptor[] GetDatabasesList()
        {
            var adapter = new SQLiteTableAdapter(_systemEngine);
            var databasesListTable = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);

            adapter.Fill(databasesListTable);
            var result = new List<EntityDescriptor>();
            for (var i = 0; i < databasesListTable.Rows.Count; i++)
            {
                // Rows whose database file is missing are skipped but stay in the catalog, so a
                // file restored later is listed again.
                if (!CheckFileExists(databasesListTable.Rows[i]["clmnDatabaseFolder"].ToString()))
                    continue;
                var item = new EntityDescriptor
                {
                    Caption = databasesListTable.Rows[i]["clmnDatabaseName"].ToString(),
                    UniqueName =
                        databasesListTable.Rows[i]["clmnDatabaseUniqueName"].ToString()
                };
                result.Add(item);
            }
            return result.ToArray();
        }

        public override EntityDescriptor[] GetColumnDescriptors(string databaseUniqueName, string uniqueTableName)
        {
            // A null or empty table name throws ArgumentException inside the callback, before any
            // scheme is looked up.
            return AccessDatabaseSafely<EntityDescriptor[]>(databaseUniqueName, (engine, dbInfo) =>
            {
                TableScheme scheme;
                if (!string.IsNullOrEmpty(uniqueTableName))
                    scheme = GetSchemeByName(dbInfo, uniqueTableName);
                else
                    throw new ArgumentException("Can't be null", nameof(uniqueTableName));

                // One descriptor per column in scheme order, with caption, expression support and
                // calculable presenter taken from the column's meta type.
                return scheme.Columns.Select(column => new EntityDescriptor
                {
                    Caption = column.MetaType.Caption,
                    UniqueName = column.UniqueName,
                    Name = column.Name,
                    CanBeUsedInExpressions = column.MetaType.CanBeUsedInExpressions,
                    CalculablePresenter = column.MetaType.MetaTypeCalculablePresenter
                }).ToArray();
            },
            commitAfterInvoking: false,
            acquireLock: true);
        }

        /// <summary>
        /// One descriptor per top-level scheme in the template, carrying only its title and unique
        /// name.
        /// </summary>
        public override EntityDescriptor[] GetTableDescriptors(string databaseUniqueName)
        {
            return AccessDatabaseSafely<EntityDescriptor[]>(databaseUniqueName, (engine, dbInfo) =>
               {
                   return
                       dbInfo.Template.Schemes.Select(scheme => new EntityDescriptor
                       {
                           Caption = scheme.Title,
                           UniqueName = scheme.UniqueName
                       }).ToArray();
               },
               commitAfterInvoking: false,
               acquireLock: true);
        }

        /// <summary>
        /// Attaching an existing file: the file is opened and checked, a catalog row is inserted
        /// under a freshly generated "DB" unique name, the file becomes current, is upgraded if
        /// needed and its info is loaded.
        /// </summary>
        public override EntityDescriptor AttachDatabase(Model.DatabaseSettings databaseSettings)
        {
            lock (locker)
            {
                var uniqueName = UniqueNameGenerator.GetUniqueName("DB");

                try
                {
                    // The settings are read by the keys "DatabasePath" and "DatabaseCaption"; the
                    // same values go into the catalog, the current entry and the returned
                    // descriptor.
                    var file = databaseSettings["DatabasePath"].ToString();

                    if (!CheckFileExists(file))
                        throw new ArgumentException(LocalizationManager.LocalizationProvider
                            .GetLocalizedString("CommonErrors", "DatabaseFileNotFound",
                                "Database file not found!"));

                    OpenDatabaseConnectionByPath(file);

                    // A file without exactly one row in tblDatabases is refused, and its engine is
                    // disposed before the exception leaves.
                    if (!CheckDatabaseIsCorrect())
                    {
                        _dataEngine.Dispose();
                        throw new ArgumentException(LocalizationManager.LocalizationProvider
                            .GetLocalizedString("CommonErrors", "DatabaseFileNotCorrect",
                                "Database file is not correct. Probably it was not created by MobiDB application."));
                    }

                    // The catalog row is written before the upgrade, so the catch block below must
                    // delete it again if anything later fails.
                    InsertDBInfoIntoSystemTable(
                        databaseSettings["DatabasePath"].ToString(),
                        databaseSettings["DatabaseCaption"].ToString(),
                        uniqueName);

                    _currentDatabase = new SQLiteDatabase(
                        databaseSettings["DatabasePath"].ToString(),
                        databaseSettings["DatabaseCaption"].ToString(),
                        uniqueName);

                    // Runs with the new file already current, so the upgrade works on the attached
                    // database and not on one opened earlier.
                    CheckAndUpdateDatabase(uniqueName);
                    FillDBInfoFromDatabase(CurrentDatabase, _dataEngine, null);

                    return new EntityDescriptor
                    {
                        Caption = databaseSettings["DatabaseCaption"].ToString(),
                        UniqueName = uniqueName
                    };
                }
                catch
                {
                    // On any failure the catalog record for the new unique name is removed so no
                    // half-attached entry stays listed, the file opened here is closed and no
                    // longer current, and then the original exception is rethrown.
                    DeleteDatabaseRecord(uniqueName);
                    // Closes the engine when nothing is current or the current entry is the one
                    // being attached, so a failure does not leave this file open as current.
                    if (_currentDatabase == null || _currentDatabase.UniqueName == uniqueName)
                    {
                        _dataEngine?.Dispose();
                        _currentDatabase = null;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// True only when tblDatabases exists and has exactly one row; zero or several rows both
        /// count as not ours, and so does a file that SQLite cannot read as a database.
        /// </summary>
        private bool CheckDatabaseIsCorrect()
        {
            var adapter = new SQLiteTableAdapter(_dataEngine);
            try
            {
                if (adapter.CheckTableExists("tblDatabases")
                    && adapter.GetTableRowsCount("tblDatabases") == 1)
                    return true;
            }
            catch (SQLiteCommonException ex) when ((ex.InnerException as SQLite.SQLiteException)?.Result == SQLite.SQLite3.Result.NonDBFile)
            {
            }
            // Reached when the table is missing, its row count is not one, or the file is not a
            // SQLite database.
            return false;
        }

        public override EntityDescriptor CreateDatabase(Model.DatabaseSettings databaseSettings)
        {
            // New databases start from a freshly constructed Template; the structure itself is
            // built by CreateDatabaseStructure.
            return CreateDatabaseStructure(databaseSettings, new Template());
        }

        public override void DeleteDatabase(string databaseUniqueName)
        {
            lock (locker)
            {
                // Any open data database is closed, whether or not it is the one being deleted, so
                // afterwards no database is current.
                if (_dataEngine != null)
                {
                    _dataEngine.Dispose();
                    _currentDatabase = null;
                }
                // The path must be read from the catalog before the record is deleted, because the
                // record is the only place it is kept here.
                var dbinfoFromBase = ReadPartialDBInfoFromSystemTable(databaseUniqueName);
                RemoveFile(dbinfoFromBase.DatabasePath);

                DeleteDatabaseRecord(databaseUniqueName);
            }
        }

        /// <summary>
        /// In one transaction: the scheme joins the template, its table is created, the template is
        /// saved, the new table is journaled, and child tables from its default editing form are
        /// created.
        /// </summary>
        public override Table AddTable(string databaseUniqueName, TableScheme scheme)
        {
            return AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    runner.BeginTransaction();
                    // Added before UpdateTemplate so the stored template already lists the new
                    // scheme when it is written.
                    dbInfo.Template.Schemes.Add(scheme);
                    var updater = new SQLiteTableSchemeUpdater(engine);
                    updater.CreateTable(scheme, runner);
                    UpdateTemplate(dbInfo.Template, engine, runner);

                    // Only an in-memory Table for the new scheme is returned; no rows are read.
                    var table = new Table(new DatabaseID(databaseUniqueName), scheme, null);

                    AddNewTableJournalRecord(dbInfo, scheme.UniqueName, engine, runner);

                    AddChildTables(dbInfo, scheme, updater, engine, runner);

                    runner.Commit();
                    return table;
                }
            }, commitAfterInvoking: true, acquireLock: true);
        }

        /// <summary>
        /// Creates a table for each ChildTableFormControl on the scheme's default editing form and
        /// recurses into it, so grandchild tables are created too; these child schemes are not
        /// added to Template.Schemes here.
        /// </summary>
        private void AddChildTables(DataBase database, TableScheme scheme, SQLiteTableSchemeUpdater schemeUpdater, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            var editForm = scheme.EditForms.GetDefaultForm(FormKind.EditingForm);
            var childTableControls = editForm?.Controls
                .OfType<ChildTableFormControl>()
                .Select(x => x.Table)
                .ToList();
            // A scheme without a default editing form has no child tables and ends the recursion.
            if (childTableControls == null) return;
            foreach (var childTable in childTableControls)
            {
                schemeUpdater.CreateTable(childTable, runner);
                AddNewTableJournalRecord(database, childTable.UniqueName, engine, runner);
                AddChildTables(database, childTable, schemeUpdater, engine, runner);
            }
        }

        /// <summary>
        /// For every scheme collected from editing forms, drops the relation columns that point at
        /// the removed table and clears their relation target.
        /// </summary>
        private void ClearRelationRows(DataBase database, string uniqueTableName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            var schemeUpdater = new SQLiteTableSchemeUpdater(engine);
            var all = database.Template.CollectSchemes(FormKind.EditingForm);
            for (int i = 0; i < all.Count; i++)
            {
                TableScheme scheme = all[i];
                List<Column> columnsToDelete = new List<Column>();
                for (int j = 0; j < scheme.Columns.Count; j++)
                {
                    Column column = scheme.Columns[j];
                    RelationMetaType metaType;
                    // Matching columns are only gathered here and removed after the loop, because
                    // removing from scheme.Columns while indexing over it would skip the next
                    // column.
                    if ((metaType = column.MetaType as RelationMetaType) != null && metaType.RelationDescriptor.UniqueTableName == uniqueTableName)
                    {
                        columnsToDelete.Add(column);
                        metaType.RelationDescriptor.UniqueTableName = null;
                        metaType.RelationDescriptor.UniqueColumnName = null;
                    }
                }

                if (columnsToDelete.Count > 0)
                {
                    TableSchemeChanges changes = new TableSchemeChanges();
                    changes.Action = TableUpdateAction.Update;
                    changes.Scheme = scheme;
                    changes.RemovedColumns.AddRange(columnsToDelete);
                    // The journal record is written while the removed columns are still part of
                    // the scheme object.
                    WriteChangesToJournal(changes, database, engine, runner);
                    columnsToDelete.ForEach(x => scheme.Columns.Remove(x));
                    // The default view, edit forms and physical table are all brought in line with
                    // the shortened column list in the same transaction.
                    scheme.TableViews.Default.Update(scheme);
                    scheme.EditForms.RemoveColumns(columnsToDelete);
                    AddEditFormChangedJournalRecord(database, scheme.UniqueName, engine, runner);
                    schemeUpdater.UpdateSchema(changes, runner);
                }
            }
        }

        private void RemoveTableFromTemplate(DataBase database, string uniqueTableName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            // Relation columns are cleared first, while the removed table's scheme is still in the
            // template.
            ClearRelationRows(database, uniqueTableName, engine, runner);
            database.Template.Schemes.Remove(uniqueTableName);
        }

        /// <summary>
        /// Removes a table and all its child tables in one transaction, then calls ClearCache after
        /// the runner is disposed.
        /// </summary>
        public override void RemoveTable(string databaseUniqueName, string uniqueTableName)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    runner.BeginTransaction();
                    // Collected before RemoveTableFromTemplate, because the scheme can no longer
                    // be found in the template after it is removed.
                    var tablesToDelete = GetTablesIncludingSubtables(dbInfo, uniqueTableName);
                    RemoveTableFromTemplate(dbInfo, uniqueTableName, engine, runner);

                    var schemeUpdater = new SQLiteTableSchemeUpdater(engine);

                    // Tables are dropped in the order collected, children before parents: for A
                    // with child B and grandchild C the order is C, B, A.
                    tablesToDelete.ForEach(x =>
                    {
                        schemeUpdater.DropTable(x.UniqueName, runner);
                        AddRemoveTableJournalRecord(dbInfo, x.UniqueName, engine, runner);
                    });
                    UpdateTemplate(dbInfo.Template, engine, runner);
                    runner.Commit();
                }

                ClearCache();
            },
            commitAfterInvoking: true);
        }

        /// <summary>
        /// Children are listed depth first with each child after its own descendants, and the given
        /// table is added last.
        /// </summary>
        private List<TableScheme> GetTablesIncludingSubtables(DataBase database, string uniqueTableName)
        {
            List<TableScheme> result = new List<TableScheme>();
            var parentScheme = database.Template.Schemes.GetIfContains(uniqueTableName);
            CollectAllTablesFrom(parentScheme, result);

            result.Add(parentScheme);

            return result;
        }

        private void CollectAllTablesFrom(TableScheme table, List<TableScheme> result)
        {
            // Only the default editing form, the one child tables are created from, is searched
            // for child tables; a scheme without it ends the recursion.
            var editForm = table.EditForms.GetDefaultForm(FormKind.EditingForm);
            if (editForm == null)
                return;

            foreach (var childScheme in editForm.Controls.OfType<ChildTableFormControl>().Select(x => x.Table))
            {
                CollectAllTablesFrom(childScheme, result);
                result.Add(childScheme);
            }
        }

        /// <summary>
        /// Saves the new template and adds one template journal record naming the table and the
        /// stored filter, in one transaction.
        /// </summary>
        public override void UpdateStoredFilter(string databaseUniqueName, string tableUniqueName, string filterUniqueName, ElementChangedAction action, Template template)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    runner.BeginTransaction();
                    UpdateTemplate(databaseUniqueName, template);
                    var record = new DatabaseTemplateJournalRecord
                    {
                        Action = GetStoredFilterAction(action),
                        TableUniqueName = tableUniqueName,
                        StoredFiterUniqueName = filterUniqueName
                    };
                    AddTemplateJournalRecord(record, dbInfo, engine, runner);
                    runner.Commit();
                }
            }, commitAfterInvoking: true);
        }

        /// <summary>
        /// Add maps to UpdateStoredFilterSchema, Delete to DropStoredFilter and Update to
        /// TableStoredFilterChanged; any other action throws NotSupportedException.
        /// </summary>
        private DatabaseTemplateAction GetStoredFilterAction(ElementChangedAction action)
        {
            switch (action)
            {
                case ElementChangedAction.Add:
                    return DatabaseTemplateAction.UpdateStoredFilterSchema;
                case ElementChangedAction.Delete:
                    return DatabaseTemplateAction.DropStoredFilter;
                case ElementChangedAction.Update:
                    return DatabaseTemplateAction.TableStoredFilterChanged;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Loads the table for the given parent, fills its relation controls, then updates the
        /// database parameters.
        /// </summary>
        public override void UpdateTable(string uniqueName, string parentId)
        {
            var table = GetTable(uniqueName, parentId);

            FillRelationControls(table);

            UpdateDatabaseParameters();
        }

        /// <summary>
        /// With an empty table name only the new template is stored; otherwise the named table's
        /// old and new schemes are compared and the table updated before the template is saved.
        /// </summary>
        public override void UpdateTemplate(string databaseUniqueName, string modifiedTableUniqueName, Template newTemplate, bool formsChanged)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    runner.BeginTransaction();
                    var updater = new SQLiteTableSchemeUpdater(engine);
                    var template = dbInfo.Template;
                    if (!string.IsNullOrEmpty(modifiedTableUniqueName))
                    {
                        // Both lookups search the scheme hierarchy, so a child table reached
                        // through an editing form can be the one modified.
                        TableScheme oldScheme = template.Schemes.GetIfContainsInHierarchy(modifiedTableUniqueName);
                        TableScheme newScheme = newTemplate.Schemes.GetIfContainsInHierarchy(modifiedTableUniqueName);
                        UpdateTable(dbInfo, updater, engine, runner, oldScheme, newScheme, formsChanged);
                        // After the table update, the default view of the new scheme and of every
                        // child table on its default editing form is rebuilt from its scheme.
                        newScheme.TableViews.Default.Update(newScheme);
                        var form = newScheme.EditForms.GetDefaultForm(FormKind.EditingForm);
                        List<TableScheme> childTables = new List<TableScheme>();
                        form.CollectChildTables(childTables);
                        foreach (var childTable in childTables)
                        {
                            childTable.TableViews.Default.Update(childTable);
                        }
                    }
                    UpdateTemplate(newTemplate, engine, runner);
                    runner.Commit();
                }
            }, commitAfterInvoking: true);
        }

        public override Template GetTemplate(string dbUniqueName)
        {
            return AccessDatabaseSafely(dbUniqueName, (engine, dbInfo) =>
            {
                return dbInfo.Template;
            }, false, true);
        }

        /// <summary>
        /// Stores the new template, reloads the database info from it, and writes one journal
        /// record per update descriptor.
        /// </summary>
        public override void UpdateTemplate(string databaseUniqueName, Template newTemplate, IEnumerable<UpdateDescriptor> updateDescriptors)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    UpdateTemplate(databaseUniqueName, newTemplate);
                    // Reloaded so the journal records are written against the template just stored
                    // and not the one passed into the callback.
                    dbInfo = LoadDatabaseInfo(databaseUniqueName);
                    foreach (var updateDescriptor in updateDescriptors)
                    {
                        AddTemplateJournalRecord(updateDescriptor, dbInfo, engine, runner);
                    }
                }
            }, commitAfterInvoking: true);
        }

        /// <summary>
        /// Copies the action and the three element names of the descriptor into a journal record
        /// and writes it through the record overload.
        /// </summary>
        private void AddTemplateJournalRecord(UpdateDescriptor updateDescriptor, DataBase database, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            DatabaseTemplateJournalRecord record = new DatabaseTemplateJournalRecord
            {
                Action = updateDescriptor.Action,
                Element1UniqueName = updateDescriptor.Element1UniqueName,
                Element2UniqueName = updateDescriptor.Element2UniqueName,
                Element3UniqueName = updateDescriptor.Element3UniqueName
            };
            AddTemplateJournalRecord(record, database, engine, runner);
        }

        #endregion DatabaseManager implementation
        #region Methods from abstract DatabaseManager


        /// <summary>
        /// Called in the constructor for the system catalog, so it must work before the derived
        /// constructor body has run.
        /// </summary>
        public abstract SQLiteEngine CreateEngine();

        /// <summary>
        /// Called in the constructor when the system catalog file is missing, before any engine
        /// exists.
        /// </summary>
        public abstract void CreateDatabaseFile(string fileName);
        #endregion
    }
}
