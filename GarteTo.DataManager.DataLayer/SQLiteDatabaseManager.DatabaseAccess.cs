/*
 * Gives the SQLite database manager its access to databases. One data connection (_dataEngine with
 * _currentDatabase) is open at a time, next to a separate system connection (_systemEngine) that
 * holds the catalog of bases, the stored templates and the system parameters. Most per-database
 * operations go through AccessDatabaseSafely: it switches the data connection to the requested
 * database when needed, runs the action on its engine and can reread the stored template
 * afterwards. Database info is cached by unique name in _databaseInfoCache, and an entry is
 * dropped whenever its caption, path or template changes. Upgrades apply, in order, every update
 * whose data version comes after the stored one, note each in the patches table and then stamp the
 * current version. The journal helpers write row and template change records on the caller's
 * runner and then call OnDatabaseJournalChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.DataLayer.Updates;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
    public abstract partial class SQLiteDatabaseManager : DatabaseManager
    {
        /// <summary>
        /// Data versions in the order they were introduced; an update runs on a database whose
        /// stored version comes before the update's own.
        /// </summary>
        private static readonly string[] DataVersions =
        {
            DataVersionInfo.EmptyUpdateVersion,
            DataVersionInfo.DataGuidUpdateVersion,
            DataVersionInfo.DataTimestampUpdateVersion,
            DataVersionInfo.TemplateExpressionColumnUpdateVersion,
            DataVersionInfo.TemplateStoredFunctionColumnUpdateVersion,
            DataVersionInfo.FloatColumnUpdateVersion,
            DataVersionInfo.TemplateElement1NameUpdateVersion,
            DataVersionInfo.TemplateElement2NameUpdateVersion,
            DataVersionInfo.TemplateElement3NameUpdateVersion
        };

        #region Database access

        /// <summary>
        /// Opens the named database unless it is the current one and hands its engine and info to
        /// the action. With commitAfterInvoking the template is read back from the database after
        /// the action, so the info holds what was stored.
        /// </summary>
        private T AccessDatabaseSafely<T>(string databaseUniqueName, Func<SQLiteEngine, DataBase, T> action, bool commitAfterInvoking = false, bool acquireLock = false)
        {
            // Only a caller that passes acquireLock takes locker here, and none of the calls in
            // this file pass it. CheckAndUpdateDatabase runs inside the lock that FixExistingBases
            // already holds, and since Monitor locks are reentrant, passing true while holding
            // locker would not deadlock.
            if (!acquireLock)
                return AccessDatabase(databaseUniqueName, action, commitAfterInvoking);

            lock (locker)
            {
                return AccessDatabase(databaseUniqueName, action, commitAfterInvoking);
            }
        }

        private void AccessDatabaseSafely(string databaseUniqueName, Action<SQLiteEngine, DataBase> action, bool commitAfterInvoking = false, bool acquireLock = false)
        {
            // Adapts an Action to the Func overload by returning null as an object result, which
            // nothing reads.
            AccessDatabaseSafely<object>(databaseUniqueName, (engine, database) =>
            {
                action(engine, database);
                return null;
            }, commitAfterInvoking, acquireLock);
        }

        /// <summary>
        /// This overload is for actions that need only the engine. The DataBase argument is dropped
        /// and locking is never requested.
        /// </summary>
        private T AccessDatabaseSafely<T>(string databaseUniqueName, Func<SQLiteEngine, T> action, bool commitAfterInvoking = false)
        {
            return AccessDatabaseSafely(databaseUniqueName, (engine, database) => action(engine), commitAfterInvoking);
        }

        /// <summary>
        /// This is the void form of the engine-only overload. It discards the null result in the
        /// same way.
        /// </summary>
        private void AccessDatabaseSafely(string databaseUniqueName, Action<SQLiteEngine> action, bool commitAfterInvoking = false)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, database) => action(engine), commitAfterInvoking);
        }

        /// <summary>
        /// Has no locking of its own. A request for a different database switches the current one
        /// through OpenDatabase before the action runs.
        /// </summary>
        private T AccessDatabase<T>(string databaseUniqueName, Func<SQLiteEngine, DataBase, T> action, bool commitAfterInvoking)
        {
            // Nested calls for the database already open reuse its engine, so they join the
            // transaction the caller holds on it.
            if (_currentDatabase == null || _currentDatabase.UniqueName != databaseUniqueName)
                OpenDatabase(databaseUniqueName);

            // Both fields are read only after the open step, so the action gets the engine and the
            // info of the requested database.
            var engine = _dataEngine;
            var database = _currentDatabase;
            var result = action(engine, database);

            // Dropping the cache entry makes the next LoadDatabaseInfo call reread this database.
            // The template is reloaded into the same DataBase object the action received, which is
            // _currentDatabase, so the current info holds what the action stored.
            if (commitAfterInvoking)
            {
                _databaseInfoCache.Remove(databaseUniqueName);
                FillDBInfoFromDatabase(database, engine, null);
            }
            return result;
        }

        /// <summary>
        /// The previous data connection is closed first, so a failure leaves no database open.
        /// </summary>
        private void OpenDatabaseConnectionByPath(string path)
        {
            // The first call finds no engine to close. Later calls dispose the old engine before a
            // new one is made.
            if (_dataEngine != null)
            {
                _dataEngine.Dispose();
                // The old info no longer matches a live connection, so it is cleared together with
                // the engine.
                _currentDatabase = null;
            }

            // Each call makes a new engine. The old one is never reused for another path.
            _dataEngine = CreateEngine();
            _dataEngine.ConnectToDatabase(path);
        }

        /// <summary>
        /// Reads the template from the single row of the database's tblDatabases.
        /// </summary>
        private void FillDBInfoFromDatabase(DataBase database, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            // Uses the scheme of the per-database template table. SystemDatabaseID serves as the
            // table's database id.
            var templateTable = new Table(SystemDatabaseID, SystemTablesInfo.TemplateForCurrentDBTableScheme, null);
            var tableAdapter = new SQLiteTableAdapter(engine);
            // A null runner reads outside any transaction. CheckAndUpdateDatabase passes its own
            // runner so that this read runs within its upgrade transaction.
            tableAdapter.Fill(templateTable, runner);

            var template = new Template();
            // Only the first row is read, so the method expects that row to exist. The cell's
            // elementary value is cast directly to a byte array and decoded by LoadFromBlob.
            template.LoadFromBlob((byte[])templateTable.Rows[0][SystemTablesInfo.TemplateColumn].SaveToElementaryType());
            // The Template property is replaced on the given object. Every holder of that same
            // DataBase, such as _currentDatabase or a cached entry, sees the new template.
            database.Template = template;
        }

        public override DataBase LoadDatabaseInfo(string databaseUniqueName)
        {
            lock (locker)
            {
                SQLiteDatabase database;
                // A cache hit returns the shared object without touching any file. RenameDatabase,
                // UpdateBasesSettings and commitAfterInvoking remove entries so that the next call
                // rereads them.
                if (_databaseInfoCache.TryGetValue(databaseUniqueName, out database))
                    return database;

                // The info is read on a connection of its own, so the current database stays open.
                database = ReadPartialDBInfoFromSystemTable(databaseUniqueName);
                // The temporary engine is disposed when the using block ends, also when the read
                // throws.
                using (var engine = CreateEngine())
                {
                    engine.ConnectToDatabase(database.DatabasePath);
                    FillDBInfoFromDatabase(database, engine, null);
                }
                // The entry is stored only after the template was read, so a failed read leaves
                // nothing cached.
                _databaseInfoCache[databaseUniqueName] = database;
                return database;
            }
        }

        public override void Dispose()
        {
            // _dataEngine is null when no database was ever opened. _systemEngine is disposed
            // without a check.
            _dataEngine?.Dispose();
            _systemEngine.Dispose();
        }

        #endregion Database access

        #region Creation and catalog

        public override EntityDescriptor CreateDatabaseWithDefaultStructure(DatabaseSettings databaseSettings)
        {
            return CreateDatabase(databaseSettings);
        }

        /// <summary>
        /// Goes to the virtual CreateDatabaseStructure, so a derived manager can change how the new
        /// file is built.
        /// </summary>
        public override EntityDescriptor CreateDatabaseWithTemplate(DatabaseSettings databaseSettings, Template template)
        {
            return CreateDatabaseStructure(databaseSettings, template);
        }

        /// <summary>
        /// Creates the file under the store's folder, named after a new unique name (or the one the
        /// settings carry), with a table for every scheme of the template, and opens it.
        /// </summary>
        protected virtual EntityDescriptor CreateDatabaseStructure(DatabaseSettings databaseSettings, Template sourceTemplate)
        {
            lock (locker)
            {
                // A unique name carried by the settings is used as given. Otherwise a fresh name
                // is generated with the prefix "DB".
                var uniqueName = databaseSettings.UniqueName ?? UniqueNameGenerator.GetUniqueName("DB");
                // ToString is called on the caption entry, so the settings must carry a non-null
                // caption.
                var caption = databaseSettings[SQLiteDatabaseSettingsNames.DatabaseCaption].ToString();
                // The file name is the unique name, a dot and DefaultDBExtensionWithoutDots,
                // placed under the storage folder that BuildStorageDBPath resolves.
                var path = BuildStorageDBPath($"{uniqueName}.{DefaultDBExtensionWithoutDots}");

                // The file is created before the connection opens. CreateDatabaseTablesIfNotExist
                // is called only once that connection is open, the same order
                // CheckAndUpdateDatabase uses.
                CreateDatabaseFile(path);
                // Opening disposes any previously open data connection and clears _currentDatabase
                // until the new info is assigned below.
                OpenDatabaseConnectionByPath(path);
                CreateDatabaseTablesIfNotExist();

                using (var runner = _dataEngine.CreateRunner())
                {
                    // The template table, one table per editing-form scheme and the version
                    // parameter are written in one transaction and committed together.
                    runner.BeginTransaction();
                    var updater = new SQLiteTableSchemeUpdater(_dataEngine);
                    updater.CreateTable(SystemTablesInfo.TemplateForCurrentDBTableScheme, runner);
                    // CollectSchemes with FormKind.EditingForm yields the schemes that get storage
                    // tables. GetReferencedColumns walks the same set.
                    foreach (var scheme in sourceTemplate.CollectSchemes(FormKind.EditingForm))
                        updater.CreateTable(scheme, runner);
                    // A new file is stamped with the current data version, so
                    // CheckAndUpdateDatabase later finds nothing to apply to it.
                    SetParameterValueInternal(DatabaseParameters.DatabaseVersion, DataVersionInfo.CurrentDataVersion, _dataEngine, runner);
                    runner.Commit();
                }

                // The base is registered in the system catalog only after its data file has been
                // committed.
                InsertDatabaseParameters(path, caption, uniqueName, sourceTemplate);
                // The info is made current directly and is not added to the cache, so
                // LoadDatabaseInfo reads this database from its file on the first request.
                _currentDatabase = new SQLiteDatabase(path, caption, uniqueName) { Template = sourceTemplate };

                return new EntityDescriptor
                {
                    Caption = caption,
                    UniqueName = uniqueName
                };
            }
        }

        protected override DatabaseSettings CreateDefaultDatabaseSettings(DatabaseSettings databaseSettings, string caption, string prefix)
        {
            // The method works on a clone, so the caller's settings keep their own caption and
            // unique name.
            var settings = databaseSettings.Clone();
            settings.DatabaseCaption = caption;
            settings.UniqueName = UniqueNameGenerator.GetUniqueName(prefix);
            return settings;
        }

        public override bool CheckDatabaseExists(string uniqueName)
        {
            // Checks the catalog list that GetDatabasesList returns, with a linear scan by unique
            // name. It does not look for files.
            return GetDatabasesList().Any(x => x.UniqueName == uniqueName);
        }

        public override void RenameDatabase(string dbUniqueName, string name)
        {
            lock (locker)
            {
                // The catalog caption is written first. The cache entry is then dropped so that
                // LoadDatabaseInfo rereads it.
                UpdateDBInfoInSystemTable(dbUniqueName, new Dictionary<string, string> { { SystemTablesInfo.DatabaseCaptionColumn, name } });
                _databaseInfoCache.Remove(dbUniqueName);
                // The current database is not reloaded from the catalog, so its caption is patched
                // in place.
                if (_currentDatabase != null && _currentDatabase.UniqueName == dbUniqueName)
                    _currentDatabase.Caption = name;
            }
        }

        public override DatabaseSettings[] LoadBasesSettings()
        {
            // Reads every catalog row on the system connection, without taking locker.
            var databasesTable = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);
            new SQLiteTableAdapter(_systemEngine).Fill(databasesTable);
            // Each row becomes a SQLiteDatabaseSettings. The cast to the base type lets Select
            // build a DatabaseSettings array.
            return databasesTable.Rows.Select(row => (DatabaseSettings)new SQLiteDatabaseSettings
            {
                DatabaseCaption = row[SystemTablesInfo.DatabaseCaptionColumn].ToString(),
                UniqueName = row[SystemTablesInfo.DatabaseUniqueNameColumn].ToString(),
                DatabasePath = row[SystemTablesInfo.DatabasePathColumn].ToString()
            }).ToArray();
        }

        /// <summary>
        /// Writes caption and path of each given base back to the catalog, found by unique name.
        /// </summary>
        public override void UpdateBasesSettings(DatabaseSettings[] modifiedSettings)
        {
            lock (locker)
            {
                // Bases are updated one at a time. The caption and path are read through the
                // settings indexer, so both must be present and non-null.
                foreach (var settings in modifiedSettings)
                {
                    UpdateDBInfoInSystemTable(settings.UniqueName, new Dictionary<string, string>
                    {
                        { SystemTablesInfo.DatabaseCaptionColumn, settings[SQLiteDatabaseSettingsNames.DatabaseCaption].ToString() },
                        { SystemTablesInfo.DatabasePathColumn, settings[SQLiteDatabaseSettingsNames.DatabasePath].ToString() }
                    });
                    _databaseInfoCache.Remove(settings.UniqueName);
                }
            }
        }

        /// <summary>
        /// Builds a detached catalog row that holds only the unique name and the new values. It
        /// then looks up the stored row's id by unique name and updates just the given columns,
        /// leaving the other columns of that row as they are.
        /// </summary>
        private void UpdateDBInfoInSystemTable(string databaseUniqueName, Dictionary<string, string> values)
        {
            var availableDatabasesTable = new Table(SystemDatabaseID, SystemTablesInfo.ApplicationBaseTableScheme, null);
            var row = availableDatabasesTable.NewRow();
            // Each value is converted through its column's MetaType, so it is stored in that
            // column's own form.
            row[SystemTablesInfo.DatabaseUniqueNameColumn] = row.Columns[SystemTablesInfo.DatabaseUniqueNameColumn].MetaType.LoadFromElementaryType(databaseUniqueName);
            foreach (var value in values)
                row[value.Key] = row.Columns[value.Key].MetaType.LoadFromElementaryType(value.Value);

            var availableDatabasesTableAdapter = new SQLiteTableAdapter(_systemEngine);
            // The row id is found by matching the unique-name column on the system connection.
            row.RowId = availableDatabasesTableAdapter.GetIdByColumnValue(SystemTablesInfo.DatabaseUniqueNameColumn, row[SystemTablesInfo.DatabaseUniqueNameColumn],
                SystemTablesInfo.ApplicationBaseTableScheme);
            // Only the columns named in values.Keys are written. The unique-name column is used
            // only to find the row.
            availableDatabasesTableAdapter.UpdateRow(row, values.Keys);
        }

        #endregion Creation and catalog

        #region Stored templates

        /// <summary>
        /// The built-in templates followed by those the user stored in the system tblTemplates.
        /// </summary>
        public override StoredTemplateDescriptor[] GetStoredTemplatesList()
        {
            var templatesTable = new Table(SystemDatabaseID, SystemTablesInfo.TemplatesTableScheme, null);
            new SQLiteTableAdapter(_systemEngine).Fill(templatesTable);
            // Built-in descriptors from the base list come first. Each stored row then uses its
            // RowId as both Id and UniqueName and keeps the template compressed.
            return base.GetStoredTemplatesList()
                .Concat(templatesTable.Rows.Select(row => new DatabaseStoredTemplateDescriptor
                {
                    Id = row.RowId,
                    UniqueName = row.RowId,
                    Caption = row[SystemTablesInfo.TemplateNameColumn].ToString(),
                    CompressedTemplate = (byte[])row[SystemTablesInfo.TemplateColumn].SaveToElementaryType()
                }))
                .ToArray();
        }

        public override StoredTemplateDescriptor AddStoredTemplate(string name, Template template)
        {
            var descriptor = new DatabaseStoredTemplateDescriptor { Caption = name };
            // After SetTemplate, the descriptor's CompressedTemplate is what the new row stores.
            descriptor.SetTemplate(template);

            var templatesTable = new Table(SystemDatabaseID, SystemTablesInfo.TemplatesTableScheme, null);
            var row = templatesTable.NewRow();
            row[SystemTablesInfo.TemplateNameColumn] = row.Columns[SystemTablesInfo.TemplateNameColumn].MetaType.LoadFromElementaryType(name);
            row[SystemTablesInfo.TemplateColumn] = row.Columns[SystemTablesInfo.TemplateColumn].MetaType.LoadFromElementaryType(descriptor.CompressedTemplate);
            new SQLiteTableAdapter(_systemEngine).InsertRow(row);

            // RowId is read only after InsertRow. Id and UniqueName both take it, matching what
            // GetStoredTemplatesList returns for the same row.
            descriptor.Id = row.RowId;
            descriptor.UniqueName = row.RowId;
            return descriptor;
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for any descriptor that is not a
        /// DatabaseStoredTemplateDescriptor.
        /// </summary>
        public override void RemoveStoredTemplate(StoredTemplateDescriptor template)
        {
            var row = GetStoredTemplateRow((DatabaseStoredTemplateDescriptor)template);
            new SQLiteTableAdapter(_systemEngine).DeleteRow(row);
        }

        public override void RenameStoredTemplate(StoredTemplateDescriptor templateDescriptor, string name)
        {
            var row = GetStoredTemplateRow((DatabaseStoredTemplateDescriptor)templateDescriptor);
            row[SystemTablesInfo.TemplateNameColumn] = row.Columns[SystemTablesInfo.TemplateNameColumn].MetaType.LoadFromElementaryType(name);
            new SQLiteTableAdapter(_systemEngine).UpdateRow(row, new[] { SystemTablesInfo.TemplateNameColumn });
            // The caller's descriptor gets the new caption only after the row was updated.
            templateDescriptor.Caption = name;
        }

        /// <summary>
        /// Returns a stub row that carries only the RowId and is not read from the database. It is
        /// enough for DeleteRow and for an UpdateRow limited to the name column.
        /// </summary>
        private DataRow GetStoredTemplateRow(DatabaseStoredTemplateDescriptor descriptor)
        {
            var templatesTable = new Table(SystemDatabaseID, SystemTablesInfo.TemplatesTableScheme, null);
            var row = templatesTable.NewRow();
            row.RowId = descriptor.Id;
            return row;
        }

        #endregion Stored templates

        #region Upgrades

        /// <summary>
        /// Brings the system tables and then every listed database up to the current data version.
        /// </summary>
        public override void FixExistingBases(Action<double> progressCallback)
        {
            lock (locker)
            {
                // The system tables get only the AppLevelSystemTables updates. When the system
                // version is already current, no runner is created.
                var systemVersion = GetSystemParameterValue(DatabaseParameters.DatabaseVersion);
                if (systemVersion != DataVersionInfo.CurrentDataVersion)
                    using (var runner = _systemEngine.CreateRunner())
                    {
                        runner.BeginTransaction();
                        // GetUpdatesAfter keeps its list order, so the updates apply oldest first.
                        foreach (var update in GetUpdatesAfter(systemVersion).Where(x => x.UpdateTarget == UpdateTarget.AppLevelSystemTables))
                            update.ApplyUpdate(_systemEngine, runner, null);
                        // The new system version is stored in the same transaction as the updates,
                        // so both commit together.
                        SetParameterValueInternal(DatabaseParameters.DatabaseVersion, DataVersionInfo.CurrentDataVersion, _systemEngine, runner);
                        runner.Commit();
                    }

                var databases = GetDatabasesList();
                for (var i = 0; i < databases.Length; i++)
                {
                    // An older file's template cannot be read before the update, so the database is
                    // opened without it and its template is read afterwards.
                    ClearCache();
                    // Each base is opened in turn, which replaces the previous data connection.
                    OpenDatabaseConnection(databases[i].UniqueName);
                    CheckAndUpdateDatabase(databases[i].UniqueName);
                    FillDBInfoFromDatabase(_currentDatabase, _dataEngine, null);
                    // Progress is the percentage of bases done. With 4 bases the callback gets 25,
                    // 50, 75 and 100, and an empty list gets no call.
                    progressCallback(100.0 * (i + 1) / databases.Length);
                }
            }
        }

        /// <summary>
        /// Runs, in one transaction, the database-level updates newer than the database's stored
        /// version, notes each in tblPatches and stores the current version.
        /// </summary>
        private void CheckAndUpdateDatabase(string databaseUniqueName)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                // Called before any parameter or patch is read from this database.
                CreateDatabaseTablesIfNotExist();

                var adapter = new SQLiteTableAdapter(engine);
                // The version is read without a runner, before the upgrade transaction begins.
                var version = adapter.GetParameter(engine, DatabaseParameters.DatabaseVersion, null);
                // Equal versions end the action with nothing written.
                if (version == DataVersionInfo.CurrentDataVersion)
                    return;

                using (var runner = engine.CreateRunner())
                {
                    runner.BeginTransaction();
                    var appliedPatches = adapter.ReadPatches(runner);
                    // OrderBy on a bool puts false first and is stable, so the database-level
                    // updates run first in version order, followed by all TemplateTables updates
                    // in version order. For example, updates [A: template, B: database, C:
                    // template] run as B, A, C.
                    foreach (var update in GetUpdatesAfter(version).Where(x => x.UpdateTarget != UpdateTarget.AppLevelSystemTables).OrderBy(x => x.UpdateTarget == UpdateTarget.TemplateTables))
                    {
                        // The template is read once the database's own tables are up to date.
                        if (update.UpdateTarget == UpdateTarget.TemplateTables)
                            FillDBInfoFromDatabase(dbInfo, engine, runner);
                        // The database-level updates run before the template is reread in this
                        // method. They get whatever template the info already held.
                        update.ApplyUpdate(engine, runner, dbInfo.Template);
                        // Several updates share one Guid, and the patches table keeps each Guid once.
                        if (!appliedPatches.Contains(update.Guid))
                        {
                            adapter.AddApplyedPatchGuid(update.Guid, runner);
                            appliedPatches.Add(update.Guid);
                        }
                    }
                    // The current version is written inside the same transaction as the updates
                    // and patch records, so Commit stores them all together.
                    SetParameterValueInternal(DatabaseParameters.DatabaseVersion, DataVersionInfo.CurrentDataVersion, engine, runner);
                    runner.Commit();
                }
            });
        }

        private static IEnumerable<SQLiteDatabaseUpdate> GetUpdatesAfter(string dataVersion)
        {
            // An unknown or missing version counts as older than all of them.
            var versionIndex = Array.IndexOf(DataVersions, dataVersion);
            // Each update is kept by looking up its Guid in DataVersions, so updates that share
            // one Guid are kept or skipped together. Example: a stored DataGuidUpdateVersion has
            // index 1, so only updates whose Guid sits at index 2 or later are kept. For an
            // unknown version the index is -1, and every update whose Guid is listed is kept. An
            // update whose Guid is not in DataVersions gets -1 itself and is never kept.
            return new SQLiteDatabaseUpdate[]
            {
                new EmptySQLiteDatabaseUpdate(),
                new ApplicationTablesGuidsSQLiteDatabaseUpdate(),
                new DatabaseTablesGuidsSQLiteDatabaseUpdate(),
                new ContentGuidsSQLiteDatabaseUpdate(),
                new SQLiteTimestampColumnUpdate(),
                new SQLiteExpressionNameColumnUpdate(),
                new SQLiteTemplateJournalColumnUpdate(DataVersionInfo.TemplateStoredFunctionColumnUpdateVersion, SQLiteScheme.StoredFolderUniqueNameColumnName),
                new SQLiteTemplateJournalColumnUpdate(DataVersionInfo.TemplateElement1NameUpdateVersion, SQLiteScheme.Element1UniqueNameColumnName),
                new SQLiteTemplateJournalColumnUpdate(DataVersionInfo.TemplateElement2NameUpdateVersion, SQLiteScheme.Element2UniqueNameColumnName),
                new SQLiteTemplateJournalColumnUpdate(DataVersionInfo.TemplateElement3NameUpdateVersion, SQLiteScheme.Element3UniqueNameColumnName)
            }.Where(x => Array.IndexOf(DataVersions, x.Guid) > versionIndex);
        }

        public override void AddApplyedPatchGuid(string databaseUniqueName, string guid)
        {
            AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                // The patch is added on a fresh runner without BeginTransaction or Commit.
                // CheckAndUpdateDatabase, by contrast, adds patches inside its upgrade
                // transaction.
                using (var runner = engine.CreateRunner())
                {
                    new SQLiteTableAdapter(engine).AddApplyedPatchGuid(guid, runner);
                }
            });
        }

        #endregion Upgrades

        #region Parameters

        /// <summary>
        /// A null runner writes outside any transaction. Creation and upgrades pass their runner so
        /// that the version commits with the rest of their work.
        /// </summary>
        private void SetParameterValueInternal(string parameterName, string parameterValue, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            var adapter = new SQLiteTableAdapter(engine);
            adapter.SetParameter(engine, runner, parameterName, parameterValue);
        }

        public override string GetParameterValue(string dbUniqueName, string parameterName)
        {
            // The parameter is read on the requested database's connection, switching the current
            // database if needed.
            return AccessDatabaseSafely(dbUniqueName, engine => new SQLiteTableAdapter(engine).GetParameter(engine, parameterName, null));
        }

        public override void SetParameterValue(string databaseUniqueName, string parameterName, string parameterValue)
        {
            AccessDatabaseSafely(databaseUniqueName, engine => SetParameterValueInternal(parameterName, parameterValue, engine, null));
        }

        protected override string GetSystemParameterValue(string parameterName)
        {
            return new SQLiteTableAdapter(_systemEngine).GetParameter(_systemEngine, parameterName, null);
        }

        protected override void SetSystemParameterValue(string parameterName, string parameterValue)
        {
            SetParameterValueInternal(parameterName, parameterValue, _systemEngine, null);
        }

        public override void SetHasUnsyncronizedChanges(string databaseUniqueName, bool value)
        {
            SetBoolParameterValue(databaseUniqueName, DatabaseParameters.DatabaseHasUnsyncedChanges, value);
        }

        public override DatabaseSyncInfo GetDatabaseSyncInfo(string databaseUniqueName)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine =>
            {
                var adapter = new SQLiteTableAdapter(engine);
                // Parameters are stored as strings. A missing timestamp reads as 0, and long.Parse
                // throws on any text that is not a number. Each flag is true only for exactly "1",
                // so a missing value or any other text gives false.
                var lastSyncTimestamp = adapter.GetParameter(engine, DatabaseParameters.DatabaseLastSyncTimestamp, null);
                return new DatabaseSyncInfo
                {
                    SyncFolderName = adapter.GetParameter(engine, DatabaseParameters.DatabaseSyncFolderNameParameter, null),
                    CloudStorage = adapter.GetParameter(engine, DatabaseParameters.DatabaseSyncCloudStorageParameter, null),
                    LastSyncTimestamp = lastSyncTimestamp == null ? 0 : long.Parse(lastSyncTimestamp),
                    HasUnsyncedChanges = adapter.GetParameter(engine, DatabaseParameters.DatabaseHasUnsyncedChanges, null) == "1",
                    SyncBannerIsShown = adapter.GetParameter(engine, DatabaseParameters.DatabaseSyncBannerIsShown, null) == "1"
                };
            });
        }

        #endregion Parameters

        #region Journal

        public override List<DatabaseJournalRecord> GetInternalJournalRecords(string databaseUniqueName, long lastSyncMoment)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).ReadInternalJournal(engine, lastSyncMoment));
        }

        public override List<DatabaseTemplateJournalRecord> GetInternalTemplateJournalRecords(string databaseUniqueName, long lastSyncMoment)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).ReadInternalTemplateJournal(engine, lastSyncMoment));
        }

        public override IJournalRecordsLoader GetJournalLoader()
        {
            // Each call returns a new loader bound to this manager.
            return new JournalRecordsLoader(this);
        }

        /// <summary>
        /// The insert runs on the caller's runner. OnDatabaseJournalChanged is called right after
        /// it, before the caller commits.
        /// </summary>
        private void AddTemplateJournalRecord(DatabaseTemplateJournalRecord record, DataBase database, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            var adapter = new SQLiteTableAdapter(engine);
            adapter.AddTemplateJournalRecord(record, runner);
            OnDatabaseJournalChanged(database.UniqueName);
        }

        /// <summary>
        /// A timestamp of 0 keeps the one the new record was given; a remote change passes its own.
        /// </summary>
        private void AddJournalRecord(DatabaseAction action, DataBase database, string tableUniqueName, string columnUniqueName, string rowGuid, SQLiteEngine engine, ISQLiteCommandRunner runner, long timeStamp, bool isExternal)
        {
            // A row-level record leaves ColumnUniqueName null for new and deleted rows, and sets
            // it only for field updates.
            var record = new DatabaseJournalRecord
            {
                Action = action,
                TableUniqieName = tableUniqueName,
                ColumnUniqueName = columnUniqueName,
                RecordGuid = rowGuid,
                IsExternal = isExternal
            };
            if (timeStamp != 0)
                record.TimeStamp = timeStamp;
            var adapter = new SQLiteTableAdapter(engine);
            adapter.AddJournalRecord(record, runner);
            OnDatabaseJournalChanged(database.UniqueName);
        }

        /// <summary>
        /// The row helpers default to a record made here rather than an external one, with no
        /// column. A remote change passes its own timestamp and sets isExternal.
        /// </summary>
        private void AddNewRowJournalRecord(DataBase database, string tableUniqueName, string rowGuid, SQLiteEngine engine, ISQLiteCommandRunner runner, long timeStamp = 0, bool isExternal = false)
        {
            AddJournalRecord(DatabaseAction.NewRow, database, tableUniqueName, null, rowGuid, engine, runner, timeStamp, isExternal);
        }

        private void AddDeleteRowJournalRecord(DataBase database, string tableUniqueName, string rowGuid, SQLiteEngine engine, ISQLiteCommandRunner runner, long timeStamp = 0, bool isExternal = false)
        {
            AddJournalRecord(DatabaseAction.RowDeleted, database, tableUniqueName, null, rowGuid, engine, runner, timeStamp, isExternal);
        }

        private void AddFieldUpdateJournalRecord(DataBase database, string tableUniqueName, string columnUniqueName, string rowGuid, SQLiteEngine engine, ISQLiteCommandRunner runner, long timeStamp = 0, bool isExternal = false)
        {
            AddJournalRecord(DatabaseAction.FieldUpdate, database, tableUniqueName, columnUniqueName, rowGuid, engine, runner, timeStamp, isExternal);
        }

        /// <summary>
        /// Each template-level helper journals one DatabaseTemplateAction for a table, or for a
        /// table and one of its columns.
        /// </summary>
        private void AddNewTableJournalRecord(DataBase database, string tableUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddTable, TableUniqueName = tableUniqueName }, database, engine, runner);
        }

        private void AddRemoveTableJournalRecord(DataBase database, string tableUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.TableDeleted, TableUniqueName = tableUniqueName }, database, engine, runner);
        }

        private void AddEditFormChangedJournalRecord(DataBase database, string tableUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.FormChanged, TableUniqueName = tableUniqueName }, database, engine, runner);
        }

        private void AddNewColumnJournalRecord(DataBase database, string tableUniqueName, string columnUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddField, TableUniqueName = tableUniqueName, ColumnUniqueName = columnUniqueName }, database, engine, runner);
        }

        private void AddRemoveColumnJournalRecord(DataBase database, string tableUniqueName, string columnUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.ColumnDeleted, TableUniqueName = tableUniqueName, ColumnUniqueName = columnUniqueName }, database, engine, runner);
        }

        /// <summary>
        /// A column update is journaled with the ColumnRenamed action.
        /// </summary>
        private void AddUpdateColumnJournalRecord(DataBase database, string tableUniqueName, string columnUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.ColumnRenamed, TableUniqueName = tableUniqueName, ColumnUniqueName = columnUniqueName }, database, engine, runner);
        }

        /// <summary>
        /// A child table taken off the table's form: Element1 names the table, Element2 the child.
        /// </summary>
        private void AddRelationTableRemovedRecord(DataBase database, string tableUniqueName, string childTableUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            var record = new DatabaseTemplateJournalRecord
            {
                Action = DatabaseTemplateAction.Deleted,
                Element1UniqueName = tableUniqueName,
                Element2UniqueName = childTableUniqueName
            };
            AddTemplateJournalRecord(record, database, engine, runner);
        }

        private void AddDatabaseIconChangedJournalRecord(DataBase database, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            // An icon change names no table or column.
            AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.UpdateIcon }, database, engine, runner);
        }

        #endregion Journal

        #region Raw reads

        public override List<object> GetRawFieldValues(string databaseUniqueName, string tableUniqueName, List<string> columnsList, string recordGuid)
        {
            // Each raw read runs on the requested database's connection. The adapter reads by
            // record Guid, not by row id.
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).ReadRawFieldValues(tableUniqueName, columnsList, recordGuid));
        }

        public override object GetRawFieldValue(string databaseUniqueName, string tableUniqueName, string columnUniqueName, string recordGuid)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).ReadRawFieldValue(tableUniqueName, columnUniqueName, recordGuid));
        }

        public override object GetRawFieldValue(string databaseUniqueName, string tableUniqueName, string columnUniqueName, string recordGuid, int limit)
        {
            return AccessDatabaseSafely(databaseUniqueName, engine => new SQLiteTableAdapter(engine).ReadRawFieldValue(tableUniqueName, columnUniqueName, recordGuid, limit));
        }

        #endregion Raw reads

        #region Template edits

        public override void ChangeTableCaption(string databaseUniqueName, string tableUniqueName, string caption)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                using (var runner = engine.CreateRunner())
                {
                    // The title change, the template write and the journal record share one
                    // transaction. commitAfterInvoking then rereads the template, so the info
                    // holds what was stored.
                    runner.BeginTransaction();
                    // The scheme inside dbInfo.Template is changed in place, and UpdateTemplate
                    // then writes that template.
                    GetSchemeByName(dbInfo, tableUniqueName).Title = caption;
                    UpdateTemplate(dbInfo.Template, engine, runner);
                    AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.TableRenamed, TableUniqueName = tableUniqueName }, dbInfo, engine, runner);
                    runner.Commit();
                }
            }, commitAfterInvoking: true);
        }

        /// <summary>
        /// View settings are stored with the template but not journaled.
        /// </summary>
        public override void UpdateTableViewSettings(string databaseUniqueName, string tableName, TableViewSettings tableViewSettings)
        {
            AccessDatabaseSafely(databaseUniqueName, (engine, dbInfo) =>
            {
                // Uses the UpdateTemplate overload that takes the unique name, not the
                // engine-and-runner overload, and opens no transaction here.
                GetSchemeByName(dbInfo, tableName).TableViews.Default = tableViewSettings;
                UpdateTemplate(databaseUniqueName, dbInfo.Template);
            }, commitAfterInvoking: true);
        }

        /// <summary>
        /// Rewrites the stored texts of the table's fields that use the dropdown list with the
        /// texts its items have in the database's template.
        /// </summary>
        private void UpdateSimpleDropdownColumnItems(DataBase database, string tableUniqueName, string dropdownUniqueName, SQLiteEngine engine, ISQLiteCommandRunner runner)
        {
            // An unknown table gives a null scheme. The null-conditional then makes columns null
            // and the method returns early.
            var scheme = database.Template.GetSchemeByName(tableUniqueName);
            // A column matches only when its metatype is a SimpleDropdownListMetaType for this
            // dropdown. Other metatypes give null in the comparison.
            var columns = scheme?.Columns
                .Where(x => (x.MetaType as SimpleDropdownListMetaType)?.DropdownUniqueId == dropdownUniqueName)
                .Select(x => x.UniqueName)
                .ToList();
            if (columns == null || columns.Count == 0)
                return;

            var table = new Table(database.ID, scheme, null);
            var tableAdapter = new SQLiteTableAdapter(engine);
            // All rows are read in the caller's transaction. UpdateSimpleDropDowns then refreshes
            // the dropdown texts in memory.
            tableAdapter.Fill(table, runner);
            UpdateSimpleDropDowns(table);
            foreach (var row in table.Rows)
                tableAdapter.UpdateRow(row, runner, columns);
        }

        /// <summary>
        /// A child table placed on a form must have its storage table, also when it joins a table
        /// that already exists.
        /// </summary>
        private void UpdateSchemeTableReferences(TableScheme childScheme)
        {
            // Runs on _dataEngine with a runner of its own and no transaction, so the child's
            // database must be the current one.
            using (var runner = _dataEngine.CreateRunner())
            {
                runner.ExecuteCommand(SQLiteCommandData.BuildCreateIfNotExistCommand(childScheme));
            }
        }

        #endregion Template edits

        #region Relations

        /// <summary>
        /// The relation columns of every table, nested ones included, that point at the table.
        /// </summary>
        private IEnumerable<TableColumnPair> GetReferencedColumns(Template template, string tableUniqueName, string rowGuid)
        {
            // A column matches when its RelationMetaType names the table by unique name. Columns
            // of other metatypes give null and are skipped.
            return template.CollectSchemes(FormKind.EditingForm)
                .SelectMany(scheme => scheme.Columns
                    .Where(column => (column.MetaType as RelationMetaType)?.RelationDescriptor.UniqueTableName == tableUniqueName)
                    .Select(column => new TableColumnPair { TableUniqueName = scheme.UniqueName, ColumnUniqueName = column.UniqueName }));
        }

        public override string[] FindTablesWithRelationToRecord(string tableUniqueName, string rowId)
        {
            // Works only on the current database, which EnsureDBIsOpened is called to provide.
            EnsureDBIsOpened();
            var adapter = new SQLiteTableAdapter(_dataEngine);
            // Each candidate column costs one count query. Distinct folds several matching columns
            // of one table into a single name, so a table with two relation columns that both
            // point at the row appears once.
            return GetReferencedColumns(_currentDatabase.Template, tableUniqueName, rowId)
                .Where(x => adapter.CountRowsWithFK(x.TableUniqueName, x.ColumnUniqueName, rowId) > 0)
                .Select(x => x.TableUniqueName)
                .Distinct()
                .ToArray();
        }

        public override void UpdateRelations(DataRow row)
        {
            // A single row is wrapped in an array, so both public overloads share the private
            // loop.
            UpdateRelations(row.Columns, new[] { row });
        }

        public override void UpdateRelations(Table table)
        {
            UpdateRelations(table.Columns, table.Rows);
        }

        /// <summary>
        /// Gives each relation field the row it points at, read from the related table of the
        /// current database.
        /// </summary>
        private void UpdateRelations(IEnumerable<Column> columns, IEnumerable<DataRow> rows)
        {
            foreach (var column in columns.Where(x => x.MetaType is RelationMetaType))
            {
                var metaType = (RelationMetaType)column.MetaType;
                // A relation without a target table is left as it is.
                if (string.IsNullOrEmpty(metaType.RelationDescriptor.UniqueTableName))
                    continue;

                // The related table is read once per relation column, not once per row, and then
                // searched in memory.
                var relatedTable = GetTable(metaType.RelationDescriptor.UniqueTableName, null, false);
                foreach (var row in rows)
                {
                    // The field's elementary value must be a string or null for the direct cast.
                    // It is the id of the related row.
                    var relatedRowId = (string)row[column.UniqueName].SaveToElementaryType();
                    // A missing related row gives null to CreateRelationValue. The field's raw id
                    // is replaced by a value that carries both the id and the row found.
                    row[column.UniqueName] = metaType.CreateRelationValue(relatedRowId, relatedTable.Rows.FirstOrDefault(x => x.RowId == relatedRowId));
                }
            }
        }

        #endregion Relations
    }
}
