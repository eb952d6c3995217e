/*
 * Applies the Guid table rebuild to the database-level system tables. It uses a template generated
 * only for the DatabaseTemplate system table in place of the passed one, and reports
 * DBLevelSystemTables as its target.
 */
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer.Updates
{
    public class DatabaseTablesGuidsSQLiteDatabaseUpdate : GuidsSQLiteDatabaseUpdate
    {
        public override void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template)
        {
            foreach (var scheme in SystemTablesInfo.GetTemplateForTables(SystemTables.DatabaseTemplate).Schemes)
            {
                UpdateTable(engine, runner, scheme);
            }
        }

        public override UpdateTarget UpdateTarget
        {
            get { return UpdateTarget.DBLevelSystemTables; }
        }
    }
}
