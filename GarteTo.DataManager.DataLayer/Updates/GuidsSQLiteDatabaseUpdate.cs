/*
 * Base for updates that move a table from its old id column to a Guid column. UpdateTable renames
 * the table to its name plus "_old", dropping any leftover table of that name first. It then
 * creates the table anew from its scheme, copies rows across and drops the old table. Subclasses
 * choose which schemes to pass, and all share the DataGuidUpdateVersion id.
 */
using System.Linq;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer.Updates
{
    public abstract class GuidsSQLiteDatabaseUpdate: SQLiteDatabaseUpdate
    {

        protected void UpdateTable(SQLiteEngine engine, ISQLiteCommandRunner runner, TableScheme table)
        {
            // For example, a table "tblX" is moved aside as "tblX_old"; a leftover of that name is
            // dropped first, since SQLite will not rename onto an existing table.
            string tempTableName = table.UniqueName + "_old";
            // Both the existence check and the drop open their own runner from engine rather than
            // using the runner passed in.
            if (CheckTableExists(tempTableName, engine))
            {
                DropTable(tempTableName, engine);
            }
            var renameCommand = SQLiteCommandData.BuildRenameTableCommand(table.UniqueName, tempTableName);
            ExecuteCommand(runner, renameCommand);

            var createCommand = SQLiteCommandData.BuildCreateTableCommand(table);
            ExecuteCommand(runner, createCommand);

            var columns = table.Columns.GetStorableColumnsList().ToList();
            var sourseColumnNames = columns.Select(x => x.UniqueName).ToList();
            // Source and destination lists keep the same order, so position n maps to position n;
            // for columns A and B the source is A, B, cast(old id as text) and the destination is
            // A, B, Guid column.
            sourseColumnNames.Add(string.Format("cast({0} as text)", TableScheme.OldIdColumnName));
            var destColumnNames = columns.Select(x => x.UniqueName).ToList();
            destColumnNames.Add(TableScheme.GuidColumnName);

            // With no storable columns only the old id is copied, so each row keeps its Guid.
            var copyCommand = SQLiteCommandData.BuildCopyFromTableToTableCommand(tempTableName,
                                                                                 table.UniqueName,
                                                                                 sourseColumnNames, destColumnNames);
            ExecuteCommand(runner, copyCommand);
            var dropCommand = SQLiteCommandData.BuildDropTableCommand(tempTableName);
            ExecuteCommand(runner, dropCommand);

        }


        private static void ExecuteCommand(ISQLiteCommandRunner runner, SQLiteCommandData command)
        {
            runner.ExecuteCommand(command);
        }

        public void DropTable(string uniqueTableName, SQLiteEngine engine)
        {
            
            // The runner comes from CreateRunner and is disposed when the using block ends.
            using (var runner = engine.CreateRunner())
            {
                var dropCommand = SQLiteCommandData.BuildDropTableCommand(uniqueTableName);
                runner.ExecuteCommand(dropCommand);
            }
        }

        public bool CheckTableExists(string uniqueTableName, SQLiteEngine engine)
        {
            
            using (var runner = engine.CreateRunner())
            {
                var checkCommand = SQLiteCommandData.BuildCheckTableExistsCommand(uniqueTableName);
                return runner.CheckRowExists(checkCommand);
            }
        }


        public override string Guid
        {
            get { return DataVersionInfo.DataGuidUpdateVersion; }
        }
    }
}
