/*
 * Describes a SQLite database by its file path and caption, and on every read of Exists asks the
 * file system service, resolved anew each time, whether that file is present.
 */
using System;
using Calcium;
using GarteTo.Core.Services;
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.DataLayer
{
    class SQLiteDatabase : DataBase
    {
        public string DatabasePath { get; set; }
        public bool Exists
        {
            get
            {
                var fileSystemProvider = Dependency.Resolve<IFileSystemProvider>();
                // Without a registered provider, reading Exists throws instead of reporting false.
                if (fileSystemProvider == null)
                {
                    throw new ArgumentNullException("IFileSystemProvider");
                }
                return fileSystemProvider.IsFilePresented(DatabasePath);
            }
        }

        public SQLiteDatabase(string path, string caption, string uniqueName) : base(uniqueName)
        {
            DatabasePath = path;
            this.Caption = caption;
        }

    }
}
