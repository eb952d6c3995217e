using System.Collections.Generic;
using Backend.Tests.DataLayer;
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
    internal sealed class ExportDatabase : TempStore
    {
        private readonly RelativeDatabaseManager _manager;
        private readonly string _database;

        public ExportDatabase(Template template)
        {
            _manager = NewManager();
            _database = _manager.CreateDatabaseWithTemplate(Settings("Export"), template).UniqueName;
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
    }
}
