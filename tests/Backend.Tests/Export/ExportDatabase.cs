using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Calcium;
using GarteTo.Core.Services;
using GarteTo.DataManager.DataLayer;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;
using Template = GarteTo.DataManager.Model.Template.Template;

namespace Backend.Tests.Export
{
    /// <summary>
    /// A database made by the DataLayer on a temporary folder, with the file system service
    /// registered as the library's caller does.
    /// </summary>
    internal sealed class ExportDatabase : IDisposable
    {
        /// <summary>
        /// Paths relative to the temporary folder, absolute ones as they are.
        /// </summary>
        private class FileSystem : IFileSystemProvider
        {
            private static string Full(string path) => Path.Combine(Path.GetTempPath(), path);
            public bool IsFilePresented(string filePath) => File.Exists(Full(filePath));
            public bool IsDirectoryPresented(string relativePath) => Directory.Exists(Full(relativePath));
            public void CreateFile(string relativeFilePath) => File.Create(Full(relativeFilePath)).Dispose();
            public void CreateDirectory(string relativePath) => Directory.CreateDirectory(Full(relativePath));
            public void RemoveFile(string relativeFilePath) => File.Delete(Full(relativeFilePath));
            public Task<string> CreateFile(string relativePath, string desiredFileName) => throw new NotSupportedException();
            public Task<Stream> OpenFileForWrite(string relativePath, string fileName) => throw new NotSupportedException();
            public string GetApplicationFolderPath() => Path.GetTempPath();
        }

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
        private readonly RelativeDatabaseManager _manager;
        private readonly string _database;

        public ExportDatabase(Template template)
        {
            Dependency.Register<IFileSystemProvider>(new FileSystem());
            _manager = new RelativeDatabaseManager(_folder);
            _database = _manager.CreateDatabaseWithTemplate(new SQLiteDatabaseSettings { DatabaseCaption = "Export" }, template).UniqueName;
        }

        public IDatabaseManagerCore Manager
        {
            get { return _manager; }
        }

        public ITableConnection GetConnection(TableScheme scheme)
        {
            return _manager.GetTableConnection(new TableID(scheme.UniqueName, new DatabaseID(_database)));
        }

        /// <summary>
        /// Stores a row of elementary values by column unique name; answers its row id.
        /// </summary>
        public string AddRow(TableScheme scheme, string parentRowId, IDictionary<string, object> values)
        {
            var row = _manager.GetTable(_database, scheme.UniqueName, parentRowId).NewRow();
            row.ParentRowId = parentRowId;
            foreach (var value in values)
                row[value.Key] = scheme.Columns[value.Key].MetaType.LoadFromElementaryType(value.Value);
            _manager.AddDataRow(row, true);
            return row.RowId;
        }

        public void Dispose()
        {
            _manager.Dispose();
            Directory.Delete(_folder, true);
        }
    }
}
