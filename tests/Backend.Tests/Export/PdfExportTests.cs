/*
 * Each test builds a small database with ExportDatabase, exports one table through the filter the
 * factory creates into a memory stream, and reads the bytes back with PdfText to check text, page
 * count, page size, images and link targets. CreateBooks and CreateWithRow set up the schemes and
 * rows. Export sets the export kind, page size and demo mode. It passes an AppServices object as
 * the service provider, so the filter reaches the database manager, fonts, row height, form kind
 * and related columns through that one object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarteTo.Core.Localization;
using GarteTo.DataManager.DataExchange.Export;
using GarteTo.DataManager.Export.Pdf;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Data.Aggregation;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.Template.FormControls;
using Xunit;
using Template = GarteTo.DataManager.Model.Template.Template;

namespace Backend.Tests.Export
{
    /// <summary>
    /// The PDF export as the app runs it: a filter from PdfExportFilterFactory writes a table of
    /// a database into a stream, with the services the app hands in; the PDF is read back.
    /// </summary>
    public class PdfExportTests
    {
        /// <summary>
        /// Every font name except UnreadableFont resolves to this one path, so all exported text
        /// uses the same font file.
        /// </summary>
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        /// <summary>
        /// A font name whose file the app's font provider fails to read.
        /// </summary>
        private const string UnreadableFont = "Unreadable";

        /// <summary>
        /// Picture bytes stored in every book's cover column; the tests only count the images the
        /// export places, never their content.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

        /// <summary>
        /// Book i is published on this value plus i days; the asserts format the same value with
        /// Convert.ToString to find it in the PDF.
        /// </summary>
        private static readonly DateTime Published = new DateTime(2024, 3, 15);

        /// <summary>
        /// The app's services the export asks for.
        /// </summary>
        private class AppServices : IServiceProvider, IFontProvider, ISettingsInfoProvider, IFormKindProvider, IRelatedColumnResolver
        {
            /// <summary>
            /// Export sets this to the database's manager; GetService hands it out for
            /// IDatabaseManagerCore.
            /// </summary>
            public IDatabaseManagerCore DatabaseManager { get; set; }

            public object GetService(Type serviceType)
            {
                // IDatabaseManagerCore maps to the manager; any other type this object implements,
                // such as IFontProvider, maps to this instance; anything else gets null.
                return serviceType == typeof(IDatabaseManagerCore) ? DatabaseManager : serviceType.IsInstanceOfType(this) ? this : null;
            }

            public string GetFontFilePath(string fontName)
            {
                // The IOException carries an UnauthorizedAccessException inside, and
                // AFailureWithAnInnerExceptionReachesTheCaller checks that both arrive at the test
                // unchanged.
                if (fontName == UnreadableFont)
                    throw new IOException("Font file unreadable", new UnauthorizedAccessException());
                return FontFile;
            }

            /// <summary>
            /// A constant, so the row height the export reads does not depend on any app settings.
            /// </summary>
            public double RowHeight
            {
                get { return 20; }
            }

            /// <summary>
            /// Tablet matches the form CreateBooks lays out in EditForms[0], so cards follow that
            /// layout.
            /// </summary>
            public FormKind GetCurrentFormKind()
            {
                return FormKind.Tablet;
            }

            /// <summary>
            /// No column in these schemes relates to another table, so every lookup answers null.
            /// </summary>
            public Column GetRelatedColumn(string tableUniqueName, string columnUniqueName)
            {
                return null;
            }
        }

        /// <summary>
        /// Books with text, number, date, link and picture columns, and a child table of chapters
        /// on the tablet form. Book i has 10 * i pages and chapters "Chapter i.1" and "Chapter i.2".
        /// </summary>
        private static ExportDatabase CreateBooks(int count, out TableScheme books)
        {
            // The form below picks columns by index: 0 title, 1 pages, 2 published, 3 site, 4
            // mail, 5 cover, 6 scan; reordering this list moves controls on the card.
            var columns = new ColumnCollection
            {
                new Column { UniqueName = "clmnTitle", MetaType = new StringMetaType { Caption = "Title" } },
                new Column { UniqueName = "clmnPages", MetaType = new NumberMetaType { Caption = "Pages" } },
                new Column { UniqueName = "clmnPublished", MetaType = new DateMetaType { Caption = "Published" } },
                new Column { UniqueName = "clmnSite", MetaType = new HyperlinkMetaType { Caption = "Site" } },
                new Column { UniqueName = "clmnMail", MetaType = new EmailMetaType { Caption = "Mail" } },
                new Column { UniqueName = "clmnCover", MetaType = new PictureMetaType { Caption = "Cover" } },
                new Column { UniqueName = "clmnScan", MetaType = new FileMetaType { Caption = "Scan" } }
            };
            books = new TableScheme("Books", columns);
            // Only the books scheme goes into the template; the chapters scheme is tied to it by
            // ParentUniqueName here and by the child table control on the form.
            var chapters = new TableScheme("Chapters", new ColumnCollection { new Column { UniqueName = "clmnName", MetaType = new StringMetaType { Caption = "Chapter" } } });
            chapters.ParentUniqueName = books.UniqueName;
            // Summing pages in the default view gives the table export its footer value, 280 for
            // seven books.
            books.TableViews.Default.TableAggregationSettings.ColumnAggregateFunctions["clmnPages"] = new AggregateFunction { FunctionType = AggregateFunctionType.Sum };

            // The tablet form: a centred bold label beside the scan (a file, which the export
            // leaves out); title and pages side by side, two rows high; the cover three rows high
            // beside the date, two rows high, and the site, so that rows 2 and 4 hold spans only;
            // the mail; the chapters under them.
            var form = books.EditForms[0];
            // The default controls are removed, so the grid holds exactly the controls added
            // below.
            form.Controls.Clear();
            form.Controls.Add(new DecoratorFormControl { Left = 0, Top = 0, Width = 3, Height = 1, Decorator = new LabelContentControl { Text = "Book card", Alignment = LabelAlignment.Center, FontProperties = { TextSize = 18, TextBold = true } } });
            form.Controls.Add(new ColumnFormControl { Column = columns[6], Left = 3, Top = 0, Width = 1, Height = 1 });
            // Title covers columns 0 to 2 of rows 1 and 2, pages column 3 of the same rows.
            form.Controls.Add(new ColumnFormControl { Column = columns[0], Left = 0, Top = 1, Width = 3, Height = 2 });
            form.Controls.Add(new ColumnFormControl { Column = columns[1], Left = 3, Top = 1, Width = 1, Height = 2 });
            // Cover takes rows 3 to 5 on the left half; the date spans rows 3 and 4 and the site
            // row 5 on the right half.
            form.Controls.Add(new ColumnFormControl { Column = columns[5], Left = 0, Top = 3, Width = 2, Height = 3 });
            form.Controls.Add(new ColumnFormControl { Column = columns[2], Left = 2, Top = 3, Width = 2, Height = 2 });
            form.Controls.Add(new ColumnFormControl { Column = columns[3], Left = 2, Top = 5, Width = 2, Height = 1 });
            form.Controls.Add(new ColumnFormControl { Column = columns[4], Left = 0, Top = 6, Width = 4, Height = 1 });
            // Chapters fill the full width of rows 7 and 8, under the mail on row 6.
            form.Controls.Add(new ChildTableFormControl { Table = chapters, ControlUniqueName = "ctlChapters", Left = 0, Top = 7, Width = 4, Height = 2 });

            var template = new Template();
            template.Schemes.Add(books);
            var database = new ExportDatabase(template);
            // Numbering starts at 1, so the asserts can rebuild each value from i, for example 10
            // * i pages.
            for (int i = 1; i <= count; i++)
            {
                var bookId = database.AddRow(books, null, new Dictionary<string, object>
                {
                    { "clmnTitle", "Book " + i }, { "clmnPages", 10.0 * i }, { "clmnPublished", Published.AddDays(i) },
                    { "clmnSite", "x.org/" + i }, { "clmnMail", "a" + i + "@x.org" }, { "clmnCover", Png }
                });
                // Two chapters per book, each stored under that book's row id.
                for (int j = 1; j <= 2; j++)
                    database.AddRow(chapters, bookId, new Dictionary<string, object> { { "clmnName", "Chapter " + i + "." + j } });
            }
            return database;
        }

        /// <summary>
        /// A database of the scheme alone, with one row of the given values.
        /// </summary>
        private static ExportDatabase CreateWithRow(TableScheme scheme, Dictionary<string, object> values)
        {
            var template = new Template();
            template.Schemes.Add(scheme);
            var database = new ExportDatabase(template);
            // The row is top-level, with a null parent.
            database.AddRow(scheme, null, values);
            return database;
        }

        /// <summary>
        /// When demo is true the filter keeps its default DemoExport, which
        /// DemoExportWritesOnlyFiveRowsAndFiveCards shows limits output to five records; A4 is used
        /// unless a size is given.
        /// </summary>
        private static PdfText Export(ExportDatabase database, TableScheme scheme, ExportKind kind, bool demo, GarteTo.DataManager.Export.Pdf.PageSize pageSize = GarteTo.DataManager.Export.Pdf.PageSize.A4)
        {
            // The cast gives access to ExportKind, PageSize and DemoExport, which the factory's
            // return type does not expose.
            var filter = (PdfExportFilter)new PdfExportFilterFactory().CreateFilter();
            filter.ExportKind = kind;
            filter.PageSize = pageSize;
            if (!demo)
                filter.DemoExport = false;
            using (var stream = new MemoryStream())
            {
                // The connection names the scheme's table in the database; the services object
                // carries that database's manager.
                filter.Export(database.GetConnection(scheme), stream, new AppServices { DatabaseManager = database.Manager });
                // The bytes are copied out before the using block disposes the stream.
                return new PdfText(stream.ToArray());
            }
        }

        /// <summary>
        /// Seven books fit on page 1: captions, each row's values, the pages sum, one cover per row
        /// and the link targets.
        /// </summary>
        [Fact]
        public void TableKindWritesCaptionsValuesLinksPicturesAndTheAggregate()
        {
            TableScheme books;
            using (var database = CreateBooks(7, out books))
            {
                var pdf = Export(database, books, ExportKind.Table, false);

                // The text of every page is joined, so a value on any page counts.
                var text = pdf.AllPages();
                foreach (var caption in new[] { "Title", "Pages", "Published", "Site", "Mail", "Cover" })
                    Assert.Contains(caption, text);
                // The scan is a file column, so even its caption must be absent.
                Assert.DoesNotContain("Scan", text);
                for (int i = 1; i <= 7; i++)
                {
                    // The trailing line break makes the title the end of its own text line.
                    Assert.Contains("Book " + i + "\n", text);
                    // Line breaks on both sides require the number to be a whole line by itself,
                    // formatted as Convert.ToString formats the double.
                    Assert.Contains("\n" + Convert.ToString(10.0 * i) + "\n", text);
                    Assert.Contains(Convert.ToString(Published.AddDays(i)), text);
                    Assert.Contains("a" + i + "@x.org", text);
                }
                // The footer sums the pages: 10 + 20 + ... + 70.
                Assert.Contains("\n280\n", text);
                // One cover image per book, seven on the first page.
                Assert.Equal(7, pdf.ImageCount(1));
                // Each link leads to its meta type's link of the value.
                var links = pdf.Links(1).ToList();
                Assert.Contains("http://x.org/3", links);
                // The mail link is whatever EmailMetaType.GetLink makes of the address, which
                // ValuesKeepTheirMeaning shows is a mailto link.
                Assert.Contains(EmailMetaType.GetLink("a3@x.org"), links);
            }
        }

        /// <summary>
        /// The long part name and note sit beside the quantity; if 100 broke over two lines,
        /// PdfText would join the pieces with a space and the whole-line match would fail.
        /// </summary>
        [Fact]
        public void TableKindKeepsAShortNumberOnOneLine()
        {
            var columns = new ColumnCollection
            {
                new Column { UniqueName = "clmnPart", MetaType = new StringMetaType { Caption = "Part" } },
                new Column { UniqueName = "clmnQty", MetaType = new NumberMetaType { Caption = "Qty" } },
                new Column { UniqueName = "clmnNote", MetaType = new StringMetaType { Caption = "Note" } }
            };
            var parts = new TableScheme("Parts", columns);
            using (var database = CreateWithRow(parts, new Dictionary<string, object> { { "clmnPart", "Washer, zinc plated, M8 x 16 mm" }, { "clmnQty", 100.0 }, { "clmnNote", "Arrived 3 March, all checked" } }))
                Assert.Contains("\n100\n", Export(database, parts, ExportKind.Table, false).AllPages());
        }

        /// <summary>
        /// Seven books with demo mode on: the table stops after Book 5, and cards give five pages,
        /// one per record.
        /// </summary>
        [Fact]
        public void DemoExportWritesOnlyFiveRowsAndFiveCards()
        {
            TableScheme books;
            using (var database = CreateBooks(7, out books))
            {
                var table = Export(database, books, ExportKind.Table, true).AllPages();
                Assert.Contains("Book 5\n", table);
                Assert.DoesNotContain("Book 6", table);

                var cards = Export(database, books, ExportKind.Cards, true);
                Assert.Equal(5, cards.PageCount);
                Assert.DoesNotContain("Book 6", cards.AllPages());
            }
        }

        [Fact]
        public void ChosenPageSizeIsThePageSizeOfTheDocument()
        {
            TableScheme books;
            using (var database = CreateBooks(1, out books))
            {
                // LETTER is 8.5 by 11 inches, which at 72 points per inch is 612 by 792 points.
                var page = Export(database, books, ExportKind.Table, true, GarteTo.DataManager.Export.Pdf.PageSize.LETTER).PageSize(1);
                Assert.Equal(612, page.Width);
                Assert.Equal(792, page.Height);
            }
        }

        /// <summary>
        /// Three books give three pages; each holds the label, every caption on its own line, that
        /// book's values, both its chapters, one image and its site link.
        /// </summary>
        [Fact]
        public void CardsKindWritesEachRecordOnItsOwnPageByTheEditForm()
        {
            TableScheme books;
            using (var database = CreateBooks(3, out books))
            {
                var pdf = Export(database, books, ExportKind.Cards, false);

                // One page per record, so page i holds book i.
                Assert.Equal(3, pdf.PageCount);
                for (int i = 1; i <= 3; i++)
                {
                    var text = pdf.Page(i);
                    Assert.Contains("Book card", text);
                    Assert.DoesNotContain("Scan", text);
                    // Chapters is the child table's name and Chapter its column caption; a
                    // trailing line break keeps the match from catching Chapter 1.1 etc.
                    foreach (var caption in new[] { "Title", "Pages", "Cover", "Published", "Site", "Mail", "Chapters", "Chapter" })
                        Assert.Contains(caption + "\n", text);
                    Assert.Contains("Book " + i + "\n", text);
                    Assert.Contains(Convert.ToString(Published.AddDays(i)), text);
                    Assert.Contains("Chapter " + i + ".1\n", text);
                    Assert.Contains("Chapter " + i + ".2\n", text);
                    // (i % 3 + 1) is the next book, wrapping 3 to 1 (i = 1 gives 2, i = 3 gives
                    // 1), so no page shows another book's chapters.
                    Assert.DoesNotContain("Chapter " + (i % 3 + 1) + ".1", text);
                    // The cover is the one image on each card.
                    Assert.Equal(1, pdf.ImageCount(i));
                    Assert.Contains("http://x.org/" + i, pdf.Links(i));
                }
            }
        }

        /// <summary>
        /// The memo spans rows 0 to 3 while the right half holds a three-row summary and a one-row
        /// tag.
        /// </summary>
        [Fact]
        public void CardsKindWritesControlsBesideATallerOne()
        {
            var columns = new ColumnCollection
            {
                new Column { UniqueName = "clmnMemo", MetaType = new StringMetaType { Caption = "Memo" } },
                new Column { UniqueName = "clmnSummary", MetaType = new StringMetaType { Caption = "Summary" } },
                new Column { UniqueName = "clmnTag", MetaType = new StringMetaType { Caption = "Tag" } }
            };
            var notes = new TableScheme("Notes", columns);
            // The memo, four rows high, beside the summary, three rows high, and the tag under it:
            // rows 1 and 2 hold spans only.
            var form = notes.EditForms[0];
            form.Controls.Clear();
            form.Controls.Add(new ColumnFormControl { Column = columns[0], Left = 0, Top = 0, Width = 2, Height = 4 });
            form.Controls.Add(new ColumnFormControl { Column = columns[1], Left = 2, Top = 0, Width = 2, Height = 3 });
            form.Controls.Add(new ColumnFormControl { Column = columns[2], Left = 2, Top = 3, Width = 2, Height = 1 });
            using (var database = CreateWithRow(notes, new Dictionary<string, object> { { "clmnMemo", "Call back" }, { "clmnSummary", "Sold" }, { "clmnTag", "Red" } }))
            {
                var text = Export(database, notes, ExportKind.Cards, false).Page(1);
                // Each caption must be followed directly by its value, so no control is lost or
                // split beside the taller memo.
                foreach (var line in new[] { "Memo\nCall back\n", "Summary\nSold\n", "Tag\nRed\n" })
                    Assert.Contains(line, text);
            }
        }

        /// <summary>
        /// The tag column asks for UnreadableFont, so AppServices throws while the card is being
        /// written.
        /// </summary>
        [Fact]
        public void AFailureWithAnInnerExceptionReachesTheCaller()
        {
            var columns = new ColumnCollection
            {
                new Column { UniqueName = "clmnMemo", MetaType = new StringMetaType { Caption = "Memo" } },
                new Column { UniqueName = "clmnTag", MetaType = new StringMetaType { Caption = "Tag", TextFontProperties = { FontName = UnreadableFont } } }
            };
            var notes = new TableScheme("Notes", columns);
            // The memo's row is written to the page before the tag's font fails to load.
            var form = notes.EditForms[0];
            form.Controls.Clear();
            form.Controls.Add(new ColumnFormControl { Column = columns[0], Left = 0, Top = 0, Width = 1, Height = 1 });
            form.Controls.Add(new ColumnFormControl { Column = columns[1], Left = 0, Top = 1, Width = 1, Height = 1 });
            // Assert.Throws needs exactly IOException, not a wrapper, and its inner exception must
            // still be the UnauthorizedAccessException.
            using (var database = CreateWithRow(notes, new Dictionary<string, object> { { "clmnMemo", "Call back" }, { "clmnTag", "Red" } }))
                Assert.IsType<UnauthorizedAccessException>(Assert.Throws<IOException>(() => Export(database, notes, ExportKind.Cards, false)).InnerException);
        }

        /// <summary>
        /// The factory's display name comes from the localization key on its attribute.
        /// </summary>
        [Fact]
        public void FactoryNamesThePdfFormatByThePdfKey()
        {
            // GetCustomAttribute answers null when the attribute is absent.
            var name = typeof(PdfExportFilterFactory).GetCustomAttribute<LocalizableNameAttribute>();
            Assert.Equal("PDFFormat", name.LocalizationKey);
        }
    }
}
