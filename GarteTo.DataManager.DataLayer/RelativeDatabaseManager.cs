using System;
using Calcium;
using GarteTo.Core.Services;
using System.IO;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.DataLayer.Engine.SQLitePCLImpl;

namespace GarteTo.DataManager.DataLayer
{
    /// <inheritdoc />
    /// <summary>
    /// Менеджер базы данных.
    /// </summary>
    public class RelativeDatabaseManager : CachedSQLiteDBManager
    {
        public RelativeDatabaseManager(string systemTableLocation) : base(systemTableLocation)
        {
        }

        /// <summary>
        /// Resolves the file system service on every call, so each engine takes the application
        /// folder as it is at creation time.
        /// </summary>
        public override SQLiteEngine CreateEngine()
        {
            var fileSystemProvider = Dependency.Resolve<IFileSystemProvider>();
            // Throws before any engine exists, so no engine ever runs without an application
            // folder.
            if (fileSystemProvider == null) throw new InvalidOperationException("Service not found, can't run operation");
            return new iosSQLiteEngine(fileSystemProvider.GetApplicationFolderPath());
        }

        /// <summary>
        /// The file name is relative to the application folder, as the engine's paths are.
        /// </summary>
        public override void CreateDatabaseFile(string fileName)
        {
            base.CreateDatabaseFile(Path.Combine(Dependency.Resolve<IFileSystemProvider>().GetApplicationFolderPath(), fileName));
        }

        /// <inheritdoc />
        /// <summary>
        /// Класс, учитывающий переход от абсолютных путей к относительным.
        /// </summary>
        private class iosSQLiteEngine : SQLiteEnginePCL
        {
            /// <summary>
            /// Путь до директории приложения.
            /// </summary>
            private readonly string _applicationPath;
            /// <inheritdoc />
            /// <summary>
            /// Конструктор.
            /// </summary>
            /// <param name="applicationPath">Путь до директории приложения.</param>
            public iosSQLiteEngine(string applicationPath)
            {
                _applicationPath = applicationPath;
            }

            /// <summary>
            /// Stored paths are relative to the application folder, so they stay valid when that
            /// folder moves.
            /// </summary>
            public override void ConnectToDatabase(string dbPath)
            {
                // Path.Combine returns dbPath unchanged if it is rooted, so an absolute path still
                // opens as given.
                base.ConnectToDatabase(Path.Combine(_applicationPath, dbPath));
            }
        }
    }
}
