/*
 * Drives the SQLite engine directly against a database file created for each test instance and
 * deleted on dispose. The tests check that runners from one engine share a connection and its
 * transactions, and that values read back in their storage class. Failing reads, updates and
 * journal calls must throw SQLiteCommonException without leaving state that blocks later writes or
 * holds a lock. Other tests apply schema updates and journal rules to tables created by hand.
 * Several tests reconnect after writing, so the assertions read what was committed to the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarteTo.DataManager.DataLayer;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.DataLayer.Engine.SQLitePCLImpl;
using GarteTo.DataManager.DataLayer.Updates;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using Xunit;

namespace Backend.Tests.DataLayer
{
    /// <summary>
    /// The SQLite engine under the managers: runners sharing one connection, values read back, and
    /// the journal and update rules built on them. Each test works on its own temporary file.
    /// </summary>
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, and xUnit creates one instance per test, so tests never share a
        /// file.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid() + ".db");
        private readonly SQLiteEnginePCL _engine = new SQLiteEnginePCL();

        public EngineTests()
        {
            // The file is created before connecting, and Dispose closes the engine before deleting
            // the file.
            SQLiteEnginePCL.CreateDatabaseFile(_path);
            _engine.ConnectToDatabase(_path);
        }

        public void Dispose()
        {
            _engine.Dispose();
            File.Delete(_path);
        }

        private static SQLiteCommandData Insert(string table, string column, object value)
        {
            return SQLiteCommandData.BuildInsertCommand(table, new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>(column, value) });
        }

        [Fact]
        public void RunnersShareOneConnection_InnerRollbackKeepsOuterWork_ValuesReadBackByStorageClass()
        {
            var outer = _engine.CreateRunner();
            // The outer transaction stays open while the inner runner works.
            outer.BeginTransaction();
            outer.ExecuteCommand(new SQLiteCommandData("CREATE TABLE t(a INTEGER, b REAL, c TEXT, d BLOB)"));
            outer.ExecuteCommand(SQLiteCommandData.BuildInsertCommand("t", new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("a", 7L), new KeyValuePair<string, object>("b", 2.5),
                new KeyValuePair<string, object>("c", "x"), new KeyValuePair<string, object>("d", new byte[] { 1, 2 })
            }));

            var inner = _engine.CreateRunner();
            inner.BeginTransaction();
            inner.ExecuteCommand(Insert("t", "a", 8));
            // The inner runner sees the outer runner's uncommitted row plus its own row with 8,
            // giving 2. This holds only if both runners use one connection.
            Assert.Equal(2L, inner.ExecuteScalar(new SQLiteCommandData("SELECT COUNT(*) FROM t")));
            // Rolling back the inner transaction removes only its row, and the outer commit below
            // still stores 7.
            inner.Rollback();
            outer.Commit();

            // Reconnecting makes the following read come from the file rather than from an open
            // transaction.
            _engine.Dispose();
            _engine.ConnectToDatabase(_path);
            var runner = _engine.CreateRunner();
            using (var reader = runner.ExecuteReader(new SQLiteCommandData("SELECT a, b, c, d, NULL AS e FROM t")))
            {
                Assert.True(reader.Read());
                // Columns are reached by name, in any case, and by ordinal. INTEGER comes back as
                // long, REAL as double, TEXT as string, BLOB as a byte array and NULL as null.
                Assert.Equal(new object[] { 7L, 2.5, "x", new byte[] { 1, 2 }, null }, new[] { reader["a"], reader[1], reader["C"], reader[3], reader["e"] });
                Assert.False(reader.Read());
            }
            // When a query returns no rows, ExecuteScalar returns null.
            Assert.Null(runner.ExecuteScalar(new SQLiteCommandData("SELECT a FROM t WHERE a = 0")));
        }

        [Fact]
        public void AQueryThatFailsToPrepare_Throws()
        {
            var runner = _engine.CreateRunner();
            var query = new SQLiteCommandData("SELECT clmnGuid FROM missing");

            // The table does not exist, so preparing the statement fails and the exception reaches
            // the caller.
            Assert.Throws<SQLiteCommonException>(() => runner.CheckRowExists(query));
        }

        [Fact]
        public void ReadFieldValue_ThatFails_LeavesLaterWritesToBeCommitted()
        {
            // The scheme's table is never created in the file, so reading its field fails.
            var row = new Table(null, new TableScheme("T", new ColumnCollection { new Column { UniqueName = "clmnA", MetaType = new StringMetaType() } }), null).NewRow();
            var adapter = new SQLiteTableAdapter(_engine);

            Assert.Throws<SQLiteCommonException>(() => adapter.ReadFieldValue<string>(row, "clmnA"));
            // A parameter written after the failure must survive the reconnect. This shows the
            // failed read left nothing that keeps later writes from being committed.
            adapter.SetParameter(_engine, null, "later", "kept");
            _engine.Dispose();
            _engine.ConnectToDatabase(_path);

            Assert.Equal("kept", adapter.GetParameter(_engine, "later", null));
        }

        [Fact]
        public void UpdateRows_PassesOnAFailedUpdate()
        {
            var row = new Table(null, new TableScheme("T", new ColumnCollection { new Column { UniqueName = "clmnA", MetaType = new StringMetaType() } }), null).NewRow();
            row.RowId = "r";
            row["clmnA"] = new StringMetaType().LoadFromElementaryType("a");

            // The update targets a missing table, and the failure must propagate to the caller.
            Assert.Throws<SQLiteCommonException>(() => new SQLiteTableAdapter(_engine).UpdateRows(new[] { row }));
        }

        [Fact]
        public void ExpressionNameColumnUpdate_AddsTheColumnToAnOldTemplateJournalOnce()
        {
            var runner = _engine.CreateRunner();
            // An old journal table with only two columns.
            runner.ExecuteCommand(new SQLiteCommandData("CREATE TABLE tblTemplatesJournal(clmnGuid TEXT PRIMARY KEY, clmnTimestamp INTEGER)"));
            var update = new SQLiteExpressionNameColumnUpdate();

            update.ApplyUpdate(_engine, runner, null);
            // The update is applied twice, and the second run must not add the column again.
            update.ApplyUpdate(_engine, runner, null);

            var names = new List<string>();
            using (var reader = runner.ExecuteReader(SQLiteCommandData.BuildPragmaCommand("tblTemplatesJournal")))
            {
                while (reader.Read())
                    names.Add((string)reader["name"]);
            }
            Assert.Equal(new[] { "clmnGuid", "clmnTimestamp", "clmnExpressionUniqueName" }, names);
        }

        [Fact]
        public void GuidUpdate_KeepsTheRowsOfATableWithNoStorableColumns()
        {
            var runner = _engine.CreateRunner();
            var template = new Template();
            template.Schemes.Add(new TableScheme("T", new ColumnCollection()));
            // The SQL table is named after the scheme's UniqueName.
            var table = template.Schemes[0].UniqueName;
            runner.ExecuteCommand(new SQLiteCommandData($"CREATE TABLE {table}(clmnId INTEGER PRIMARY KEY)"));
            runner.ExecuteCommand(new SQLiteCommandData($"INSERT INTO {table}(clmnId) VALUES (1), (2)"));

            // The scheme has no columns, yet the update must keep both rows and give each a Guid.
            // The assertion expects the ids as text, 1 and 2.
            new ContentGuidsSQLiteDatabaseUpdate().ApplyUpdate(_engine, runner, template);

            var guids = new List<string>();
            using (var reader = runner.ExecuteReader(new SQLiteCommandData($"SELECT {TableScheme.GuidColumnName} FROM {table}")))
            {
                while (reader.Read())
                    guids.Add((string)reader[0]);
            }
            Assert.Equal(new[] { "1", "2" }, guids);
        }

        [Fact]
        public void TemplateJournal_DeletingAnElementRetiresItsEarlierRecordsOnly()
        {
            var runner = _engine.CreateRunner();
            runner.ExecuteCommand(SQLiteCommandData.BuildCreateTemplateJournalTableIfNotExistCommand());
            var adapter = new SQLiteTableAdapter(_engine);
            adapter.AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Guid = "1", TimeStamp = 1, TableUniqueName = "t", Action = DatabaseTemplateAction.ReportRenamed, Element1UniqueName = "rep1" }, runner);
            adapter.AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Guid = "2", TimeStamp = 2, TableUniqueName = "t", Action = DatabaseTemplateAction.ReportRenamed, Element1UniqueName = "rep2" }, runner);

            // Deleting rep1 at time 3 retires record 1, which renamed rep1. Record 2 concerns rep2
            // and stays.
            adapter.AddTemplateJournalRecord(new DatabaseTemplateJournalRecord { Guid = "3", TimeStamp = 3, TableUniqueName = "t", Action = DatabaseTemplateAction.Deleted, Element1UniqueName = "rep1" }, runner);

            var actual = adapter.ReadInternalTemplateJournal(_engine, 0).Select(r => r.Guid).ToList();
            Assert.DoesNotContain("1", actual);
            Assert.Contains("2", actual);
        }

        [Fact]
        public void InternalJournal_ARetryAfterAFailedReadReturnsEachRecordOnce()
        {
            var runner = _engine.CreateRunner();
            runner.ExecuteCommand(SQLiteCommandData.BuildCreateJournalTableIfNotExistCommand());
            var adapter = new SQLiteTableAdapter(_engine);
            adapter.AddJournalRecord(new DatabaseJournalRecord { Guid = "1", TimeStamp = 1, TableUniqieName = "t", RecordGuid = "a" }, runner);
            adapter.AddJournalRecord(new DatabaseJournalRecord { Guid = "2", TimeStamp = 2, TableUniqieName = "t", RecordGuid = "b" }, runner);
            // The second record cannot be read until its action is set again, after the first attempt.
            runner.ExecuteCommand(new SQLiteCommandData("UPDATE tblJournal SET clmnAction = NULL WHERE clmnGuid = '2'"));
            // A separate runner restores the action after 250 ms, while ReadInternalJournal is
            // still waiting on record 2. The read must retry until that record becomes readable.
            var repair = Task.Run(() =>
            {
                Thread.Sleep(250);
                _engine.CreateRunner().ExecuteCommand(new SQLiteCommandData("UPDATE tblJournal SET clmnAction = 0 WHERE clmnGuid = '2'"));
            });

            // Record 1 was read on the first attempt, and the retry must not return it again, so
            // the result is exactly 1, 2.
            var actual = adapter.ReadInternalJournal(_engine, 0).Select(r => r.Guid).ToList();
            repair.Wait();
            // This parameter write and the reconnect check that the retried read left later writes
            // committable.
            adapter.SetParameter(_engine, null, "later", "kept");
            _engine.Dispose();
            _engine.ConnectToDatabase(_path);

            Assert.Equal(new[] { "1", "2" }, actual);
            Assert.Equal("kept", adapter.GetParameter(_engine, "later", null));
        }

        [Fact]
        public void JournalIterator_ThatFailsToStart_ReleasesTheLocker()
        {
            var locker = new object();

            // No journal table exists, so starting the iterator fails.
            Assert.Throws<SQLiteCommonException>(() => new SQLiteTableAdapter(_engine).GetJournalIterator(_engine, locker));

            var free = false;
            // Monitor is reentrant, so the check runs on another thread, where TryEnter succeeds
            // only if the failing call released the locker.
            var other = new Thread(() => free = Monitor.TryEnter(locker));
            other.Start();
            // Join waits for the thread, so free is read only after TryEnter has run.
            other.Join();
            Assert.True(free);
        }
    }
}
