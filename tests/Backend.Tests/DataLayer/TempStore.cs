using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Calcium;
using GarteTo.Core.Services;
using GarteTo.DataManager.DataLayer;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace Backend.Tests.DataLayer
{
    /// <summary>
    /// A store of databases on its own temporary folder, with the file system service registered as
    /// the library's caller does; the managers made here are disposed and the folder removed at the end.
    /// </summary>
    public class TempStore : IDisposable
    {
        /// <summary>
        /// The caller's file system: paths relative to the application folder (the temporary
        /// folder), absolute ones as they are.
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

        private readonly List<IDisposable> _managers = new List<IDisposable>();

        public TempStore()
        {
            Dependency.Register<IFileSystemProvider>(new FileSystem());
        }

        protected string Folder { get; } = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            _managers.ForEach(x => x.Dispose());
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }

        /// <summary>A manager on the store's folder, or on the given one.</summary>
        protected RelativeDatabaseManager NewManager(string folder = null)
        {
            var manager = new RelativeDatabaseManager(folder ?? Folder);
            _managers.Add(manager);
            return manager;
        }

        protected static SQLiteDatabaseSettings Settings(string caption)
        {
            return new SQLiteDatabaseSettings { DatabaseCaption = caption };
        }

        protected static Column TextColumn(string uniqueName)
        {
            return new Column { UniqueName = uniqueName, Name = uniqueName, MetaType = new StringMetaType() };
        }
    }
}
