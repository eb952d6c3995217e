namespace GarteTo.DataManager.Model.Context
{
    /// <summary>
    /// A table named within its database.
    /// </summary>
    public class TableContext
    {
        public TableContext(string databaseName, string tableName)
        {
            DatabaseName = databaseName;
            TableName = tableName;
        }

        public string DatabaseName { get; }
        public string TableName { get; }
    }
}
