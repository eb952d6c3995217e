/*
 * Tests the sync side of RelativeDatabaseManager: the data and template journals, raw transactions
 * that apply remote changes, raw field reads, per-database parameters, and upgrades of files in an
 * older layout. Each test makes its managers with NewManager on the TempStore folder; a second
 * manager created after the writes acts as a reopened store and shows what reached disk. The
 * helpers build database S with table T (text clmnA, blob clmnB), open table connections, add
 * rows, take a timestamp between two pauses and read the journal through its iterator. The upgrade
 * tests rewrite database files directly with SQLite into an older layout and let the manager bring
 * them up to date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarteTo.DataManager.DataLayer;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.Template.FormControls;
using Xunit;

namespace Backend.Tests.DataLayer
{
    /// <summary>
    /// The sync side of the managers (journal, remote changes, raw reads, parameters, upgrades)
    /// through their public calls, each test on its own temporary folder.
    /// </summary>
    public class SyncTests : TempStore
    {
        /// <summary>
        /// Records the database name of every journal-change notification, so a test can count
        /// notifications.
        /// </summary>
        private class Listener : IDatabaseJournalChagngeListener
        {
            public readonly List<string> Changed = new List<string>();
            public void OnDatabaseJournalChanged(string databaseUniqueName) => Changed.Add(databaseUniqueName);
        }

        /// <summary>A database with table T(clmnA text, clmnB blob).</summary>
        private static string CreateDatabase(IDatabaseManager manager, out string table)
        {
            var template = new Template();
            // clmnA is a text column and clmnB a blob; the table's unique name comes from the
            // TableScheme and is returned through the out parameter.
            template.Schemes.Add(new TableScheme("T", new ColumnCollection { TextColumn("clmnA"), new Column { UniqueName = "clmnB", MetaType = new BlobMetaType() } }));
            table = template.Schemes[0].UniqueName;
            // Returns the new database's unique name, which the other helpers and the manager
            // calls take as the database key.
            return manager.CreateDatabaseWithTemplate(Settings("S"), template).UniqueName;
        }

        private static ITableConnection Connection(IDatabaseManager manager, string db, string table)
        {
            return manager.GetTableConnection(new TableID(table, new DatabaseID(db)));
        }

        private static DataRow AddRow(ITableConnection connection, string value)
        {
            // The new row's RowId becomes the RecordGuid of its journal records, which the tests
            // compare against.
            var row = connection.CreateNewRow();
            row["clmnA"] = new StringMetaType().LoadFromElementaryType(value);
            connection.AddDataRow(row);
            return row;
        }

        /// <summary>
        /// Pauses 2 ms before and after taking the timestamp so that records written before and
        /// after it get different stamps; the strict before/after checks in the sync-moment tests
        /// depend on this gap.
        /// </summary>
        private static long Moment()
        {
            System.Threading.Thread.Sleep(2);
            var moment = TimestampGenerator.Generate();
            System.Threading.Thread.Sleep(2);
            return moment;
        }

        private static List<DatabaseJournalRecord> Iterate(IDatabaseManager manager, string db)
        {
            var records = new List<DatabaseJournalRecord>();
            // Read returns false at the end; the using block disposes the iterator even if reading
            // throws.
            using (var iterator = manager.GetJournalIterator(db))
            {
                while (iterator.Read())
                    records.Add(iterator.Current);
            }
            return records;
        }

        [Fact]
        public void DataJournal_LocalChangesAreReadBackIteratedCountedAndHeard_LoaderWritesOnCommit()
        {
            var manager = NewManager();
            var listener = new Listener();
            // The listener is set before the database is created and is notified for each journal
            // change that follows.
            manager.SetJournalChangeListener(listener);
            var db = CreateDatabase(manager, out var table);
            var connection = Connection(manager, db, table);

            var removed = AddRow(connection, "a");
            var kept = AddRow(connection, "b");
            kept["clmnA"] = new StringMetaType().LoadFromElementaryType("b2");
            connection.UpdateDataRow(kept, new[] { "clmnA" });
            // A second field update on the same row; afterwards only one FieldUpdate record
            // remains actual.
            manager.WriteFieldValue(db, kept, "clmnA", "b3", true);
            connection.RemoveDataRow(removed);

            // The row's earlier records and the first field update are no longer actual.
            var expected = new[] { (DatabaseAction.NewRow, kept.RowId), (DatabaseAction.FieldUpdate, kept.RowId), (DatabaseAction.RowDeleted, removed.RowId) };
            // A moment of 0 returns every actual local record; the iterator and the record count
            // below agree with it.
            Assert.Equal(expected, manager.GetInternalJournalRecords(db, 0).Select(x => (x.Action, x.RecordGuid)));
            Assert.Equal(expected, Iterate(manager, db).Select(x => (x.Action, x.RecordGuid)));
            Assert.Equal(3, manager.GetJournalRecordsCount(db));
            // Five changes (two adds, two updates, one removal) give five notifications, although
            // only three records stay actual.
            Assert.Equal(Enumerable.Repeat(db, 5), listener.Changed);
            // The removed row's field keeps a stamp while its inactive records remain; deleting
            // them resets it to 0, and the count stays 3 because only inactive records were
            // removed.
            Assert.True(manager.GetLocalFieldTimestamp(db, table, removed.RowId, "clmnA") > 0);
            manager.DeleteInactiveJournalRecords(db);
            Assert.Equal(0, manager.GetLocalFieldTimestamp(db, table, removed.RowId, "clmnA"));
            Assert.Equal(3, manager.GetJournalRecordsCount(db));

            var record = new DatabaseJournalRecord { Action = DatabaseAction.NewRow, TableUniqieName = table, RecordGuid = "loaded", IsExternal = true };
            using (var loader = manager.GetJournalLoader())
            {
                loader.AddRecord(record);
                // A separate manager still counts 3, so the loader writes nothing to disk before
                // Commit.
                Assert.Equal(3, NewManager().GetJournalRecordsCount(db));
                loader.Commit();
            }
            Assert.Equal(4, NewManager().GetJournalRecordsCount(db));
            // The stored timestamp matches the one on the record object after the commit.
            Assert.Equal(record.TimeStamp, Iterate(manager, db).Single(x => x.RecordGuid == "loaded").TimeStamp);
            // This loader is disposed without Commit, so its record is dropped.
            using (var loader = manager.GetJournalLoader())
                loader.AddRecord(new DatabaseJournalRecord { Action = DatabaseAction.NewRow, TableUniqieName = table, RecordGuid = "dropped" });
            AddRow(connection, "later");
            // 4 committed records plus the later row make 5, and the dropped record does not
            // reappear in the journal.
            Assert.Equal(5, NewManager().GetJournalRecordsCount(db));
            Assert.DoesNotContain("dropped", Iterate(manager, db).Select(x => x.RecordGuid));
        }

        [Fact]
        public void TemplateJournal_EachKindOfTemplateChangeIsJournaled_WithItsLocalTimestamp()
        {
            var manager = NewManager();
            var db = manager.CreateDatabaseWithDefaultStructure(Settings("S")).UniqueName;
            var table = manager.CreateNewTable(db, "Books").Scheme.UniqueName;
            // The clone is edited and passed back through UpdateTemplate, which journals one
            // record for each kind of change it finds.
            var template = manager.GetTemplate(db).Clone();
            var scheme = template.GetSchemeByName(table);
            // Adding a form control with a new column produces both AddField and FormChanged.
            scheme.EditForms[0].Controls.Add(new ColumnFormControl { Column = TextColumn("clmnTitle") });
            scheme.CalculableExpressions.Add(new CalculableExpression { UniqueName = "calc", Name = "Calc", Expression = "1" });
            scheme.DropdownCollection.Add(new SimpleDropdownValueItemsDescriptor { UniqueName = "dd" });
            manager.UpdateTemplate(db, table, template, true);
            ((ITableFiltersManager)Connection(manager, db, table)).SaveStoredFilter(new GarteTo.DataManager.Model.Data.Filtering.TableFilter { UniqueName = "f1" });
            manager.UpdateStoredFilter(db, table, "f2", ElementChangedAction.Add, manager.GetTemplate(db));
            manager.ChangeTableIcon(db, table, new byte[] { 1 });
            manager.ChangeDatabaseIcon(db, new byte[] { 2 });
            var register = manager.CreateNewRegister(db, "Register").UniqueName;
            var chart = manager.CreateNewChart(db, "Chart").UniqueName;
            manager.AddTemplateJournalRecord(db, new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.ReportRenamed, TableUniqueName = table, Element1UniqueName = "report" });

            var records = manager.GetInternalTemplateJournalRecords(db, 0);
            // The single UpdateTemplate call produces records 1 to 4 in this order: dropdown,
            // field, expression, form.
            Assert.Equal(new[]
            {
                DatabaseTemplateAction.AddTable, DatabaseTemplateAction.AddSimpleDropdown, DatabaseTemplateAction.AddField,
                DatabaseTemplateAction.AddCalculableExpression, DatabaseTemplateAction.FormChanged, DatabaseTemplateAction.AddStoredTableFilter,
                DatabaseTemplateAction.AddFilter, DatabaseTemplateAction.EditTableIcon, DatabaseTemplateAction.UpdateIcon,
                DatabaseTemplateAction.AddRegister, DatabaseTemplateAction.AddChart, DatabaseTemplateAction.ReportRenamed
            }, records.Select(x => x.Action));
            // Single fails if an action was journaled more than once.
            long Stamp(DatabaseTemplateAction action) => records.Single(x => x.Action == action).TimeStamp;
            Assert.Equal(Stamp(DatabaseTemplateAction.AddTable), manager.GetLocalTableTimestamp(db, table));
            Assert.Equal(Stamp(DatabaseTemplateAction.AddField), manager.GetLocalColumnTimestamp(db, table, "clmnTitle"));
            Assert.Equal(Stamp(DatabaseTemplateAction.FormChanged), manager.GetLocalFormTimestamp(db, table));
            Assert.Equal(Stamp(DatabaseTemplateAction.AddCalculableExpression), manager.GetLocalExpressionTimestamp(db, table, "calc"));
            // The two filter records are taken by position: index 5 is the stored filter and index
            // 6 the filter.
            Assert.Equal(records[6].TimeStamp, manager.GetLocalFilterTimestamp(db, table, "f2"));
            Assert.Equal(records[5].TimeStamp, manager.GetLocalTimestamp(db, table, "f1", null, DatabaseTemplateAction.AddStoredTableFilter));
            Assert.Equal(Stamp(DatabaseTemplateAction.UpdateIcon), manager.GetLocalDatabaseIconTimestamp(db));
            // With no action given, the lookup finds the register's AddRegister record by the
            // register's name.
            Assert.Equal(Stamp(DatabaseTemplateAction.AddRegister), manager.GetLocalTimestamp(db, register, null, null));
            // Passing an action restricts the lookup: the chart has only an AddChart record, so
            // asking for AddRegister gives 0.
            Assert.Equal(0, manager.GetLocalTimestamp(db, chart, null, null, DatabaseTemplateAction.AddRegister));
            // A record added through AddTemplateJournalRecord is found by its Element1UniqueName.
            Assert.Equal(Stamp(DatabaseTemplateAction.ReportRenamed), manager.GetLocalTimestamp(db, "report", null, null));
        }

        [Fact]
        public void SyncMoment_ChangesAfterItAreReturned_AndOnesBeforeOrAtItAreNot()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out var table);
            var connection = Connection(manager, db, table);
            var before = AddRow(connection, "before");
            manager.AddTemplateJournalRecord(db, new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddReport, Element1UniqueName = "old" });
            var moment = Moment();
            // This record is stamped exactly at the moment; the check below shows a stamp equal to
            // the moment is excluded.
            manager.AddTemplateJournalRecord(db, new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddReport, Element1UniqueName = "at", TimeStamp = moment });
            var after = AddRow(connection, "after");
            manager.AddTemplateJournalRecord(db, new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddReport, Element1UniqueName = "new" });

            // Only records stamped after the moment are returned; a moment of 0 returns both data
            // records.
            Assert.Equal(new[] { after.RowId }, manager.GetInternalJournalRecords(db, moment).Select(x => x.RecordGuid));
            Assert.Equal(new[] { "new" }, manager.GetInternalTemplateJournalRecords(db, moment).Select(x => x.Element1UniqueName));
            Assert.Equal(2, manager.GetInternalJournalRecords(db, 0).Count);
        }

        [Fact]
        public void TemplateDeletionsAfterTheSyncMoment_AreReturned_AndRetireTheEarlierRecords()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out var table);
            var template = manager.GetTemplate(db).Clone();
            template.GetSchemeByName(table).EditForms[0].Controls.Add(new ColumnFormControl { Column = TextColumn("clmnC") });
            // Before the moment the test adds column clmnC through a form control, creates table
            // Other and renames it.
            manager.UpdateTemplate(db, table, template, false);
            var other = manager.CreateNewTable(db, "Other").Scheme.UniqueName;
            manager.ChangeTableCaption(db, other, "Renamed");
            var moment = Moment();

            template = manager.GetTemplate(db).Clone();
            var controls = template.GetSchemeByName(table).EditForms[0].Controls;
            // Removing the column's form control is journaled as ColumnDeleted; the assert shows
            // no separate FormChanged record after the moment.
            controls.Remove(controls.OfType<ColumnFormControl>().Single(x => x.Column.UniqueName == "clmnC"));
            manager.UpdateTemplate(db, table, template, false);
            manager.RemoveTable(db, other);

            Assert.Equal(new[] { (DatabaseTemplateAction.ColumnDeleted, table), (DatabaseTemplateAction.TableDeleted, other) },
                manager.GetInternalTemplateJournalRecords(db, moment).Select(x => (x.Action, x.TableUniqueName)));
            // Deleting the table retires its earlier TableRenamed record, so the record is missing
            // even when every actual record is requested.
            Assert.DoesNotContain(manager.GetInternalTemplateJournalRecords(db, 0), x => x.Action == DatabaseTemplateAction.TableRenamed);
        }

        /// <summary>
        /// A book whose author was removed remotely points at a deleted record; the reference is
        /// stamped with the delete's time.
        /// </summary>
        [Fact]
        public void DeletedRecordsAndBrokenReferencesAreFound()
        {
            var manager = NewManager();
            var authors = new TableScheme("Authors", new ColumnCollection { TextColumn("clmnName") });
            var relation = new RelationMetaType();
            // The relation column in Books refers to Authors by that table's unique name.
            relation.RelationDescriptor.UniqueTableName = authors.UniqueName;
            var books = new TableScheme("Books", new ColumnCollection { new Column { UniqueName = "clmnAuthor", MetaType = relation } });
            var template = new Template();
            template.Schemes.Add(authors);
            template.Schemes.Add(books);
            var db = manager.CreateDatabaseWithTemplate(Settings("R"), template).UniqueName;
            // Each raw-transaction test opens the database before creating the transaction.
            manager.OpenDatabase(db);

            var transaction = manager.CreateRawTransaction();
            // Timestamps are given explicitly: the author is added at 5 and removed at 9, and the
            // book is added at 10.
            manager.AddRecord(db, authors.UniqueName, "a1", new Dictionary<string, object> { { "clmnName", "Herbert" } }, 5, transaction);
            manager.RemoveRecord(db, authors.UniqueName, "a1", 9, transaction);
            manager.AddRecord(db, books.UniqueName, "b1", new Dictionary<string, object> { { "clmnAuthor", "a1" } }, 10, transaction);
            transaction.Commit();

            Assert.True(manager.IsRecordDeleted(db, authors.UniqueName, "a1"));
            Assert.True(manager.CheckRecordExist(db, books.UniqueName, "b1"));
            var broken = Assert.Single(manager.GetBrokenReferencesGuids(db, books.UniqueName, "clmnAuthor", authors.UniqueName));
            // The broken reference gives the book's guid, the missing author's guid and the
            // delete's stamp 9, not the book's 10.
            Assert.Equal(("b1", "a1", 9L), (broken.RecordGuid, broken.ReferencedColumnGuid, broken.TimeStamp));
        }

        [Fact]
        public void IsRecordDeletedAndGetLocalTimestamp_ReadTheDatabaseTheyAreGiven()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out var table);
            var removed = AddRow(Connection(manager, db, table), "a");
            manager.RemoveDataRow(removed);
            manager.AddTemplateJournalRecord(db, new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddReport, Element1UniqueName = "report", TimeStamp = 7 });
            // A second database is created and opened, so the asserts below show that the calls
            // read the database they are passed, not the last one opened.
            var other = CreateDatabase(manager, out _);
            manager.OpenDatabase(other);

            Assert.Equal((true, 7L, 7L), (manager.IsRecordDeleted(db, table, removed.RowId), manager.GetLocalTimestamp(db, "report", null, null),
                manager.GetLocalTimestamp(db, "report", null, null, DatabaseTemplateAction.AddReport)));
        }

        [Fact]
        public void RemoteChanges_AreAppliedTogether_StayOutOfTheInternalJournal_AndRawValuesReadBackWholeOrCut()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out var table);
            // The local row is written through a connection before the database is opened; the
            // remote transaction then removes it at stamp 7.
            var local = AddRow(Connection(manager, db, table), "local");
            manager.OpenDatabase(db);

            var transaction = manager.CreateRawTransaction();
            // The blob value is passed as a byte array.
            manager.AddRecord(db, table, "r1", new Dictionary<string, object> { { "clmnA", "remote text" }, { "clmnB", new byte[] { 1, 2, 3 } } }, 5, transaction);
            manager.UpdateRecord(db, table, "r1", new Dictionary<string, object> { { "clmnA", "remote edit" } }, 6, transaction);
            manager.RemoveRecord(db, table, local.RowId, 7, transaction);
            transaction.Commit();
            manager.AddTemplateJournalRecord(db, new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddReport, Element1UniqueName = "remote", IsExternal = true });

            // A new manager reads from disk, so these values show the commit was written.
            var reopened = NewManager();
            Assert.Equal(new[] { "remote edit" }, reopened.GetTable(db, table, null).Rows.Select(x => x["clmnA"].ToString()));
            Assert.Equal("remote edit", reopened.GetRawFieldValue(db, table, "clmnA", "r1"));
            // A length of 4 cuts "remote edit" to "remo"; on the blob below, 2 keeps the first two
            // bytes and 0 returns the whole value.
            Assert.Equal("remo", reopened.GetRawFieldValue(db, table, "clmnA", "r1", 4));
            Assert.Equal(new object[] { "remote edit", "r1" }, reopened.GetRawFieldValues(db, table, new List<string> { "clmnA", TableScheme.GuidColumnName }, "r1"));
            var connection = Connection(reopened, db, table);
            Assert.Equal(new byte[] { 1, 2, 3 }, connection.GetRawFieldValue("clmnB", "r1", 0));
            Assert.Equal(new byte[] { 1, 2 }, connection.GetRawFieldValue("clmnB", "r1", 2));
            // The removed local row reads as null for one field and as an empty list for several.
            Assert.Null(reopened.GetRawFieldValue(db, table, "clmnA", local.RowId));
            Assert.Empty(reopened.GetRawFieldValues(db, table, new List<string> { "clmnA" }, local.RowId));
            // External journal records keep the stamps given to the raw calls: 5, 6, 7.
            Assert.Equal(new[] { (DatabaseAction.NewRow, 5L), (DatabaseAction.FieldUpdate, 6L), (DatabaseAction.RowDeleted, 7L) },
                Iterate(reopened, db).Where(x => x.IsExternal).Select(x => (x.Action, x.TimeStamp)));
            // The field's stamp is 6, from the remote update, not the 5 of the insert.
            Assert.Equal(6, reopened.GetLocalFieldTimestamp(db, table, "r1", "clmnA"));
            // Remote changes stay out of the internal journal, and the local row's own NewRow
            // record is gone once that row is removed remotely.
            Assert.Empty(reopened.GetInternalJournalRecords(db, 0));
            Assert.Empty(reopened.GetInternalTemplateJournalRecords(db, 0));
            // An external template record still gives a local timestamp.
            Assert.True(reopened.GetLocalTimestamp(db, "remote", null, null) > 0);
        }

        [Fact]
        public void RolledBackRawTransaction_LeavesNothing_AndLaterWorkIsKept()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out var table);
            var kept = AddRow(Connection(manager, db, table), "kept");
            manager.OpenDatabase(db);
            var transaction = manager.CreateRawTransaction();
            manager.AddRecord(db, table, "r1", new Dictionary<string, object> { { "clmnA", "lost" } }, 5, transaction);
            manager.UpdateRecord(db, table, kept.RowId, new Dictionary<string, object> { { "clmnA", "lost" } }, 6, transaction);
            manager.RemoveRecord(db, table, kept.RowId, 7, transaction);
            // Rollback discards the insert, the update and the removal together.
            transaction.Rollback();
            // A row added after the rollback is still written and journaled.
            var later = AddRow(Connection(manager, db, table), "later");

            var reopened = NewManager();
            Assert.Equal(new[] { "kept", "later" }, reopened.GetTable(db, table, null).Rows.Select(x => x["clmnA"].ToString()).OrderBy(x => x));
            Assert.False(reopened.CheckRecordExist(db, table, "r1"));
            Assert.False(reopened.IsRecordDeleted(db, table, kept.RowId));
            // The journal holds only the two local NewRow records, in write order.
            Assert.Equal(new[] { kept.RowId, later.RowId }, Iterate(reopened, db).Select(x => x.RecordGuid));
        }

        [Fact]
        public void ParametersArePerDatabase_AndMakeItsSyncInfo()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out _);
            var other = CreateDatabase(manager, out _);
            // The same parameter name holds a separate value in each database.
            manager.SetParameterValue(db, "Custom", "one");
            manager.SetParameterValue(other, "Custom", "two");
            manager.SetParameterValue(db, DatabaseParameters.DatabaseSyncFolderNameParameter, "folder");
            manager.SetParameterValue(db, DatabaseParameters.DatabaseSyncCloudStorageParameter, "cloud");
            manager.SetParameterValue(db, DatabaseParameters.DatabaseLastSyncTimestamp, "42");
            manager.SetParameterValue(db, DatabaseParameters.DatabaseSyncBannerIsShown, "1");
            manager.SetHasUnsyncronizedChanges(db, true);
            manager.SetHasUnsyncronizedChanges(other, true);
            // Setting the flag to true and then false leaves the other database without unsynced
            // changes.
            manager.SetHasUnsyncronizedChanges(other, false);

            var reopened = NewManager();
            // An unset parameter reads as null.
            Assert.Equal(("one", "two", null), (reopened.GetParameterValue(db, "Custom"), reopened.GetParameterValue(other, "Custom"), reopened.GetParameterValue(db, "Unset")));
            // A new database stores the current data version as its version parameter.
            Assert.Equal(DataVersionInfo.CurrentDataVersion, reopened.GetParameterValue(db, DatabaseParameters.DatabaseVersion));
            var info = reopened.GetDatabaseSyncInfo(db);
            // LastSyncTimestamp is read from the text "42", and the banner flag from "1" reads as
            // true.
            Assert.Equal(("folder", "cloud", 42L, true, true), (info.SyncFolderName, info.CloudStorage, info.LastSyncTimestamp, info.HasUnsyncedChanges, info.SyncBannerIsShown));
            info = reopened.GetDatabaseSyncInfo(other);
            // With nothing set, the sync info has null names, a timestamp of 0 and both flags
            // false.
            Assert.Equal((null, null, 0L, false, false), (info.SyncFolderName, info.CloudStorage, info.LastSyncTimestamp, info.HasUnsyncedChanges, info.SyncBannerIsShown));
        }

        /// <summary>
        /// Turns a file back into the layout of the first data version: integer ids instead of
        /// guids, no expression column in the template journal.
        /// </summary>
        private static void MakeFirstVersionFile(string path, params (string Table, string Columns)[] tables)
        {
            // Opens the file directly with SQLite, bypassing the manager.
            using (var connection = new SQLite.SQLiteConnection(path))
            {
                // Each listed table is rebuilt with only its listed columns plus an integer clmnId
                // primary key; any other column is lost.
                foreach (var (table, columns) in tables)
                {
                    connection.Execute($"ALTER TABLE {table} RENAME TO old");
                    connection.Execute($"CREATE TABLE {table}({columns}, clmnId INTEGER PRIMARY KEY)");
                    connection.Execute($"INSERT INTO {table}({columns}) SELECT {columns} FROM old");
                    connection.Execute("DROP TABLE old");
                }
                // The template journal is recreated with an older column set that has no
                // expression column.
                connection.Execute("DROP TABLE IF EXISTS tblTemplatesJournal");
                connection.Execute("CREATE TABLE tblTemplatesJournal(clmnGuid TEXT PRIMARY KEY, clmnTimestamp INTEGER, clmnAction INTEGER, clmnTableUniqueName TEXT, clmnColumnUniqueName TEXT, "
                    + "clmnIsExternal INTEGER, clmnIsActual INTEGER, clmnStoredFilterUniqueName TEXT, Element1UniqueName TEXT, Element2UniqueName TEXT, Element3UniqueName TEXT)");
                // Setting the version parameter to EmptyUpdateVersion is what makes the manager
                // treat the file as old and run the updates.
                connection.Execute("UPDATE tblParameters SET clmnParameterValue = ? WHERE clmnParameterName = ?", DataVersionInfo.EmptyUpdateVersion, DatabaseParameters.DatabaseVersion);
            }
        }

        [Fact]
        public void Upgrades_RunEachUpdateOnceOnFirstVersionFiles_WhenFixedOrAttached()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out var table);
            AddRow(Connection(manager, db, table), "kept");
            // The patch guid is recorded before the file is rewritten; the patch list checked
            // below starts with it.
            manager.AddApplyedPatchGuid(db, "patch");
            var path = (string)manager.LoadBasesSettings().Single()["DatabasePath"];
            // The copy is made after the manager is disposed, and the store's own system file is
            // rewritten as well.
            var copy = Path.Combine(Folder, "copy.db");
            manager.Dispose();
            File.Copy(path, copy);
            MakeFirstVersionFile(Path.Combine(Folder, "PerpetuumSystem.db"), ("tblDatabases", "clmnDatabaseName, clmnDatabaseUniqueName, clmnDatabaseFolder"), ("tblTemplates", "name, clmnTemplate"));
            MakeFirstVersionFile(path, ("tblDatabases", "clmnTemplate"), (table, "clmnA, clmnB"));
            MakeFirstVersionFile(copy, ("tblDatabases", "clmnTemplate"), (table, "clmnA, clmnB"));
            var progress = new List<double>();

            manager = NewManager();
            // Two calls: each update runs once, and each call reports only 100.
            manager.FixExistingBases(progress.Add);
            manager.FixExistingBases(progress.Add);
            // Attaching the old-format copy upgrades it in the same way.
            var attached = manager.AttachDatabase(new SQLiteDatabaseSettings { DatabaseCaption = "Copy", DatabasePath = copy }).UniqueName;

            Assert.Equal(new[] { 100.0, 100.0 }, progress);
            Assert.Equal(new[] { "S", "Copy" }, NewManager().GetDatabasesList().Select(x => x.Caption));
            foreach (var name in new[] { db, attached })
            {
                // The row's id becomes "1", taken from the integer clmnId of the old layout.
                Assert.Equal(new[] { "1=kept" }, NewManager().GetTable(name, table, null).Rows.Select(x => x.RowId + "=" + x["clmnA"]));
                // Each update version is listed once, in order, after the earlier patch, even
                // though FixExistingBases ran twice.
                Assert.Equal(new[] { "patch", DataVersionInfo.DataGuidUpdateVersion, DataVersionInfo.TemplateExpressionColumnUpdateVersion, DataVersionInfo.TemplateStoredFunctionColumnUpdateVersion,
                    DataVersionInfo.TemplateElement1NameUpdateVersion, DataVersionInfo.TemplateElement2NameUpdateVersion, DataVersionInfo.TemplateElement3NameUpdateVersion, DataVersionInfo.DataTimestampUpdateVersion }, manager.GetApplyedPatchesList(name));
                Assert.Equal(DataVersionInfo.CurrentDataVersion, manager.GetParameterValue(name, DatabaseParameters.DatabaseVersion));
                // The journal has an expression column again, so ExpressionUniqueName reads back.
                manager.AddTemplateJournalRecord(name, new DatabaseTemplateJournalRecord { Action = DatabaseTemplateAction.AddCalculableExpression, TableUniqueName = table, ExpressionUniqueName = "calc" });
                Assert.Equal("calc", manager.GetInternalTemplateJournalRecords(name, 0).Single().ExpressionUniqueName);
            }
        }

        [Fact]
        public void Upgrades_GiveFilesAtTheGuidVersionTheLaterColumns()
        {
            var manager = NewManager();
            var db = CreateDatabase(manager, out var table);
            AddRow(Connection(manager, db, table), "a");
            AddRow(Connection(manager, db, table), "b");
            var path = (string)manager.LoadBasesSettings().Single()["DatabasePath"];
            manager.Dispose();
            using (var connection = new SQLite.SQLiteConnection(path))
            {
                // Drops the data table's timestamp column and the later template journal columns,
                // then sets the version to the guid update.
                connection.Execute($"ALTER TABLE {table} DROP COLUMN clmnTimestamp");
                foreach (var column in new[] { "clmnExpressionUniqueName", "clmnStoredFilterUniqueName", "Element1UniqueName", "Element2UniqueName", "Element3UniqueName" })
                    connection.Execute($"ALTER TABLE tblTemplatesJournal DROP COLUMN {column}");
                connection.Execute("UPDATE tblParameters SET clmnParameterValue = ? WHERE clmnParameterName = ?", DataVersionInfo.DataGuidUpdateVersion, DatabaseParameters.DatabaseVersion);
            }

            manager = NewManager();
            manager.FixExistingBases(_ => { });
            // The rename must be journaled, which needs the template journal columns that the
            // upgrade restores.
            manager.ChangeTableCaption(db, table, "Renamed");

            Assert.Equal(new[] { "a", "b" }, NewManager().GetTable(db, table, null).Rows.Select(x => x["clmnA"].ToString()).OrderBy(x => x));
            Assert.Contains(manager.GetInternalTemplateJournalRecords(db, 0), x => x.Action == DatabaseTemplateAction.TableRenamed);
        }
    }
}
