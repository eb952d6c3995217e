/*
 * Tests the template gallery and the demo bases through a RelativeDatabaseManager that TempStore
 * creates on a fresh temporary folder; xUnit builds a new class instance for each test, so no
 * state passes between tests. The first test checks the gallery list: one blank entry, then 24
 * built-in entries. It then adds, renames and removes user templates, which the list places after
 * those 25 fixed entries. The second test creates databases from a built-in and a stored template
 * and reads their tables back. The third loads the demo bases and checks their rows, some typed
 * values and the progress callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.DataLayer;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using Xunit;

namespace Backend.Tests.DataLayer
{
    /// <summary>
    /// The template gallery (built-in and stored templates) and the demo bases, through a
    /// RelativeDatabaseManager on its own temporary folder.
    /// </summary>
    public class GalleryTests : TempStore
    {
        /// <summary>
        /// One manager per test instance, created in the constructor; TempStore keeps it and
        /// disposes it with the folder.
        /// </summary>
        private readonly RelativeDatabaseManager _manager;

        public GalleryTests()
        {
            _manager = NewManager();
        }

        [Fact]
        public void Gallery_ListsBlankAndTheBuiltInTemplates_StoresRenamesAndRemovesUserTemplates()
        {
            var builtIn = _manager.GetStoredTemplatesList();

            // 25 is the blank entry plus 24 built-ins; the Skip(25) calls below depend on this
            // count to reach the user templates.
            Assert.Equal(25, builtIn.Length);
            Assert.IsType<BlankTemplateDescriptor>(builtIn[0]);
            Assert.Empty(builtIn[0].GetTemplate().Schemes);
            foreach (var descriptor in builtIn.Skip(1))
            {
                // Each resource holds one table named after its entry.
                var template = descriptor.GetTemplate();
                // Single throws unless the built-in template has exactly one table.
                Assert.Equal(descriptor.UniqueName, template.Schemes.Single().Title);
                Assert.NotEmpty(template.Schemes[0].Columns);
                // The descriptor's image resource name must match the resource name held by its
                // template's image holder.
                Assert.Equal(((BuiltInStoredTemplateDescriptor)descriptor).ImageResourceName, ((BuiltInImageHolder)template.ImageHolder).ResourceName);
            }
            // None of the fixed entries may be deleted; stored templates can be (see the
            // GetCanBeDeleted check below).
            Assert.All(builtIn, descriptor => Assert.False(descriptor.GetCanBeDeleted()));

            var wine = builtIn.Single(t => t.UniqueName == "Wine").GetTemplate();
            // A copy of a built-in template is stored under a new caption; AddStoredTemplate
            // returns its descriptor.
            var added = _manager.AddStoredTemplate("My wine", wine);
            // An empty Template with no tables can also be stored.
            _manager.AddStoredTemplate("Other", new Template());
            // After the 25 fixed entries come only the user templates, in the order they were
            // added.
            var stored = _manager.GetStoredTemplatesList().Skip(25).ToArray();
            Assert.Equal(new[] { "My wine", "Other" }, stored.Select(t => t.Caption));
            // The descriptor returned by AddStoredTemplate and the one in the list share a unique
            // name.
            Assert.Equal(added.UniqueName, stored[0].UniqueName);
            Assert.True(stored[0].GetCanBeDeleted());
            // The stored template comes back with the same column names as the built-in it was
            // copied from.
            Assert.Equal(wine.Schemes[0].Columns.Select(c => c.Name), stored[0].GetTemplate().Schemes[0].Columns.Select(c => c.Name));

            // Renaming changes only the caption; the check below shows the table title is
            // unchanged.
            _manager.RenameStoredTemplate(stored[0], "Cellar");
            _manager.RemoveStoredTemplate(stored[1]);

            stored = _manager.GetStoredTemplatesList().Skip(25).ToArray();
            Assert.Equal("Cellar", stored.Single().Caption);
            Assert.Equal(wine.Schemes[0].Title, stored[0].GetTemplate().Schemes[0].Title);
        }

        [Fact]
        public void CreateDatabaseWithTemplate_FromABuiltInAndAStoredTemplate_GivesTheirTables()
        {
            // The built-in template is found by UniqueName; the stored one below is found by
            // Caption, because its unique name is assigned by AddStoredTemplate.
            var books = _manager.GetStoredTemplatesList().Single(t => t.UniqueName == "Books").GetTemplate();
            _manager.AddStoredTemplate("Two tables", TwoTables());
            var stored = _manager.GetStoredTemplatesList().Single(t => t.Caption == "Two tables");

            var fromBuiltIn = _manager.CreateDatabaseWithTemplate(Settings("My books"), books);
            var fromStored = _manager.CreateDatabaseWithTemplate(Settings("Mine"), stored.GetTemplate());

            // The database list keeps creation order.
            Assert.Equal(new[] { "My books", "Mine" }, _manager.GetDatabasesList().Select(d => d.Caption));
            // Tables are addressed by database and scheme unique names, and the template's scheme
            // names carry over into the new database.
            var booksTable = _manager.GetFullTable(fromBuiltIn.UniqueName, books.Schemes[0].UniqueName);
            Assert.Equal(books.Schemes[0].Columns.Select(c => c.UniqueName), booksTable.Columns.Select(c => c.UniqueName));
            // A database created from a template starts with no rows.
            Assert.Empty(booksTable.Rows);
            Assert.Equal(new[] { "Clients", "Visits" }, _manager.GetTemplate(fromStored.UniqueName).Schemes.Select(s => s.Title));
        }

        [Fact]
        public void AddDemoBases_AddsTheSixBasesWithTheirRows_ProgressRisesTo100()
        {
            var progress = new List<double>();

            // progress.Add is the callback, so every reported value is collected in order.
            _manager.AddDemoBases(new SQLiteDatabaseSettings(), progress.Add);

            var bases = _manager.GetDatabasesList();
            // The indexes used below (0 Books, 2 and 4 the two-table bases, 3 People) depend on
            // this order.
            Assert.Equal(new[] { "Books", "Flowers", "Orders (Advanced)", "People", "Invoices", "Places" }, bases.Select(b => b.Caption));
            Assert.All(bases, b => Assert.StartsWith("SB", b.UniqueName));
            foreach (var demoBase in bases)
            {
                foreach (var scheme in _manager.GetTemplate(demoBase.UniqueName).Schemes)
                    Assert.NotEmpty(_manager.GetFullTable(demoBase.UniqueName, scheme.UniqueName).Rows);
            }
            // Orders (Advanced) and Invoices each have two tables.
            Assert.Equal(new[] { 2, 2 }, new[] { bases[2], bases[4] }.Select(b => _manager.GetTemplate(b.UniqueName).Schemes.Count));

            // Text, number, boolean, date and empty values come back as written.
            var people = _manager.GetTemplate(bases[3].UniqueName).Schemes[0];
            // Column 0 holds the name; Single fails if "Peter Clark" appears zero times or more
            // than once.
            var peter = _manager.GetFullTable(bases[3].UniqueName, people.UniqueName).Rows.Single(r => r[people.Columns[0].UniqueName].ToString() == "Peter Clark");
            // Column 4 is a date and comes back as a DateTime; column 3 is empty and reads as
            // null.
            Assert.Equal(new DateTime(2022, 6, 20), peter[people.Columns[4].UniqueName].Value);
            Assert.True(peter[people.Columns[3].UniqueName].IsNull);
            var books = _manager.GetTemplate(bases[0].UniqueName).Schemes[0];
            var hobbit = _manager.GetFullTable(bases[0].UniqueName, books.UniqueName).Rows.Single(r => r[books.Columns[0].UniqueName].ToString() == "The Hobbit");
            // The year comes back as a double (1937d), not an int, so the comparison through
            // object equality needs the d suffix.
            Assert.Equal(new object[] { "J. R. R. Tolkien", 1937d, true }, new[] { 1, 2, 3 }.Select(i => hobbit[books.Columns[i].UniqueName].Value));

            // The sequence equals its sorted copy, so reported progress never goes down.
            Assert.Equal(progress.OrderBy(p => p), progress);
            // The last reported value is 100, compared to three decimal places.
            Assert.Equal(100, progress.Last(), 3);
        }

        /// <summary>
        /// Two tables, Clients and Visits, each with a single text column. Test 60 stores this
        /// template and checks the table titles of a database created from it.
        /// </summary>
        private static Template TwoTables()
        {
            var template = new Template();
            template.Schemes.Add(new TableScheme("Clients", new ColumnCollection { TextColumn("clmnName") }));
            template.Schemes.Add(new TableScheme("Visits", new ColumnCollection { TextColumn("clmnDay") }));
            return template;
        }
    }
}
