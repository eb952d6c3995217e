/*
 * Adds a column name and row id, both unset until assigned, to a database-and-table context.
 */
namespace GarteTo.DataManager.Model.Context
{
    public class FieldID : TableContext
    {
        public FieldID(string databaseName, string tableName)
            : base(databaseName, tableName)
        { }

        public string UniqueColumnName { get; set; }
        public string UniqueRowId { get; set; }
    }
}
