/*
 * An update that runs no command: ApplyUpdate is empty, so it carries only its EmptyUpdateVersion
 * Guid and the AppLevelSystemTables target.
 */
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer.Updates
{
    public class EmptySQLiteDatabaseUpdate: SQLiteDatabaseUpdate
    {
        public override void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template)
        {
        }

        public override string Guid
        {
            get { return DataVersionInfo.EmptyUpdateVersion; }
        }

        public override UpdateTarget UpdateTarget
        {
            get { return UpdateTarget.AppLevelSystemTables; }
        }
    }
}
