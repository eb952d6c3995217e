/*
 * Rebuilds the application-level system tables for the databases list and the templates gallery
 * with a Guid key. It runs the base UpdateTable over a template built for just those two tables
 * and ignores the template passed in.
 */
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer.Updates
{
    public class ApplicationTablesGuidsSQLiteDatabaseUpdate : GuidsSQLiteDatabaseUpdate
    {
        public override void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template)
        {
            foreach (var scheme in SystemTablesInfo.GetTemplateForTables(SystemTables.ApplicationDatabases, SystemTables.ApplicationTemplatesGallery).Schemes)
            {
                UpdateTable(engine, runner, scheme);
            }
        }

        public override UpdateTarget UpdateTarget
        {
            get { return UpdateTarget.AppLevelSystemTables; }
        }
    }
}
