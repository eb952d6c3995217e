using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calcium;
using GarteTo.Core.Expressions;
using GarteTo.Core.Services;
using GarteTo.DataManager.DataExchange.Export;
using GarteTo.DataManager.DataLayer;
using GarteTo.DataManager.Export.Pdf;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;

namespace Example
{
    /// <summary>
    /// The library's caller in short: hands in its services, keeps a database made from the
    /// built-in Books template in the folder given on the command line, adds and reads rows,
    /// evaluates an expression over a row and exports the table to a PDF file in that folder.
    /// </summary>
    public static class Program
    {
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <folder>");
                return 1;
            }
            string folder = Path.GetFullPath(args[0]);
            Dependency.Register<IFileSystemProvider>(new FolderFileSystem(folder));

            using (var manager = new RelativeDatabaseManager(folder))
            {
                StoredTemplateDescriptor books = manager.GetStoredTemplatesList().First(t => t.UniqueName == "Books");
                EntityDescriptor database = manager.CreateDatabaseWithTemplate(new SQLiteDatabaseSettings { DatabaseCaption = "My books" }, books.GetTemplate());
                TableScheme scheme = manager.GetTemplate(database.UniqueName).Schemes[0];
                Console.WriteLine($"Created database \"{database.Caption}\" from the built-in template \"{books.Caption}\", table \"{scheme.Title}\"");

                // Title, Author, Year, Read: the columns of the Books template, in order.
                var values = new[]
                {
                    new object[] { "Dune", "Frank Herbert", 1965.0, true },
                    new object[] { "Solaris", "Stanislaw Lem", 1961.0, false },
                    new object[] { "Neuromancer", "William Gibson", 1984.0, true }
                };
                foreach (object[] book in values)
                {
                    DataRow row = manager.GetTable(database.UniqueName, scheme.UniqueName, null).NewRow();
                    for (int i = 0; i < book.Length; i++)
                        row[scheme.Columns[i].UniqueName] = scheme.Columns[i].MetaType.LoadFromElementaryType(book[i]);
                    manager.AddDataRow(row, true);
                }
                Console.WriteLine($"Added {values.Length} rows");

                Table table = manager.GetTable(database.UniqueName, scheme.UniqueName, null);
                Console.WriteLine($"Read back {table.Rows.Count} rows:");
                Console.WriteLine("  " + string.Join(" | ", scheme.Columns.Select(c => c.Name)));
                foreach (DataRow row in table.Rows)
                    Console.WriteLine("  " + string.Join(" | ", scheme.Columns.Select(c => row[c.UniqueName])));

                // The row is the expression's site: it answers the values of its columns by name.
                const string expression = "2025 - Year";
                DataRow first = table.Rows.Cast<DataRow>().First();
                CalculationValue result = ExpressionParser.Parse(expression).Evaluate(new ExpressionCalculationContext { ExpressionSite = first });
                Console.WriteLine($"{expression} for \"{first[scheme.Columns[0].UniqueName]}\" = {result}");

                ExportFilter filter = new PdfExportFilterFactory().CreateFilter();
                string pdfFile = Path.Combine(folder, scheme.Title + filter.FileExtension);
                using (Stream stream = File.Create(pdfFile))
                {
                    ITableConnection connection = manager.GetTableConnection(new TableID(scheme.UniqueName, new DatabaseID(database.UniqueName)));
                    filter.Export(connection, stream, new AppServices(manager));
                }
                Console.WriteLine($"Wrote {pdfFile} ({new FileInfo(pdfFile).Length} bytes; {((PdfExportFilter)filter).ExportKind} kind, demo export {filter.DemoExport})");
            }
            return 0;
        }

        /// <summary>
        /// The app's file system: paths relative to the folder, absolute ones as they are.
        /// </summary>
        private class FolderFileSystem : IFileSystemProvider
        {
            private readonly string _folder;

            public FolderFileSystem(string folder)
            {
                _folder = folder;
            }

            private string Full(string path) => Path.Combine(_folder, path);
            public bool IsFilePresented(string filePath) => File.Exists(Full(filePath));
            public bool IsDirectoryPresented(string relativePath) => Directory.Exists(Full(relativePath));
            public void CreateFile(string relativeFilePath) => File.Create(Full(relativeFilePath)).Dispose();
            public void CreateDirectory(string relativePath) => Directory.CreateDirectory(Full(relativePath));
            public void RemoveFile(string relativeFilePath) => File.Delete(Full(relativeFilePath));
            public Task<string> CreateFile(string relativePath, string desiredFileName) => throw new NotSupportedException();
            public Task<Stream> OpenFileForWrite(string relativePath, string fileName) => throw new NotSupportedException();
            public string GetApplicationFolderPath() => _folder;
        }

        /// <summary>
        /// The services the PDF export asks its caller for: the manager, a TTF font, the row
        /// height, the form kind in use and related columns (this example has none).
        /// </summary>
        private class AppServices : IServiceProvider, IFontProvider, ISettingsInfoProvider, IFormKindProvider, IRelatedColumnResolver
        {
            private readonly IDatabaseManagerCore _manager;

            public AppServices(IDatabaseManagerCore manager)
            {
                _manager = manager;
            }

            public object GetService(Type serviceType) => serviceType == typeof(IDatabaseManagerCore) ? _manager : serviceType.IsInstanceOfType(this) ? this : null;
            public string GetFontFilePath(string fontName) => FontFile;
            public double RowHeight => 20;
            public FormKind GetCurrentFormKind() => FormKind.Tablet;
            public Column GetRelatedColumn(string tableUniqueName, string columnUniqueName) => null;
        }
    }
}
