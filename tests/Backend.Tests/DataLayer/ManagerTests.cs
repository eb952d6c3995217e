/*
 * Tests DatabaseManager on real database files: creating, opening, listing, renaming, attaching
 * and deleting databases, editing templates and table schemes, writing rows and reading them back,
 * calculated columns, the table cache, and registers and charts. Most tests make their changes
 * through one manager and then read the results through a later NewManager call. That way the
 * assertions check what was written to the store, not only what one manager holds. AddRow gives
 * the tests a one-line way to add a row with a single column set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarteTo.DataManager.DataLayer;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Data.Aggregation;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.Template.FormControls;
using Xunit;

namespace Backend.Tests.DataLayer
{
    /// <summary>
    /// The database managers through their public calls, each test on its own temporary folder,
    /// with the file system service registered as the library's caller does.
    /// </summary>
    public class ManagerTests : TempStore
    {
        /// <summary>
        /// Converts the plain value through the column's own meta type, so the stored value has
        /// that column's type. It then adds the row and returns it so callers can use its RowId or
        /// change it later.
        /// </summary>
        private static DataRow AddRow(DatabaseManager manager, Table table, string column, string value)
        {
            var row = table.NewRow();
            row[column] = table.Columns[column].MetaType.LoadFromElementaryType(value);
            manager.AddDataRow(row, true);
            return row;
        }

        [Fact]
        public void CreatesOpensAndListsADatabaseOnAnEmptyFolder()
        {
            var created = NewManager().CreateDatabaseWithDefaultStructure(Settings("Books"));

            var manager = NewManager();
            manager.OpenDatabase(created.UniqueName);

            Assert.Equal("Books", manager.CurrentDatabase.Caption);
            // Assert.Single also fails if any other database is listed, so the test needs the
            // folder to start empty.
            var listed = Assert.Single(manager.GetDatabasesList());
            Assert.Equal(created.UniqueName, listed.UniqueName);
            Assert.Equal("Books", listed.Caption);
        }

        [Fact]
        public void CreatesRenamesAttachesAndDeletesDatabases_RefusingAForeignFile()
        {
            var manager = NewManager();
            // The one-table template makes the attached copy of A recognizable later: it must show
            // a single table with the caption Books.
            var template = new Template();
            template.Schemes.Add(new TableScheme("Books", new ColumnCollection { TextColumn("clmnTitle") }));
            var a = manager.CreateDatabaseWithTemplate(Settings("A"), template);
            var b = manager.CreateDatabaseWithDefaultStructure(Settings("B"));

            manager.RenameDatabase(a.UniqueName, "A2");
            // B is renamed by editing the settings list and saving it back, the second way a
            // caption can change besides RenameDatabase.
            var settings = manager.LoadBasesSettings();
            settings.Single(x => x.UniqueName == b.UniqueName).DatabaseCaption = "B2";
            manager.UpdateBasesSettings(settings);
            var copy = Path.Combine(Folder, "copy.db");
            // A settings entry gives the database file through its "DatabasePath" key; copying A's
            // file yields a file the manager accepts when it is attached.
            File.Copy((string)settings.Single(x => x.UniqueName == a.UniqueName)["DatabasePath"], copy);
            var c = manager.AttachDatabase(new SQLiteDatabaseSettings { DatabaseCaption = "C", DatabasePath = copy });
            var foreign = Path.Combine(Folder, "foreign.db");
            File.WriteAllBytes(foreign, new byte[0]);
            var refused = Assert.Throws<ArgumentException>(() => manager.AttachDatabase(new SQLiteDatabaseSettings { DatabaseCaption = "F", DatabasePath = foreign }));

            Assert.StartsWith("Database file is not correct", refused.Message);
            var text = Path.Combine(Folder, "text.db");
            File.WriteAllText(text, "hello, this is not a database");
            refused = Assert.Throws<ArgumentException>(() => manager.AttachDatabase(new SQLiteDatabaseSettings { DatabaseCaption = "T", DatabasePath = text }));
            Assert.StartsWith("Database file is not correct", refused.Message);
            // Captions are sorted before comparing, so the order in which the list is returned
            // doesn't matter; A2 and B2 show that both kinds of rename were saved.
            Assert.Equal(new[] { "A2", "B2", "C" }, NewManager().GetDatabasesList().Select(x => x.Caption).OrderBy(x => x));
            Assert.Equal("Books", manager.GetTableDescriptors(c.UniqueName).Single().Caption);
            // Deleting the attached database removes its copied file as well, and leaves A in
            // place.
            manager.DeleteDatabase(c.UniqueName);
            Assert.False(File.Exists(copy));
            Assert.False(manager.CheckDatabaseExists(c.UniqueName));
            Assert.True(manager.CheckDatabaseExists(a.UniqueName));
        }

        [Fact]
        public void RelativeManagerKeepsPathsRelativeToTheApplicationFolder()
        {
            // Only the temp folder's own name is passed, so the manager is given a relative path.
            var relative = Path.GetFileName(Folder);
            var manager = NewManager(relative);
            var db = manager.CreateDatabaseWithDefaultStructure(Settings("Rel")).UniqueName;

            var path = (string)manager.LoadBasesSettings().Single()["DatabasePath"];
            Assert.False(Path.IsPathRooted(path));
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), path)));
            Assert.False(File.Exists(path));
            var reopened = NewManager(relative);
            reopened.OpenDatabase(db);
            Assert.Equal("Rel", reopened.CurrentDatabase.Caption);
        }

        [Fact]
        public void TemplateEditsChangeTablesAndKeepTheStoredRows()
        {
            var manager = NewManager();
            var db = manager.CreateDatabaseWithDefaultStructure(Settings("D")).UniqueName;
            var books = manager.CreateNewTable(db, "Books").Scheme.UniqueName;
            // Each edit starts again from the template the manager has stored, so every step
            // builds on the one saved before it.
            var template = manager.GetTemplate(db).Clone();
            // A column is added to the table by putting a ColumnFormControl on the table's first
            // edit form and saving the template.
            template.GetSchemeByName(books).EditForms[0].Controls.Add(new ColumnFormControl { Column = TextColumn("clmnTitle") });
            manager.UpdateTemplate(db, books, template, false);
            // The row is written before the later scheme edits, so the final checks show it
            // survives them.
            AddRow(manager, manager.GetTable(db, books, null), "clmnTitle", "Dune");

            template = manager.GetTemplate(db).Clone();
            var controls = template.GetSchemeByName(books).EditForms[0].Controls;
            controls.Add(new ColumnFormControl { Column = TextColumn("clmnAuthor") });
            controls.Add(new ColumnFormControl { Column = TextColumn("clmnYear") });
            manager.UpdateTemplate(db, books, template, true);
            var scheme = manager.GetTemplate(db).Clone().GetSchemeByName(books);
            controls = scheme.EditForms[0].Controls;
            controls.Remove(controls.OfType<ColumnFormControl>().Single(x => x.Column.UniqueName == "clmnYear"));
            // A child table is made by a scheme whose ParentUniqueName is Books, placed on the
            // parent's form through a ChildTableFormControl.
            var chapters = new TableScheme("Chapters", new ColumnCollection { TextColumn("clmnName") }) { ParentUniqueName = books };
            controls.Add(new ChildTableFormControl { Table = chapters });
            manager.UpdateTableScheme(db, scheme);
            template = manager.GetTemplate(db).Clone();
            var authors = new TableScheme("Authors", new ColumnCollection());
            template.Schemes.Add(authors);
            // Adding a table through ApplyChanges takes both a list of changes naming the new
            // scheme and a template that already contains it.
            manager.ApplyChanges(db, new List<TableSchemeChanges> { new TableSchemeChanges { Action = TableUpdateAction.Add, Scheme = authors } }, template);
            manager.ChangeTableCaption(db, books, "Novels");
            manager.ChangeTableIcon(db, books, new byte[] { 1 });
            manager.ChangeDatabaseIcon(db, new byte[] { 2 });
            var view = new TableViewSettings();
            view.TableAggregationSettings.ColumnAggregateFunctions["clmnTitle"] = new AggregateFunction { FunctionType = AggregateFunctionType.Count };
            manager.UpdateTableViewSettings(db, books, view);
            var copy = manager.DuplicateTable(db, "Copy", books).Scheme;
            Assert.Equal(0, manager.GetTableItemCount(copy.GetChildSchemes().Single().UniqueName));
            manager.RemoveTable(db, copy.UniqueName);

            var reopened = NewManager();
            var row = Assert.Single(reopened.GetTable(db, books, null).Rows);
            Assert.Equal("Dune", row["clmnTitle"].ToString());
            // clmnAuthor was added after the row was stored, yet the old row reads back a value
            // that is not null for it.
            Assert.False(row["clmnAuthor"].IsNull);
            Assert.Equal(new[] { "clmnTitle", "clmnAuthor" }, reopened.GetTableScheme(db, books).Columns.Select(x => x.UniqueName));
            Assert.Equal(AggregateFunctionType.Count, reopened.GetTableScheme(db, books).TableViews.Default.TableAggregationSettings.ColumnAggregateFunctions["clmnTitle"].FunctionType);
            Assert.Equal(new[] { "Novels", "Authors" }, reopened.GetTableDescriptors(db).Select(x => x.Caption));
            // GetTableItemCount takes only a table's unique name, with no database name.
            Assert.Equal(new[] { 0L, 0L }, new[] { chapters.UniqueName, authors.UniqueName }.Select(reopened.GetTableItemCount));
            Assert.Equal(new byte[] { 1 }, ((GarteTo.DataManager.Model.Types.CustomImageHolder)reopened.GetTableScheme(db, books).ImageHolder).Image);
            Assert.Equal(new byte[] { 2 }, ((GarteTo.DataManager.Model.Types.CustomImageHolder)reopened.GetTemplate(db).ImageHolder).Image);
        }

        [Fact]
        public void TemplateDiff_JournalsAChangedColumn_AndAnInsertedItemIsNoReorder()
        {
            var manager = NewManager();
            var scheme = new TableScheme("T", new ColumnCollection { TextColumn("clmnA") });
            var list = new SimpleDropdownValueItemsDescriptor { UniqueName = "dd" };
            list.DropdownValues.Add(new SimpleDropdownValue { ItemId = "a", Value = "A" });
            list.DropdownValues.Add(new SimpleDropdownValue { ItemId = "b", Value = "B" });
            scheme.DropdownCollection.Add(list);
            var template = new Template();
            template.Schemes.Add(scheme);
            var db = manager.CreateDatabaseWithTemplate(Settings("J"), template).UniqueName;

            var changed = manager.GetTemplate(db).Clone();
            var changedScheme = changed.GetSchemeByName(scheme.UniqueName);
            // Only the column's Name changes; its UniqueName stays the same, and this is journaled
            // as ColumnRenamed.
            changedScheme.EditForms[0].Controls.OfType<ColumnFormControl>().Single().Column.Name = "Renamed";
            // Inserting at index 1 puts x between a and b and shifts b from index 1 to 2. It must
            // still be journaled only as an added item, not as an order change.
            changedScheme.DropdownCollection[0].DropdownValues.Insert(1, new SimpleDropdownValue { ItemId = "x", Value = "X" });
            manager.UpdateTemplate(db, scheme.UniqueName, changed, false);

            // Journal records are read from 0, which gives every record the database has so far.
            var actions = manager.GetInternalTemplateJournalRecords(db, 0).Select(x => x.Action).ToList();
            Assert.Contains(DatabaseTemplateAction.ColumnRenamed, actions);
            Assert.Contains(DatabaseTemplateAction.SimpleDropdownColumnItemAdded, actions);
            Assert.DoesNotContain(DatabaseTemplateAction.SimpleDropdownColumnOrderChanged, actions);
        }

        [Fact]
        public void RowsAreAddedReadUpdatedAndRemoved_WithWhatDependsOnThem()
        {
            var manager = NewManager();
            var authors = new TableScheme("Authors", new ColumnCollection { TextColumn("clmnName") });
            // The Books relation column points at the clmnName column of Authors.
            var relation = new RelationMetaType();
            relation.RelationDescriptor.UniqueTableName = authors.UniqueName;
            relation.RelationDescriptor.UniqueColumnName = "clmnName";
            var books = new TableScheme("Books", new ColumnCollection { TextColumn("clmnTitle"), new Column { UniqueName = "clmnAuthor", MetaType = relation }, new Column { UniqueName = "clmnCover", MetaType = new BlobMetaType() } });
            var chapters = new TableScheme("Chapters", new ColumnCollection { TextColumn("clmnName") }) { ParentUniqueName = books.UniqueName };
            books.EditForms[0].Controls.Add(new ChildTableFormControl { Table = chapters });
            var template = new Template();
            template.Schemes.Add(authors);
            template.Schemes.Add(books);
            var db = manager.CreateDatabaseWithTemplate(Settings("R"), template).UniqueName;

            var author = AddRow(manager, manager.GetTable(db, authors.UniqueName, null), "clmnName", "Herbert");
            var book = manager.GetTable(db, books.UniqueName, null).NewRow();
            book["clmnTitle"] = new StringMetaType().LoadFromElementaryType("Dune");
            // The relation value is built from the author's RowId. After UpdateRelations, the book
            // shows the target row's clmnName text, here "Herbert".
            book["clmnAuthor"] = relation.LoadFromElementaryType(author.RowId);
            manager.AddDataRow(book, true);
            manager.UpdateRelations(book);
            Assert.Equal("Herbert", book["clmnAuthor"].ToString());
            var chapter = manager.GetTable(db, chapters.UniqueName, book.RowId).NewRow();
            // This overload adds the chapter by database name; the chapter's table was taken with
            // the book's RowId as parent.
            manager.AddDataRow(db, chapter, true, 0);
            book["clmnTitle"] = new StringMetaType().LoadFromElementaryType("Dune Messiah");
            // Only the columns listed are written back, here the title.
            manager.UpdateDataRow(book, new[] { "clmnTitle" });
            manager.WriteFieldValue(db, author, "clmnName", "Frank Herbert", true);
            var connection = manager.GetTableConnection(new TableID(books.UniqueName, new DatabaseID(db)));
            // Raw bytes go straight into the blob column through the table's connection, skipping
            // the meta type.
            connection.SetRawFieldValue(new byte[] { 1, 2, 3 }, "clmnCover", book.RowId);
            // Three requests: the first two bytes of the three-byte cover, giving {1, 2}; the size
            // of the title, which is set; and the size of the chapter's name, which was never set,
            // so the expected HasValue values are true, true, false.
            var states = new List<FieldStateRequest>
            {
                new FieldStateRequest { TableUniqueName = books.UniqueName, ColumnUniqueName = "clmnCover", RowId = book.RowId, Request = StateRequest.GetPrefix, PrefixLength = 2 },
                new FieldStateRequest { TableUniqueName = books.UniqueName, ColumnUniqueName = "clmnTitle", RowId = book.RowId, Request = StateRequest.GetSize },
                new FieldStateRequest { TableUniqueName = chapters.UniqueName, ColumnUniqueName = "clmnName", RowId = chapter.RowId, Request = StateRequest.GetSize }
            };
            manager.RequestFieldStates(states);

            Assert.Equal("Frank Herbert", NewManager().GetTable(db, books.UniqueName, null).Rows.Single()["clmnAuthor"].ToString());
            Assert.Equal("Dune Messiah", manager.ReadFieldValue<string>(db, book, "clmnTitle"));
            Assert.Equal(new[] { book.RowId }, connection.LoadAllRows().Select(x => x.RowId));
            Assert.Equal(new[] { true, true, false }, states.Select(x => x.HasValue));
            Assert.Equal(new byte[] { 1, 2 }, states[0].Prefix);
            // The book refers to the author, so Books is the only table listed as pointing at that
            // author's row.
            Assert.Equal(new[] { books.UniqueName }, manager.FindTablesWithRelationToRecord(authors.UniqueName, author.RowId));
            // Removing the author keeps the book but clears its raw relation value to null.
            manager.RemoveDataRow(author);
            Assert.Null(manager.GetRawFieldValue(db, books.UniqueName, "clmnAuthor", book.RowId));
            // Removing the book also removes its chapter, leaving the child table with no rows.
            manager.RemoveDataRow(book);
            Assert.Equal(0, manager.GetTableItemCount(chapters.UniqueName));
            Assert.Empty(manager.GetFullTable(db, books.UniqueName).Rows);
        }

        [Fact]
        public void CalculatedColumnFollowsARowAddedAndUpdatedThroughTheCache()
        {
            var manager = NewManager();
            var number = new NumberMetaType();
            // The expression names the columns by Name ("Qty", "Price"), not by UniqueName.
            var parts = new TableScheme("Parts", new ColumnCollection
            {
                new Column { UniqueName = "clmnQty", Name = "Qty", MetaType = number },
                new Column { UniqueName = "clmnPrice", Name = "Price", MetaType = number },
                new Column { UniqueName = "clmnTotal", Name = "Total", MetaType = new CalculatableMetaType { Expression = "Qty * Price" } }
            });
            var template = new Template();
            template.Schemes.Add(parts);
            var db = manager.CreateDatabaseWithTemplate(Settings("P"), template).UniqueName;

            var row = manager.GetTable(db, parts.UniqueName, null).NewRow();
            row["clmnQty"] = number.LoadFromElementaryType(12.0);
            row["clmnPrice"] = number.LoadFromElementaryType(0.5);
            manager.AddDataRow(row, true);
            // 12 × 0.5 = 6 after the add; after the update, 20 × 0.5 = 10. GetTable may return the
            // cached table, so the total must be refreshed there too.
            Assert.Equal("6", manager.GetTable(db, parts.UniqueName, null).Rows.Single()["clmnTotal"].ToString());
            row["clmnQty"] = number.LoadFromElementaryType(20.0);
            manager.UpdateDataRow(row, new[] { "clmnQty" });
            Assert.Equal("10", manager.GetTable(db, parts.UniqueName, null).Rows.Single()["clmnTotal"].ToString());
        }

        [Fact]
        public void FloatAndDateSqlLiteralsAreTheStoredValues()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so getting "1.5" shows that the SQL literal does
            // not depend on the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var number = new NumberMetaType();
                var date = new DateMetaType();
                Assert.Equal("1.5", number.WrapToSqlValue(number.LoadFromElementaryType(1.5)));
                // The date literal must be the same long number that was loaded, unchanged.
                Assert.Equal("638000000000000000", date.WrapToSqlValue(date.LoadFromElementaryType(638000000000000000L)));
            }
            finally
            {
                // The previous culture is restored even if an assertion fails, so later code on
                // this thread is not affected.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TablesComeFromTheCacheUntilItIsCleared()
        {
            var manager = NewManager();
            var db = manager.CreateDatabaseWithDefaultStructure(Settings("C")).UniqueName;
            var table = manager.CreateNewTable(db, "T").Scheme.UniqueName;

            var first = manager.GetTable(db, table, null);
            var row = first.NewRow();
            manager.AddDataRow(row);

            // Until the cache is cleared, GetTable returns the same table object, and the added
            // row is the very object that was passed in.
            Assert.Same(first, manager.GetTable(db, table, null));
            Assert.Same(row, first.Rows.Single());
            // The cache entry is named by table and parent id, null here as in the GetTable calls.
            manager.ClearCacheFor(table, null);
            var second = manager.GetTable(db, table, null);
            Assert.NotSame(first, second);
            // The new table object reloads the row from storage, which shows that AddDataRow with
            // no flag wrote it.
            Assert.Equal(row.RowId, second.Rows.Single().RowId);
            manager.ClearCache();
            // ClearCache drops every cached table, not only this one.
            Assert.NotSame(second, manager.GetTable(db, table, null));
        }

        [Fact]
        public void RegistersAndChartsAreCreatedRenamedAndRemoved()
        {
            var manager = NewManager();
            var db = manager.CreateDatabaseWithDefaultStructure(Settings("G")).UniqueName;
            var kept = manager.CreateNewRegister(db, "Sales");
            var removed = manager.CreateNewRegister(db, "Old");
            var chart = manager.CreateNewChart(db, "Trend");
            var removedChart = manager.CreateNewChart(db, "Old");

            manager.ChangeRegisterCaption(db, kept.UniqueName, "Sales by year");
            manager.ChangeChartCaption(db, chart.UniqueName, "Trend by year");
            manager.RemoveRegister(db, removed.UniqueName);
            manager.RemoveChart(db, removedChart.UniqueName);
            var register = new Register { UniqueName = kept.UniqueName, Title = "Sales per year" };
            manager.UpdateRegister(db, register);

            var template = NewManager().GetTemplate(db);
            Assert.Equal(new[] { "Sales per year" }, template.Registers.Select(x => x.Title));
            Assert.Equal(new[] { "Trend by year" }, template.Charts.Select(x => x.Title));
        }
    }
}
